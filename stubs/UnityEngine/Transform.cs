// Stand-in for the Unity engine (not Unity's code): positions and the parent-child hierarchy.
// Children follow their parent's position; rotation and scale are each object's own.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);
        internal readonly List<Transform> children = new List<Transform>();

        public Transform parent { get; private set; }

        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }

        public Vector3 eulerAngles
        {
            set { rotation = Quaternion.Euler(value); }
        }

        public Vector3 up
        {
            get { return rotation * Vector3.up; }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        /// <summary>
        /// Keeps the world position.
        /// </summary>
        public void SetParent(Transform newParent)
        {
            Vector3 world = position;
            Attach(newParent);
            position = world;
        }

        /// <summary>
        /// Keeps the local position.
        /// </summary>
        internal void Attach(Transform newParent)
        {
            List<Transform> siblings = parent == null ? null : parent.children;
            if (siblings != null)
            {
                siblings.Remove(this);
            }
            else
            {
                Engine.roots.Remove(gameObject);
            }
            parent = newParent;
            if (newParent != null)
            {
                newParent.children.Add(this);
            }
            else
            {
                Engine.roots.Add(gameObject);
            }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        /// <summary>
        /// A direct child by name, active or not.
        /// </summary>
        public Transform Find(string name)
        {
            return children.Find(c => c.name == name);
        }

        public int GetSiblingIndex()
        {
            return parent == null ? Engine.roots.IndexOf(gameObject) : parent.children.IndexOf(this);
        }
    }

    public class RectTransform : Transform
    {
    }
}
