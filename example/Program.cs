// Does the engine's part: builds the scene, starts the scripts and runs one frame per point "x,y".
using System;
using System.Globalization;
using UnityEngine;

// Wires a player, a fog renderer scaled to 30 by 30 and a camera that follows the player, then,
// after the frames, prints the fog texture's alpha as a coarse text map.
var player = new Transform();
var fogRenderer = new SpriteRenderer();
fogRenderer.transform.localScale = new Vector3(30, 30, 1);
var fog = new FogOfWar2D { player = player, fogRenderer = fogRenderer };
var camera = new Camera { target = player };

fog.SendMessage("Start");
foreach (var point in args)
{
    var xy = point.Split(',');
    player.position = new Vector3(float.Parse(xy[0], CultureInfo.InvariantCulture), float.Parse(xy[1], CultureInfo.InvariantCulture), 0);
    // Update runs before LateUpdate, as in the engine, so the camera follows the position the
    // player has in this frame.
    fog.SendMessage("Update");
    camera.SendMessage("LateUpdate");
    Console.WriteLine($"player {player.position} camera {camera.transform.position}");
}

var pixels = fogRenderer.sprite.texture.GetPixels32();
// Walks rows from the highest index down, so the top of the map prints first, sampling every
// eighth row and every fourth column.
for (int y = fog.textureSize - 1; y >= 0; y -= 8)
{
    var row = "";
    for (int x = 0; x < fog.textureSize; x += 4)
    {
        byte a = pixels[y * fog.textureSize + x].a;
        row += a == 255 ? '#' : a == 0 ? ' ' : '+';
    }
    Console.WriteLine(row);
}
