// Stand-in for the Unity engine: value types (vectors, quaternion, color) and small math helpers.
using System;
using System.Globalization;

namespace UnityEngine;

public struct Vector2
{
    public float x;
    public float y;

    public Vector2(float x, float y) { this.x = x; this.y = y; }

    public override bool Equals(object o) => o is Vector2 v && x == v.x && y == v.y;
    public override int GetHashCode() => x.GetHashCode() ^ (y.GetHashCode() << 2);
    public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1})", x, y);
}

public struct Vector3
{
    public float x;
    public float y;
    public float z;

    public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

    public static Vector3 zero => new Vector3(0f, 0f, 0f);
    public static Vector3 one => new Vector3(1f, 1f, 1f);

    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

    public override bool Equals(object o) => o is Vector3 v && x == v.x && y == v.y && z == v.z;
    public override int GetHashCode() => x.GetHashCode() ^ (y.GetHashCode() << 2) ^ (z.GetHashCode() >> 2);
    public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
}

public struct Quaternion
{
    public float x;
    public float y;
    public float z;
    public float w;

    public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

    public static Quaternion identity => new Quaternion(0f, 0f, 0f, 1f);

    public static Quaternion operator *(Quaternion a, Quaternion b)
    {
        return new Quaternion(
            a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
            a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
            a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
            a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
    }


    public static Quaternion Inverse(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);

    // Unity's order: z first, then x, then y.
    public static Quaternion Euler(float x, float y, float z)
    {
        return Axis(0f, 1f, 0f, y) * Axis(1f, 0f, 0f, x) * Axis(0f, 0f, 1f, z);
    }

    public static Quaternion Euler(Vector3 euler) => Euler(euler.x, euler.y, euler.z);

    static Quaternion Axis(float ax, float ay, float az, float degrees)
    {
        double half = degrees * Math.PI / 360.0;
        float s = (float)Math.Sin(half);
        return new Quaternion(ax * s, ay * s, az * s, (float)Math.Cos(half));
    }

    public Vector3 eulerAngles
    {
        get
        {
            double m12 = 2.0 * (y * z - w * x), m02 = 2.0 * (x * z + w * y), m22 = 1.0 - 2.0 * (x * x + y * y);
            double m10 = 2.0 * (x * y + w * z), m11 = 1.0 - 2.0 * (x * x + z * z);
            double ax = Math.Asin(Math.Max(-1.0, Math.Min(1.0, -m12)));
            return new Vector3(Degrees(ax), Degrees(Math.Atan2(m02, m22)), Degrees(Math.Atan2(m10, m11)));
        }
    }

    static float Degrees(double radians)
    {
        // Rounds to four decimals before wrapping into 0 to 360, and adding 0.0 turns -0 into 0;
        // Unity does no such rounding, so its angles can come out slightly off, such as 359.9999.
        double d = Math.Round(radians * 180.0 / Math.PI, 4) % 360.0;
        return (float)(d < 0 ? d + 360.0 : d + 0.0);
    }

}

public struct Color
{
    public float r;
    public float g;
    public float b;
    public float a;

    public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
    public Color(float r, float g, float b) : this(r, g, b, 1f) { }

    public static Color white => new Color(1f, 1f, 1f);
    public static Color yellow => new Color(1f, 0.92156863f, 0.015686275f);


    public override string ToString() => string.Format(CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
}

public static class ColorUtility
{
    public static bool TryParseHtmlString(string htmlString, out Color color)
    {
        color = new Color(0f, 0f, 0f, 1f);
        // Only '#' followed by six or eight hex digits parses here; Unity also accepts #RGB and
        // #RGBA and color names such as red.
        if (string.IsNullOrEmpty(htmlString) || htmlString[0] != '#')
            return false;
        string hex = htmlString.Substring(1);
        if (hex.Length == 6)
            hex += "FF";
        uint v;
        if (hex.Length != 8 || !uint.TryParse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out v))
            return false;
        color = new Color((v >> 24) / 255f, ((v >> 16) & 255) / 255f, ((v >> 8) & 255) / 255f, (v & 255) / 255f);
        return true;
    }
}

public static class Mathf
{
    public static int Clamp(int v, int min, int max) => v < min ? min : v > max ? max : v;
}
