// Stand-in for UnityEngine's Color32 (RGBA with byte channels) and its conversion from Color.
namespace UnityEngine
{
    public struct Color32
    {
        public byte r;
        public byte g;
        public byte b;
        public byte a;

        public Color32(byte r, byte g, byte b, byte a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        /// <summary>Linear interpolation of every channel with t clamped to [0, 1].</summary>
        public static Color32 Lerp(Color32 a, Color32 b, float t)
        {
            t = Mathf.Clamp01(t);
            return new Color32(Mix(a.r, b.r, t), Mix(a.g, b.g, t), Mix(a.b, b.b, t), Mix(a.a, b.a, t));
        }

        private static byte Mix(byte from, byte to, float t)
        {
            return (byte)Mathf.RoundToInt(from + (to - from) * t);
        }

        public static implicit operator Color32(Color c)
        {
            return new Color32(ToByte(c.r), ToByte(c.g), ToByte(c.b), ToByte(c.a));
        }

        private static byte ToByte(float channel)
        {
            return (byte)Mathf.RoundToInt(Mathf.Clamp01(channel) * 255f);
        }
    }
}
