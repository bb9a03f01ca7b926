// Stand-in for the Unity engine (not Unity's code): vectors and rotations.
using System;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 down { get { return new Vector2(0, -1); } }

        public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
        public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
        public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }

        public override string ToString()
        {
            return "(" + x.ToString("0.00") + ", " + y.ToString("0.00") + ")";
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public Vector3(float x, float y) : this(x, y, 0)
        {
        }

        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 up { get { return new Vector3(0, 1, 0); } }
        public static Vector3 forward { get { return new Vector3(0, 0, 1); } }

        /// <summary>
        /// Private in this stub, so scripts cannot read it, while Unity's Vector3.magnitude is
        /// public.
        /// </summary>
        private float magnitude
        {
            get { return (float)Math.Sqrt(x * x + y * y + z * z); }
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }

        private static float Dot(Vector3 a, Vector3 b)
        {
            return a.x * b.x + a.y * b.y + a.z * b.z;
        }

        public static float Distance(Vector3 a, Vector3 b)
        {
            return (a - b).magnitude;
        }

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            t = Math.Clamp(t, 0, 1);
            return a + (b - a) * t;
        }

        /// <summary>
        /// Turns the direction of a toward b's by the fraction t and blends the lengths.
        /// </summary>
        public static Vector3 Slerp(Vector3 a, Vector3 b, float t)
        {
            t = Math.Clamp(t, 0, 1);
            float lengthA = a.magnitude, lengthB = b.magnitude;
            if (lengthA < 1e-6f || lengthB < 1e-6f)
            {
                return Lerp(a, b, t);
            }
            Vector3 from = a / lengthA, to = b / lengthB;
            float cos = Math.Clamp(Dot(from, to), -1, 1);
            Vector3 across = to - from * cos;
            if (across.magnitude < 1e-6f)
            {
                return Lerp(a, b, t);
            }
            double angle = Math.Acos(cos) * t;
            Vector3 direction = from * (float)Math.Cos(angle) + across / across.magnitude * (float)Math.Sin(angle);
            return direction * (lengthA + (lengthB - lengthA) * t);
        }
    }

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

        public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

        /// <summary>
        /// Degrees, turned about z, then x, then y, as Unity does.
        /// </summary>
        public static Quaternion Euler(Vector3 degrees)
        {
            double h = Math.PI / 360;
            Quaternion qx = new Quaternion((float)Math.Sin(degrees.x * h), 0, 0, (float)Math.Cos(degrees.x * h));
            Quaternion qy = new Quaternion(0, (float)Math.Sin(degrees.y * h), 0, (float)Math.Cos(degrees.y * h));
            Quaternion qz = new Quaternion(0, 0, (float)Math.Sin(degrees.z * h), (float)Math.Cos(degrees.z * h));
            return qy * qx * qz;
        }

        public static Quaternion operator *(Quaternion a, Quaternion b)
        {
            return new Quaternion(
                a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
                a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
                a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
                a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        }

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            Quaternion turned = q * new Quaternion(v.x, v.y, v.z, 0) * new Quaternion(-q.x, -q.y, -q.z, q.w);
            return new Vector3(turned.x, turned.y, turned.z);
        }
    }
}
