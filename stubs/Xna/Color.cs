// Stand-in for XNA 3.1 (which can't be had here): Color lives in the Graphics namespace there.
using System;

namespace Microsoft.Xna.Framework.Graphics
{
    [Serializable]
    public struct Color : IEquatable<Color>
    {
        private byte r, g, b, a;

        public Color(byte r, byte g, byte b) : this(r, g, b, (byte)255) { }
        public Color(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public Color(float r, float g, float b) : this(r, g, b, 1f) { }
        public Color(float r, float g, float b, float a) : this(ToByte(r), ToByte(g), ToByte(b), ToByte(a)) { }
        public Color(Color rgb, byte a) : this(rgb.r, rgb.g, rgb.b, a) { }

        private static byte ToByte(float value)
        {
            return (byte)Math.Round(Math.Max(0f, Math.Min(1f, value)) * 255f);
        }

        public byte R { get { return r; } set { r = value; } }
        public byte G { get { return g; } set { g = value; } }
        public byte B { get { return b; } set { b = value; } }
        public byte A { get { return a; } set { a = value; } }
        public uint PackedValue { get { return (uint)(a << 24 | r << 16 | g << 8 | b); } }

        /// <summary>
        /// Only these eight of XNA's named colours exist in this stub. XNA's Color has many more,
        /// such as Green or Orange, so code that uses those will not compile against it.
        /// </summary>
        public static Color White { get { return new Color(255, 255, 255, 255); } }
        public static Color Black { get { return new Color(0, 0, 0, 255); } }
        public static Color Red { get { return new Color(255, 0, 0, 255); } }
        public static Color Blue { get { return new Color(0, 0, 255, 255); } }
        public static Color Yellow { get { return new Color(255, 255, 0, 255); } }
        public static Color Gray { get { return new Color(128, 128, 128, 255); } }
        public static Color CornflowerBlue { get { return new Color(100, 149, 237, 255); } }
        public static Color TransparentBlack { get { return new Color(0, 0, 0, 0); } }

        public static bool operator ==(Color x, Color y) { return x.PackedValue == y.PackedValue; }
        public static bool operator !=(Color x, Color y) { return !(x == y); }
        public bool Equals(Color other) { return this == other; }
        public override bool Equals(object obj) { return obj is Color && this == (Color)obj; }
        public override int GetHashCode() { return (int)PackedValue; }
        public override string ToString() { return "{R:" + r + " G:" + g + " B:" + b + " A:" + a + "}"; }
    }
}
