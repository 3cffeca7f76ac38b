// Stand-in for UnityEngine's Quaternion (a rotation; Euler angles in degrees, applied Z, then X, then Y).
using System;

namespace UnityEngine
{
    public struct Quaternion
    {
        public float x;
        public float y;
        public float z;
        public float w;

        public Quaternion(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        public static Quaternion identity => new Quaternion(0f, 0f, 0f, 1f);

        /// <summary>The rotation as angles in degrees, each in [0, 360).</summary>
        public Vector3 eulerAngles
        {
            get
            {
                // For q = Euler(X, Y, Z) with X in [-90, 90] and half angles hx, hy, hz:
                // w + x = (cos hx + sin hx) cos(hy - hz),  y - z = (cos hx + sin hx) sin(hy - hz),
                // w - x = (cos hx - sin hx) cos(hy + hz),  y + z = (cos hx - sin hx) sin(hy + hz).
                float plus = MathF.Sqrt((w + x) * (w + x) + (y - z) * (y - z));
                float minus = MathF.Sqrt((w - x) * (w - x) + (y + z) * (y + z));
                float ex = 2f * MathF.Atan2(plus - minus, plus + minus);
                float sum = 2f * MathF.Atan2(y + z, w - x);
                float difference = 2f * MathF.Atan2(y - z, w + x);
                float ey;
                float ez;
                if (minus < 1e-6f * plus)
                {
                    // X = 90: only Y - Z is defined, so Z is put to 0.
                    ey = difference;
                    ez = 0f;
                }
                else if (plus < 1e-6f * minus)
                {
                    // X = -90: only Y + Z is defined, so Z is put to 0.
                    ey = sum;
                    ez = 0f;
                }
                else
                {
                    ey = (sum + difference) / 2f;
                    ez = (sum - difference) / 2f;
                }
                return new Vector3(Degrees(ex), Degrees(ey), Degrees(ez));
            }
            set
            {
                this = Euler(value);
            }
        }

        private static float Degrees(float radians)
        {
            float degrees = Mathf.Repeat(radians * Mathf.Rad2Deg, 360f);
            return degrees < 360f ? degrees : 0f;
        }

        /// <summary>Rotation by z degrees around Z, then x around X, then y around Y.</summary>
        public static Quaternion Euler(float x, float y, float z)
        {
            return AngleAxis(y, Vector3.up) * AngleAxis(x, Vector3.right) * AngleAxis(z, Vector3.forward);
        }

        public static Quaternion Euler(Vector3 euler)
        {
            return Euler(euler.x, euler.y, euler.z);
        }

        public static Quaternion AngleAxis(float angle, Vector3 axis)
        {
            Vector3 n = axis.normalized;
            if (n == Vector3.zero)
            {
                return identity;
            }
            float half = angle * Mathf.Deg2Rad * 0.5f;
            float s = MathF.Sin(half);
            return new Quaternion(n.x * s, n.y * s, n.z * s, MathF.Cos(half));
        }

        public static Quaternion Inverse(Quaternion q)
        {
            float n = q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w;
            return new Quaternion(-q.x / n, -q.y / n, -q.z / n, q.w / n);
        }

        /// <summary>Interpolates along the shorter way with t clamped to [0, 1], then normalizes.</summary>
        public static Quaternion Lerp(Quaternion a, Quaternion b, float t)
        {
            t = Mathf.Clamp01(t);
            if (Dot(a, b) < 0f)
            {
                b = new Quaternion(-b.x, -b.y, -b.z, -b.w);
            }
            Quaternion r = new Quaternion(
                a.x + (b.x - a.x) * t,
                a.y + (b.y - a.y) * t,
                a.z + (b.z - a.z) * t,
                a.w + (b.w - a.w) * t);
            float length = MathF.Sqrt(Dot(r, r));
            return new Quaternion(r.x / length, r.y / length, r.z / length, r.w / length);
        }

        /// <summary>The rotation b followed by a.</summary>
        public static Quaternion operator *(Quaternion a, Quaternion b)
        {
            return new Quaternion(
                a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
                a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
                a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
                a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        }

        /// <summary>The point v rotated by q.</summary>
        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            Vector3 u = new Vector3(q.x, q.y, q.z);
            Vector3 t = Vector3.Cross(u, v) * 2f;
            return v + t * q.w + Vector3.Cross(u, t);
        }

        private static float Dot(Quaternion a, Quaternion b)
        {
            return a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
        }
    }
}
