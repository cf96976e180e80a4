// Stand-in for the Unity engine (not Unity's code): value types and small static services
// (Vector2/3, Quaternion, Color, Rect, Mathf, Random, Debug, Time, Screen, Application, Input).
using System;
using System.Globalization;
using System.IO;

namespace UnityEngine;

public struct Vector2
{
    public float x, y;
    public Vector2(float x, float y) { this.x = x; this.y = y; }
    public float magnitude => (float)Math.Sqrt(x * x + y * y);
    public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
    public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
    public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
    public static Vector2 operator /(Vector2 a, float d) => new Vector2(a.x / d, a.y / d);
    public static bool operator ==(Vector2 a, Vector2 b) => (a - b).magnitude < 1e-5f;
    public static bool operator !=(Vector2 a, Vector2 b) => !(a == b);
    public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
    public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    public override bool Equals(object o) => o is Vector2 v && x == v.x && y == v.y;
    public override int GetHashCode() => HashCode.Combine(x, y);
    public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2})", x, y);
}

public struct Vector3
{
    public float x, y, z;
    public Vector3(float x, float y) { this.x = x; this.y = y; z = 0; }
    public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    public static bool operator ==(Vector3 a, Vector3 b) => (a - b).magnitude < 1e-5f;
    public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
    public override bool Equals(object o) => o is Vector3 v && x == v.x && y == v.y && z == v.z;
    public override int GetHashCode() => HashCode.Combine(x, y, z);
    public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
}

// A real unit quaternion; Euler uses Unity's order (z, then x, then y).
public struct Quaternion
{
    public float x, y, z, w;
    public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
    public static Quaternion identity => new Quaternion(0, 0, 0, 1);
    static Quaternion Axis(float deg, int a)
    {
        double h = deg * Math.PI / 360; float s = (float)Math.Sin(h);
        return new Quaternion(a == 0 ? s : 0, a == 1 ? s : 0, a == 2 ? s : 0, (float)Math.Cos(h));
    }
    public static Quaternion Euler(float x, float y, float z) => Axis(y, 1) * Axis(x, 0) * Axis(z, 2);
    public static Quaternion Euler(Vector3 euler) => Euler(euler.x, euler.y, euler.z);
    public Vector3 eulerAngles => new Vector3(Deg(Math.Asin(Math.Clamp(2.0 * (w * x - y * z), -1, 1))),
        Deg(Math.Atan2(2.0 * (w * y + x * z), 1 - 2.0 * (x * x + y * y))), Deg(Math.Atan2(2.0 * (w * z + x * y), 1 - 2.0 * (x * x + z * z))));
    static float Deg(double rad) { double d = rad * 180 / Math.PI % 360; if (d < 0) d += 360; return d >= 360 ? 0 : (float)d; }
    public static float Dot(Quaternion a, Quaternion b) => a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
    public static float Angle(Quaternion a, Quaternion b)
    {
        float d = Math.Min(Math.Abs(Dot(a, b)), 1f);
        return d > 1 - 1e-6f ? 0 : (float)(Math.Acos(d) * 2 * 180 / Math.PI);
    }
    public static Quaternion Inverse(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);
    internal Quaternion Normalized() { float m = (float)Math.Sqrt(Dot(this, this)); return m < 1e-9f ? identity : new Quaternion(x / m, y / m, z / m, w / m); }
    public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
        a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
        a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
        a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
        a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
    public static bool operator ==(Quaternion a, Quaternion b) => Dot(a, b) > 0.999999f;
    public static bool operator !=(Quaternion a, Quaternion b) => !(a == b);
    public override bool Equals(object o) => o is Quaternion q && this == q;
    public override int GetHashCode() => HashCode.Combine(x, y, z, w);
}

public struct Color
{
    public float r, g, b, a;
    public Color(float r, float g, float b) : this(r, g, b, 1) { }
    public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
    public static Color white => new Color(1, 1, 1, 1);
    public static Color yellow => new Color(1, 0.921568632f, 0.0156862754f, 1);
    /// <summary>
    /// This sums the absolute channel differences, while Unity compares the colours as a Vector4
    /// whose difference must be shorter than 1e-5. Example: a difference of 4e-6 in each of r, g
    /// and b sums to 1.2e-5, so the colours are unequal here, but their Euclidean distance is about
    /// 6.9e-6, so Unity calls them equal.
    /// </summary>
    public static bool operator ==(Color x, Color y) => Math.Abs(x.r - y.r) + Math.Abs(x.g - y.g) + Math.Abs(x.b - y.b) + Math.Abs(x.a - y.a) < 1e-5f;
    public static bool operator !=(Color x, Color y) => !(x == y);
    public override bool Equals(object o) => o is Color c && this == c;
    public override int GetHashCode() => HashCode.Combine(r, g, b, a);
    public override string ToString() => string.Format(CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
}

public struct Rect
{
    public float x, y, width, height;
    public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    public Vector2 size { get => new Vector2(width, height); set { width = value.x; height = value.y; } }
    public static bool operator ==(Rect p, Rect q) => p.x == q.x && p.y == q.y && p.width == q.width && p.height == q.height;
    public static bool operator !=(Rect p, Rect q) => !(p == q);
    public override bool Equals(object o) => o is Rect r && this == r;
    public override int GetHashCode() => HashCode.Combine(x, y, width, height);
    public override string ToString() => string.Format(CultureInfo.InvariantCulture, "(x:{0:F2}, y:{1:F2}, width:{2:F2}, height:{3:F2})", x, y, width, height);
}

public static class Mathf
{
    public static int Abs(int v) => Math.Abs(v);
    public static float Abs(float v) => Math.Abs(v);
    public static int Min(int a, int b) => Math.Min(a, b);
    public static float Min(float a, float b) => Math.Min(a, b);
}

// System.Random underneath; Host.Reset seeds it with 0.
public static class Random
{
    /// <summary>
    /// Because the numbers come from System.Random, a given seed produces a different sequence from
    /// the one Unity's generator gives for that seed.
    /// </summary>
    static System.Random rng = new System.Random(0);
    public static void InitState(int seed) => rng = new System.Random(seed);
    public static int Range(int minInclusive, int maxExclusive) => maxExclusive <= minInclusive ? minInclusive : rng.Next(minInclusive, maxExclusive);
    public static float Range(float minInclusive, float maxInclusive) => minInclusive + (float)rng.NextDouble() * (maxInclusive - minInclusive);
}

public static class Debug
{
    static string S(object m) => m == null ? "Null" : m.ToString();
    public static void Log(object message) => Console.WriteLine(S(message));
    public static void LogFormat(string format, params object[] args) => Log(string.Format(format, args));
}

public static class Time
{
    public static float time { get; internal set; }
    public static float deltaTime { get; internal set; }
    public static int frameCount { get; internal set; }
}

public static class Screen
{
    public static int width { get; internal set; } = 1080;
    public static int height { get; internal set; } = 1920;
    public static Rect safeArea { get; internal set; } = new Rect(0, 0, 1080, 1920);
    /// <summary>
    /// The fullscreen argument is ignored here, and the safe area becomes the whole new screen.
    /// </summary>
    public static void SetResolution(int width, int height, bool fullscreen) => Host.SetScreen(width, height, new Rect(0, 0, width, height));
}

public static class Application
{
    public static string persistentDataPath { get { Directory.CreateDirectory(Host.PersistentDataPath); return Host.PersistentDataPath; } }
    // From the current UI culture: "zh" is ChineseSimplified, else the language's English name.
    public static SystemLanguage systemLanguage
    {
        get
        {
            try
            {
                var c = CultureInfo.CurrentUICulture;
                if (c.TwoLetterISOLanguageName == "zh") return SystemLanguage.ChineseSimplified;
                while (!c.IsNeutralCulture && !c.Parent.Equals(CultureInfo.InvariantCulture)) c = c.Parent;
                if (Enum.TryParse(c.EnglishName.Split(' ', '(')[0], out SystemLanguage l) && Enum.IsDefined(l)) return l;
            }
            catch (Exception) { }
            return SystemLanguage.English;
        }
    }
}

public enum SystemLanguage
{
    Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian,
    Faroese, Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian, Japanese, Korean,
    Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian,
    Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown
}

public enum KeyCode
{
    None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
    A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z
}

public static class Input
{
    public static bool GetKeyUp(KeyCode key) => Host.keysUp.Contains(key); // Host.ReleaseKey
}
