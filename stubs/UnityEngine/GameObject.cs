// Stand-in for the Unity engine (not Unity's code): the scene's objects.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool keepOnLoad;
        public string tag = "Untagged";
        public int layer;

        /// <summary>
        /// A root object; its transform is a RectTransform when that type is given.
        /// </summary>
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            // Unity adds every component type it is given. This stub keeps only a Transform type
            // from the list, or a plain Transform, and ignores the rest.
            transform = (Transform)Attach(Array.Find(components, c => typeof(Transform).IsAssignableFrom(c)) ?? typeof(Transform));
            Engine.roots.Add(this);
        }

        public Transform transform { get; private set; }

        public bool activeSelf { get; internal set; } = true;

        internal bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            // Unity also sends OnEnable or OnDisable here. This stub only sends Awake to objects
            // that have not woken.
            activeSelf = value;
            Engine.Awaken(this);
        }

        /// <summary>
        /// Creates a component without waking it.
        /// </summary>
        internal Component Attach(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            FillNulls(c, 0);
            if (c is MonoBehaviour behaviour)
            {
                Engine.behaviours.Add(behaviour);
            }
            return c;
        }

        public T AddComponent<T>() where T : Component
        {
            Component c = Attach(typeof(T));
            Engine.Awaken(this);
            return (T)c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T found)
                {
                    return found;
                }
            }
            return default(T);
        }

        public T GetComponentInChildren<T>()
        {
            T[] found = GetComponentsInChildren<T>();
            return found.Length > 0 ? found[0] : default(T);
        }

        /// <summary>
        /// This object and its children, depth first, leaving out inactive ones as Unity does.
        /// </summary>
        public T[] GetComponentsInChildren<T>()
        {
            List<T> found = new List<T>();
            Collect(found);
            return found.ToArray();
        }

        private void Collect<T>(List<T> found)
        {
            if (!activeInHierarchy)
            {
                return;
            }
            foreach (Component c in components)
            {
                if (c is T t)
                {
                    found.Add(t);
                }
            }
            foreach (Transform child in transform.children)
            {
                child.gameObject.Collect(found);
            }
        }

        public static GameObject Find(string name)
        {
            foreach (Transform t in Engine.GetComponents<Transform>())
            {
                if (t.name == name)
                {
                    return t.gameObject;
                }
            }
            return null;
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            List<GameObject> found = new List<GameObject>();
            foreach (Transform t in Engine.GetComponents<Transform>())
            {
                if (t.gameObject.tag == tag)
                {
                    found.Add(t.gameObject);
                }
            }
            return found.ToArray();
        }
    }
}
