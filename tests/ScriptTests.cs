/*
 * Checks that the camera eases toward its target and holds still without one, and checks the fog
 * texture's three alpha levels: 255 covered, 0 in sight and 127 explored. xUnit builds a new
 * instance for each test, so every fog test starts from its own FogOfWar2D, wired in the
 * constructor to a renderer scaled 30 by 30 and started once.
 */
using UnityEngine;
using Xunit;

public class ScriptTests
{
    [Fact]
    public void CameraEasesAfterItsTargetAndStaysWithoutOne()
    {
        var camera = new Camera { target = new Transform { position = new Vector3(8, 0, 0) } };
        camera.SendMessage("LateUpdate");
        Assert.Equal("(1.00, 0.00, -1.25)", camera.transform.position.ToString());

        camera.target = null;
        camera.SendMessage("LateUpdate");
        Assert.Equal("(1.00, 0.00, -1.25)", camera.transform.position.ToString());
    }

    readonly Transform player = new Transform();
    readonly FogOfWar2D fog = new FogOfWar2D();

    public ScriptTests()
    {
        fog.player = player;
        fog.fogRenderer = new SpriteRenderer();
        fog.fogRenderer.transform.localScale = new Vector3(30, 30, 1);
        fog.SendMessage("Start");
    }

    /// <summary>
    /// Indexes the pixel array row by row as y * 256 + x, so it relies on a texture 256 pixels
    /// wide.
    /// </summary>
    byte Alpha(int x, int y) => fog.fogRenderer.sprite.texture.GetPixels32()[y * 256 + x].a;

    void MoveTo(float x, float y)
    {
        player.position = new Vector3(x, y, 0);
        fog.SendMessage("Update");
    }

    [Fact]
    public void FogStartsCoveredAndClearsAroundThePlayer()
    {
        Assert.All(fog.fogRenderer.sprite.texture.GetPixels32(), p => Assert.Equal(255, p.a));

        MoveTo(0, 0);
        Assert.Equal(0, Alpha(128, 128));
        Assert.InRange(Alpha(158, 128), 1, 127);
        Assert.Equal(255, Alpha(0, 0));
    }

    [Fact]
    public void ClearedGroundOutOfSightShowsExplored()
    {
        MoveTo(0, 0);
        MoveTo(3, 3);
        // The origin pixel, cleared in the first move, drops to half cover once the player has
        // walked away, rather than going back to 255.
        Assert.Equal(127, Alpha(128, 128));
        MoveTo(10, 10);
        Assert.Equal(127, Alpha(153, 153));
    }

    [Fact]
    public void PlayerPastTheEdgeRevealsTheBorder()
    {
        // This point lies past the fog's corner, yet the corner pixel clears, while the centre,
        // never near the player, stays fully covered.
        MoveTo(20, -20);
        Assert.Equal(0, Alpha(255, 0));
        Assert.Equal(255, Alpha(128, 128));
    }
}
