// Stand-in for the Unity engine (not Unity's code): the host's side of the engine. The start in
// player/ registers the scenes and layers, feeds input and calls RunFrame, as Unity's player loop.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float frameTime = 0.02f;

        /// <summary>
        /// The project's layer names by number; the start adds the project's own.
        /// </summary>
        public static readonly List<string> layers = new List<string> { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI", null, null };

        public static bool running = true;
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static int activeScene;
        internal static bool inFixedUpdate;
        internal static float time;
        private static readonly List<Object> destroyQueue = new List<Object>();
        private static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        private static int pendingScene = -1;
        private static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>
        /// The build settings: what builds the scene of each build index.
        /// </summary>
        public static void RegisterScene(int buildIndex, Action build)
        {
            scenes[buildIndex] = build;
        }

        /// <summary>
        /// Starts the game anew: every object goes, time and input are reset, and the scene loads.
        /// </summary>
        public static void Boot(int buildIndex)
        {
            foreach (GameObject root in roots.ToArray())
            {
                root.keepOnLoad = false;
            }
            Time.timeScale = 1;
            time = 0;
            running = true;
            pendingScene = -1;
            Input.Clear();
            Load(buildIndex);
        }

        public static void PressKey(KeyCode key)
        {
            Input.keys.Add(key);
        }

        public static void PressMouseButton(int button)
        {
            Input.buttons[button] = true;
        }

        public static void MoveMouse(Vector3 screenPosition)
        {
            Input.mousePosition = screenPosition;
        }

        public static void RunFrame()
        {
            bool startedAny = true;
            while (startedAny)
            {
                startedAny = false;
                foreach (MonoBehaviour b in behaviours.ToArray())
                {
                    if (!b.started && b.awoken && IsLive(b))
                    {
                        b.started = true;
                        startedAny = true;
                        Send(b, "Start");
                    }
                }
            }
            if (Time.timeScale != 0)
            {
                inFixedUpdate = true;
                SendToStarted("FixedUpdate");
                Physics2D.Step();
                inFixedUpdate = false;
            }
            SendToStarted("Update");
            DestroyQueued();
            if (pendingScene >= 0)
            {
                int index = pendingScene;
                pendingScene = -1;
                Load(index);
            }
            Input.Clear();
            time += frameTime * Time.timeScale;
        }

        internal static void LoadAtEndOfFrame(int buildIndex)
        {
            pendingScene = buildIndex;
        }

        private static void Load(int buildIndex)
        {
            foreach (GameObject root in roots.ToArray())
            {
                if (!root.keepOnLoad)
                {
                    DestroyNow(root);
                }
            }
            DestroyQueued();
            activeScene = buildIndex;
            scenes[buildIndex]();
            DestroyQueued();
        }

        private static bool IsLive(MonoBehaviour b)
        {
            return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;
        }

        private static void SendToStarted(string message)
        {
            foreach (MonoBehaviour b in behaviours.ToArray())
            {
                if (b.started && IsLive(b))
                {
                    Send(b, message);
                }
            }
        }

        /// <summary>
        /// Calls the most derived method of that name, public or private, as Unity does. An
        /// exception is printed as Unity's console prints it, and the frame goes on.
        /// </summary>
        internal static void Send(MonoBehaviour target, string message, params object[] args)
        {
            Type type = target.GetType();
            if (!messages.TryGetValue((type, message), out MethodInfo method))
            {
                for (Type t = type; method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    method = Array.Find(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                        m => m.Name == message && m.GetParameters().Length == args.Length);
                }
                messages[(type, message)] = method;
            }
            if (method == null)
            {
                return;
            }
            try
            {
                method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.GetType().Name + ": " + e.Message + Environment.NewLine + e.StackTrace);
            }
        }

        /// <summary>
        /// Sends Awake to every component of the object and its children that is now active in the
        /// hierarchy and has not woken yet.
        /// </summary>
        internal static void Awaken(GameObject obj)
        {
            if (!obj.activeInHierarchy)
            {
                return;
            }
            foreach (Component c in obj.components.ToArray())
            {
                if (c is MonoBehaviour b && !b.awoken && !b.destroyed)
                {
                    b.awoken = true;
                    Send(b, "Awake");
                }
            }
            foreach (Transform child in obj.transform.children.ToArray())
            {
                Awaken(child.gameObject);
            }
        }

        /// <summary>
        /// Every component of that type on an active object, in hierarchy order.
        /// </summary>
        internal static List<T> GetComponents<T>()
        {
            List<T> found = new List<T>();
            foreach (GameObject root in roots.ToArray())
            {
                found.AddRange(root.GetComponentsInChildren<T>());
            }
            return found;
        }

        internal static void QueueDestroy(Object obj)
        {
            destroyQueue.Add(obj);
        }

        private static void DestroyQueued()
        {
            while (destroyQueue.Count > 0)
            {
                Object obj = destroyQueue[0];
                destroyQueue.RemoveAt(0);
                DestroyNow(obj);
            }
            behaviours.RemoveAll(b => b.destroyed);
        }

        /// <summary>
        /// OnDestroy runs first, so a script may still detach children it wants to keep; the
        /// children left then go too.
        /// </summary>
        private static void DestroyNow(Object obj)
        {
            if (obj == null)
            {
                return;
            }
            if (obj is GameObject g)
            {
                foreach (Component c in g.components.ToArray())
                {
                    SendOnDestroy(c);
                }
                foreach (Transform child in g.transform.children.ToArray())
                {
                    DestroyNow(child.gameObject);
                }
                g.transform.Attach(null);
                roots.Remove(g);
                foreach (Component c in g.components)
                {
                    c.destroyed = true;
                }
            }
            else if (obj is Component c)
            {
                SendOnDestroy(c);
                c.gameObject.components.Remove(c);
            }
            obj.destroyed = true;
        }

        private static void SendOnDestroy(Component c)
        {
            if (c is MonoBehaviour b && b.awoken && !b.destroyed)
            {
                Send(b, "OnDestroy");
            }
        }
    }
}
