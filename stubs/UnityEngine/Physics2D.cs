// Stand-in for the Unity engine (not Unity's code): 2D physics with unrotated box colliders and
// bodies that move by their velocity and stop against colliders that have no body.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        /// <summary>
        /// Half extents come from size alone here, while Unity also scales a box collider by its
        /// transform's scale.
        /// </summary>
        internal Vector2 half
        {
            get { return size * 0.5f; }
        }

        internal float DistanceTo(Vector2 point)
        {
            Vector2 center = transform.position;
            float dx = Math.Max(Math.Abs(point.x - center.x) - half.x, 0);
            float dy = Math.Max(Math.Abs(point.y - center.y) - half.y, 0);
            return (float)Math.Sqrt(dx * dx + dy * dy);
        }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        internal readonly HashSet<Collider2D> touching = new HashSet<Collider2D>();
    }

    public class Collision2D
    {
        public GameObject gameObject { get; internal set; }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
    }

    public static class Physics2D
    {
        private static List<BoxCollider2D> Colliders(int layerMask)
        {
            return Engine.GetComponents<BoxCollider2D>().FindAll(c => c.enabled && (layerMask & (1 << c.gameObject.layer)) != 0);
        }

        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask)
        {
            return Colliders(layerMask).FindAll(c => c.DistanceTo(point) <= radius).ToArray();
        }

        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask)
        {
            return Colliders(layerMask).Find(c => c.DistanceTo(point) <= radius);
        }

        /// <summary>
        /// The angle is ignored and the boxes stay axis-aligned in this stub, unlike Unity, which
        /// rotates the query box by that angle.
        /// </summary>
        public static Collider2D[] OverlapBoxAll(Vector2 point, Vector2 size, float angle, int layerMask)
        {
            return Colliders(layerMask).FindAll(c =>
                Math.Abs(c.transform.position.x - point.x) <= c.half.x + size.x / 2 &&
                Math.Abs(c.transform.position.y - point.y) <= c.half.y + size.y / 2).ToArray();
        }

        /// <summary>
        /// With distance 0 this is the first collider the circle overlaps at its origin.
        /// </summary>
        public static RaycastHit2D CircleCast(Vector2 origin, float radius, Vector2 direction, float distance, int layerMask)
        {
            // Direction and distance are ignored in this stub, whereas Unity sweeps the circle
            // along direction for up to distance.
            return new RaycastHit2D { collider = OverlapCircle(origin, radius, layerMask) };
        }

        /// <summary>
        /// One physics step: each body moves by its velocity until it touches a collider with no
        /// body; the first touch sends OnCollisionEnter2D to the body's scripts.
        /// </summary>
        internal static void Step()
        {
            List<BoxCollider2D> solids = Engine.GetComponents<BoxCollider2D>().FindAll(c => c.enabled && c.GetComponent<Rigidbody2D>() == null);
            foreach (Rigidbody2D body in Engine.GetComponents<Rigidbody2D>())
            {
                Vector2 move = body.velocity * Engine.frameTime;
                BoxCollider2D box = body.GetComponent<BoxCollider2D>();
                BoxCollider2D hit = null;
                float reach = 1;
                foreach (BoxCollider2D solid in solids)
                {
                    float contact = box == null ? float.PositiveInfinity : ContactTime(box, move, solid);
                    if (contact <= reach)
                    {
                        reach = contact;
                        hit = solid;
                    }
                }
                body.transform.position = body.transform.position + (Vector3)(move * reach);
                // touching is never cleared, so each body and solid pair sends OnCollisionEnter2D
                // only once and only to the moving body's scripts, while Unity sends it again
                // after the contact ends and to both objects.
                if (hit != null && body.touching.Add(hit))
                {
                    Collision2D collision = new Collision2D { gameObject = hit.gameObject };
                    foreach (Component c in body.gameObject.components.ToArray())
                    {
                        if (c is MonoBehaviour script && script.enabled)
                        {
                            Engine.Send(script, "OnCollisionEnter2D", collision);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The fraction of the move at which the moving box first touches the solid one: 0 when
        /// it touches already, above 1 when it does not touch within the move.
        /// </summary>
        private static float ContactTime(BoxCollider2D box, Vector2 move, BoxCollider2D solid)
        {
            Vector2 offset = (Vector2)box.transform.position - (Vector2)solid.transform.position;
            Vector2 reach = box.half + solid.half;
            float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
            float[] offsets = { offset.x, offset.y }, moves = { move.x, move.y }, reaches = { reach.x, reach.y };
            for (int axis = 0; axis < 2; axis++)
            {
                if (moves[axis] == 0)
                {
                    if (Math.Abs(offsets[axis]) >= reaches[axis])
                    {
                        return float.PositiveInfinity;
                    }
                    continue;
                }
                float a = (-reaches[axis] - offsets[axis]) / moves[axis], b = (reaches[axis] - offsets[axis]) / moves[axis];
                enter = Math.Max(enter, Math.Min(a, b));
                exit = Math.Min(exit, Math.Max(a, b));
            }
            return enter < exit && exit > 0 ? Math.Max(enter, 0) : float.PositiveInfinity;
        }
    }
}
