// Stand-in for the Unity engine (not Unity's code): colours, maths, layers and random numbers.
using System;

namespace UnityEngine
{
    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a = 1)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color red { get { return new Color(1, 0, 0); } }
        public static Color green { get { return new Color(0, 1, 0); } }
        public static Color blue { get { return new Color(0, 0, 1); } }
        public static Color cyan { get { return new Color(0, 1, 1); } }
        public static Color white { get { return new Color(1, 1, 1); } }
        public static Color gray { get { return new Color(0.5f, 0.5f, 0.5f); } }
        public static Color clear { get { return new Color(0, 0, 0, 0); } }

        public static Color Lerp(Color from, Color to, float t)
        {
            t = Math.Clamp(t, 0, 1);
            return new Color(from.r + (to.r - from.r) * t, from.g + (to.g - from.g) * t, from.b + (to.b - from.b) * t, from.a + (to.a - from.a) * t);
        }

        public override string ToString()
        {
            return "RGBA(" + r.ToString("0.00") + ", " + g.ToString("0.00") + ", " + b.ToString("0.00") + ", " + a.ToString("0.00") + ")";
        }
    }

    public struct GradientColorKey
    {
        public Color color;
        public float time;

        public GradientColorKey(Color color, float time)
        {
            this.color = color;
            this.time = time;
        }
    }

    public class Gradient
    {
        public GradientColorKey[] colorKeys = new GradientColorKey[0];

        /// <summary>
        /// The colour at time t, blended between the keys around it and held past the ends.
        /// </summary>
        public Color Evaluate(float t)
        {
            // Alpha comes from each colour key's own alpha in this stub, while Unity takes alpha
            // from the gradient's separate alpha keys.
            for (int i = 0; i < colorKeys.Length; i++)
            {
                if (t <= colorKeys[i].time)
                {
                    if (i == 0)
                    {
                        return colorKeys[0].color;
                    }
                    GradientColorKey from = colorKeys[i - 1], to = colorKeys[i];
                    return Color.Lerp(from.color, to.color, (t - from.time) / (to.time - from.time));
                }
            }
            return colorKeys.Length > 0 ? colorKeys[colorKeys.Length - 1].color : Color.white;
        }
    }

    public static class Mathf
    {
        public const float PI = (float)Math.PI;

        public static float Sin(float f)
        {
            return (float)Math.Sin(f);
        }

        public static float Log10(float f)
        {
            return (float)Math.Log10(f);
        }
    }

    public struct LayerMask
    {
        private int mask;

        public static implicit operator int(LayerMask m)
        {
            return m.mask;
        }

        public static implicit operator LayerMask(int value)
        {
            return new LayerMask { mask = value };
        }

        public static int NameToLayer(string layerName)
        {
            return Engine.layers.IndexOf(layerName);
        }

        public static int GetMask(params string[] layerNames)
        {
            int result = 0;
            foreach (string layerName in layerNames)
            {
                int layer = NameToLayer(layerName);
                if (layer >= 0)
                {
                    result |= 1 << layer;
                }
            }
            return result;
        }
    }

    public static class Random
    {
        private static System.Random generator = new System.Random();

        public static void InitState(int seed)
        {
            generator = new System.Random(seed);
        }

        /// <summary>
        /// The max is excluded.
        /// </summary>
        public static int Range(int min, int max)
        {
            return min < max ? generator.Next(min, max) : min;
        }

        /// <summary>
        /// The max is included.
        /// </summary>
        public static float Range(float min, float max)
        {
            return min + (max - min) * (generator.Next(0x1000001) / (float)0x1000000);
        }
    }
}
