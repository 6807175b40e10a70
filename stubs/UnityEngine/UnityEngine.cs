// Stands in for the Unity engine so that the scripts run outside it: only the members that they
// call, doing the engine's work in plain .NET. It draws nothing; a host reads the textures instead.
using System;
using System.Globalization;
using System.Reflection;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
        public static Vector2 operator /(Vector2 a, float d) => new Vector2(a.x / d, a.y / d);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) =>
            new Vector3(Mathf.Lerp(a.x, b.x, t), Mathf.Lerp(a.y, b.y, t), Mathf.Lerp(a.z, b.z, t));
        public override string ToString() =>
            string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
    }

    public static class Mathf
    {
        public static float InverseLerp(float a, float b, float value) => a != b ? Math.Clamp((value - a) / (b - a), 0f, 1f) : 0f;
        public static int RoundToInt(float f) => (int)Math.Round(f);
        public static float Sqrt(float f) => (float)Math.Sqrt(f);
        public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0f, 1f);
    }

    public struct Color32
    {
        public byte r, g, b, a;
        public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }

    public struct Bounds
    {
        public Vector3 size;
    }

    public enum TextureFormat { Alpha8 }

    public enum FilterMode { Bilinear }

    public class Shader
    {
        /// <summary>
        /// Every name gives a new Shader in this stub, unlike Unity, which returns null for a
        /// shader it cannot find.
        /// </summary>
        public static Shader Find(string name) => new Shader();
    }

    public class Material
    {
        public Material(Shader shader) { }
    }

    public class Texture2D
    {
        public FilterMode filterMode;
        private Color32[] pending, shown;

        public Texture2D(int width, int height, TextureFormat format, bool mipChain)
        {
            pending = shown = new Color32[width * height];
        }

        public void SetPixels32(Color32[] colors) => pending = (Color32[])colors.Clone();
        public void Apply() => shown = pending;
        /// <summary>
        /// Only what the last Apply took is returned here, whereas Unity's GetPixels32 reads the
        /// CPU copy that SetPixels32 has already changed, with or without Apply.
        /// </summary>
        public Color32[] GetPixels32() => (Color32[])shown.Clone();
    }

    public class Sprite
    {
        public Texture2D texture;
        public Rect rect;
        public float pixelsPerUnit;

        /// <summary>
        /// The pivot is dropped here, while Unity keeps it as the sprite's pivot.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit) =>
            new Sprite { texture = texture, rect = rect, pixelsPerUnit = pixelsPerUnit };
    }

    public class Transform
    {
        public Vector3 position;
        public Vector3 localScale = new Vector3(1, 1, 1);
    }

    public class Component
    {
        public Transform transform { get; } = new Transform();

        // The engine calls Start, Update and LateUpdate by name, private as they are.
        public void SendMessage(string methodName) =>
            GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
    }

    public class MonoBehaviour : Component { }

    public class SpriteRenderer : Component
    {
        public Material material;
        public Sprite sprite;

        public Bounds bounds => new Bounds
        {
            size = new Vector3(sprite.rect.width / sprite.pixelsPerUnit * transform.localScale.x,
                sprite.rect.height / sprite.pixelsPerUnit * transform.localScale.y, 0)
        };
    }
}
