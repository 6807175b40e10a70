/*
 * Covers an area with a fog sprite whose Alpha8 texture starts opaque, and each frame clears a
 * soft-edged circle around the player. Start builds the texture, the sprite and the world bounds
 * that Update relies on. exploredMap keeps fully revealed pixels at exploredAlpha, rather than
 * full fog, after the player leaves.
 */
using UnityEngine;

public class FogOfWar2D : MonoBehaviour
{
    public Transform player;
    public SpriteRenderer fogRenderer;
    public int textureSize = 256;
    public float revealRadius = 3f; // 시야 반경 (월드 단위)
    public float edgeSoftness = 1f; // 가장자리 부드러움 정도
    public float exploredAlpha = 0.5f; // 탐색된 지역의 투명도 (반투명)

    private Texture2D fogTexture;
    private Color32[] fogPixels;
    /// <summary>
    /// Indexed [x, y]; a pixel is set to 1 only inside the reveal radius, and stays 1 after that.
    /// </summary>
    private float[,] exploredMap; // 탐색 상태 저장

    private Vector2 worldMin, worldMax;

    void Start()
    {
        fogTexture = new Texture2D(textureSize, textureSize, TextureFormat.Alpha8, false);
        fogTexture.filterMode = FilterMode.Bilinear;

        fogPixels = new Color32[textureSize * textureSize];
        exploredMap = new float[textureSize, textureSize];

        for (int i = 0; i < fogPixels.Length; i++)
        {
            fogPixels[i] = new Color32(0, 0, 0, 255); // 초기 완전 가림
        }

        fogTexture.SetPixels32(fogPixels);
        fogTexture.Apply();

        fogRenderer.material = new Material(Shader.Find("Sprites/Default"));
        // Pixels-per-unit equals textureSize, so the sprite is one world unit across before the
        // renderer's scale.
        fogRenderer.sprite = Sprite.Create(fogTexture, new Rect(0, 0, textureSize, textureSize), new Vector2(0.5f, 0.5f), textureSize);

        // Read after the sprite is assigned; these bounds are fixed here, so later moving or
        // rescaling the fog object does not change the mapping.
        Vector2 size = fogRenderer.bounds.size;
        Vector2 center = fogRenderer.transform.position;
        worldMin = center - size / 2f;
        worldMax = center + size / 2f;
    }

    void Update()
    {
        RevealAtPosition(player.position);
    }

    void RevealAtPosition(Vector2 pos)
    {
        // InverseLerp clamps to 0..1, so a player outside the bounds maps to the nearest edge
        // pixel.
        float xNorm = Mathf.InverseLerp(worldMin.x, worldMax.x, pos.x);
        float yNorm = Mathf.InverseLerp(worldMin.y, worldMax.y, pos.y);

        int centerX = Mathf.RoundToInt(xNorm * (textureSize - 1));
        int centerY = Mathf.RoundToInt(yNorm * (textureSize - 1));

        // Uses the world width for both axes; for example, width 20, textureSize 256 and radius 3
        // give 38.4, rounded to 38 pixels.
        int radiusPixels = Mathf.RoundToInt(revealRadius / (worldMax.x - worldMin.x) * textureSize);
        int softnessPixels = Mathf.RoundToInt(edgeSoftness / (worldMax.x - worldMin.x) * textureSize);

        // 텍스처 전체를 순회해야 시야에서 멀어진 탐색 지역도 반투명이 됨
        for (int dy = -centerY; dy < textureSize - centerY; dy++)
        {
            int y = centerY + dy;
            if (y < 0 || y >= textureSize) continue;

            for (int dx = -centerX; dx < textureSize - centerX; dx++)
            {
                int x = centerX + dx;
                if (x < 0 || x >= textureSize) continue;

                float dist = Mathf.Sqrt(dx * dx + dy * dy);
                int idx = y * textureSize + x;

                if (dist < radiusPixels)
                {
                    // 완전 시야 내 (알파 0: 투명)
                    fogPixels[idx].a = 0;
                    exploredMap[x, y] = 1f; // 탐색 상태 저장
                }
                else if (dist < radiusPixels + softnessPixels)
                {
                    // 부드러운 경계 - 거리 비율에 따라 알파 조절
                    float t = (dist - radiusPixels) / softnessPixels;
                    // t runs from 0 at the radius to 1 at the outer edge; with exploredAlpha 0.5,
                    // the peak of 127.5 truncates to 127.
                    byte alpha = (byte)Mathf.Lerp(0f, exploredAlpha * 255f, t);

                    // 아직 탐색되지 않은 부분만 갱신
                    if (exploredMap[x, y] < 1f)
                        fogPixels[idx].a = alpha;
                }
                else
                {
                    // 시야 밖, 탐색된 지역이면 반투명 유지
                    if (exploredMap[x, y] == 1f)
                        fogPixels[idx].a = (byte)(exploredAlpha * 255f);
                }
            }
        }

        fogTexture.SetPixels32(fogPixels);
        fogTexture.Apply();
    }
}
