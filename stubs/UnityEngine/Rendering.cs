// Stand-in for the Unity engine (not Unity's code): the camera and what is drawn, kept as data
// for the start to print; nothing is rendered and no particle is simulated.
namespace UnityEngine
{
    public class Sprite : Object
    {
    }

    public class Material : Object
    {
    }

    public class Renderer : Behaviour
    {
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class ParticleSystemRenderer : Renderer
    {
        public Material material;
    }

    public class ParticleSystem : Component
    {
        [SerializeField] private Color trailColor = Color.white;
        [SerializeField] private bool loop = true;

        public TrailModule trails
        {
            get { return new TrailModule(this); }
        }

        public MainModule main
        {
            get { return new MainModule(this); }
        }

        public struct TrailModule
        {
            private readonly ParticleSystem system;

            internal TrailModule(ParticleSystem system)
            {
                this.system = system;
            }

            public MinMaxGradient colorOverLifetime
            {
                set { system.trailColor = value.color; }
            }
        }

        public struct MainModule
        {
            private readonly ParticleSystem system;

            internal MainModule(ParticleSystem system)
            {
                this.system = system;
            }

            public bool loop
            {
                set { system.loop = value; }
            }
        }

        public struct MinMaxGradient
        {
            internal Color color;

            public MinMaxGradient(Color color)
            {
                this.color = color;
            }
        }
    }

    /// <summary>
    /// Orthographic, looking along +z at the plane z = 0 from its position.
    /// </summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        /// <summary>
        /// Fixed at 1600 by 900 in this stub, whereas Unity reports the size of the actual screen
        /// or render target.
        /// </summary>
        public int pixelWidth = 1600;
        public int pixelHeight = 900;

        /// <summary>
        /// The active camera tagged "MainCamera".
        /// </summary>
        public static Camera main
        {
            get { return Engine.GetComponents<Camera>().Find(c => c.tag == "MainCamera"); }
        }

        private float PixelsPerUnit
        {
            get { return pixelHeight / (2 * orthographicSize); }
        }

        public Vector3 WorldToScreenPoint(Vector3 point)
        {
            Vector3 eye = transform.position;
            // The camera's rotation is ignored in this stub, while Unity's conversion applies it.
            return new Vector3((point.x - eye.x) * PixelsPerUnit + pixelWidth / 2f, (point.y - eye.y) * PixelsPerUnit + pixelHeight / 2f, point.z - eye.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 point)
        {
            Vector3 eye = transform.position;
            return new Vector3((point.x - pixelWidth / 2f) / PixelsPerUnit + eye.x, (point.y - pixelHeight / 2f) / PixelsPerUnit + eye.y, point.z + eye.z);
        }
    }
}
