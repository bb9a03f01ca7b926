// Stand-in for the Unity engine (not Unity's code): the base of every engine object, with
// Unity's null test for destroyed objects, Destroy and Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        private string objectName;
        internal bool destroyed;

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        private static bool IsNull(Object o)
        {
            return (object)o == null || o.destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            if (IsNull(a) || IsNull(b))
            {
                return IsNull(a) && IsNull(b);
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return other is Object o ? this == o : other == null && destroyed;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Takes effect at the end of the frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            Engine.QueueDestroy(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject root = target as GameObject ?? ((Component)target).gameObject;
            root.keepOnLoad = true;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            List<T> found = Engine.GetComponents<T>();
            return found.Count > 0 ? found[0] : null;
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return Clone(original, null, null);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return Clone(original, parent, null);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return Instantiate(original, position, rotation, null);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            return Clone(original, parent, copy =>
            {
                copy.transform.position = position;
                copy.transform.rotation = rotation;
            });
        }

        /// <summary>
        /// Copies the original's hierarchy the way Unity's serializer does, places it, then wakes
        /// the copy if it is active.
        /// </summary>
        private static T Clone<T>(T original, Transform parent, Action<GameObject> place) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            Dictionary<object, object> map = new Dictionary<object, object>();
            GameObject copy = CopyTree(source, map);
            foreach (KeyValuePair<object, object> pair in map)
            {
                if (pair.Key is Component)
                {
                    CopyFields(pair.Key, pair.Value, map);
                    FillNulls(pair.Value, 0);
                }
            }
            copy.name = source.name + "(Clone)";
            if (parent != null)
            {
                copy.transform.Attach(parent);
            }
            else
            {
                copy.transform.localPosition = source.transform.position;
            }
            place?.Invoke(copy);
            Engine.Awaken(copy);
            return (T)map[original];
        }

        private static GameObject CopyTree(GameObject original, Dictionary<object, object> map)
        {
            GameObject copy = new GameObject(original.name, original.transform.GetType());
            copy.activeSelf = original.activeSelf;
            copy.tag = original.tag;
            copy.layer = original.layer;
            map[original] = copy;
            map[original.transform] = copy.transform;
            foreach (Component c in original.components)
            {
                if (!(c is Transform))
                {
                    map[c] = copy.Attach(c.GetType());
                }
            }
            foreach (Transform child in original.transform.children)
            {
                CopyTree(child.gameObject, map).transform.Attach(copy.transform);
            }
            return copy;
        }

        /// <summary>
        /// The fields Unity serializes: public or [SerializeField], and neither static, const nor
        /// readonly.
        /// </summary>
        private static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (Type t = type; t != null && t != typeof(Object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Unlike Unity, a public field marked [NonSerialized] passes this test, so
                    // Clone copies it and FillNulls fills it.
                    if (!f.IsInitOnly && (f.IsPublic || f.IsDefined(typeof(SerializeField), false)))
                    {
                        yield return f;
                    }
                }
            }
        }

        private static bool IsList(Type t)
        {
            return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);
        }

        private static bool IsSerializableClass(Type t)
        {
            return t.IsClass && t.IsDefined(typeof(SerializableAttribute), false) && !t.IsAbstract && !typeof(Object).IsAssignableFrom(t) && t != typeof(string) && !t.IsArray && !IsList(t);
        }

        private static void CopyFields(object source, object target, Dictionary<object, object> map)
        {
            foreach (FieldInfo f in SerializedFields(source.GetType()))
            {
                if (!f.FieldType.IsAbstract || typeof(Object).IsAssignableFrom(f.FieldType))
                {
                    f.SetValue(target, CopyValue(f.GetValue(source), map));
                }
            }
        }

        private static object CopyValue(object value, Dictionary<object, object> map)
        {
            if (value is Object o)
            {
                return map.TryGetValue(o, out object counterpart) ? counterpart : o;
            }
            if (value is Array array)
            {
                Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    copy.SetValue(CopyValue(array.GetValue(i), map), i);
                }
                return copy;
            }
            if (value != null && IsList(value.GetType()))
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in (IList)value)
                {
                    copy.Add(CopyValue(item, map));
                }
                return copy;
            }
            if (value != null && IsSerializableClass(value.GetType()))
            {
                object copy = Activator.CreateInstance(value.GetType(), true);
                CopyFields(value, copy, map);
                return copy;
            }
            return value;
        }

        /// <summary>
        /// Unity never leaves a serialized list, array or serializable class null.
        /// </summary>
        internal static void FillNulls(object target, int depth)
        {
            foreach (FieldInfo f in SerializedFields(target.GetType()))
            {
                Type t = f.FieldType;
                // This stub stops filling past nesting depth 7, whereas Unity's serializer allows
                // 10 levels.
                if (f.GetValue(target) != null || depth > 7)
                {
                    continue;
                }
                if (t.IsArray)
                {
                    f.SetValue(target, Array.CreateInstance(t.GetElementType(), 0));
                }
                else if (IsList(t))
                {
                    f.SetValue(target, Activator.CreateInstance(t));
                }
                else if (IsSerializableClass(t))
                {
                    object created = Activator.CreateInstance(t, true);
                    FillNulls(created, depth + 1);
                    f.SetValue(target, created);
                }
            }
        }
    }
}
