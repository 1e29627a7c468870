// Stand-in for the Unity player's loop; not a Unity class. The start registers its scenes and prefabs
// here, and the frames call Awake, Start, FixedUpdate and Update as Unity does.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static readonly Dictionary<string, Func<GameObject>> prefabs = new Dictionary<string, Func<GameObject>>();
        internal static readonly List<GameObject> roots = new List<GameObject>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static string nextScene;

        /// <summary>Set by Application.Quit; the start stops its loop.</summary>
        public static bool Quit { get; internal set; }

        /// <summary>Runs after Update in each frame, with the frame's step (the tweens run here).</summary>
        public static event Action<float> LateFrame;

        public static void RegisterScene(string name, Action build) { scenes[name] = build; }

        public static void RegisterPrefab(string path, Func<GameObject> build) { prefabs[path] = build; }

        /// <summary>Starts the player on a scene, as a new run of the program.</summary>
        public static void Start(string scene)
        {
            Quit = false;
            nextScene = null;
            Load(scene);
        }

        static void Load(string scene)
        {
            roots.Clear();
            scenes[scene]();
        }

        /// <summary>The active objects of the scene, in hierarchy order.</summary>
        public static List<GameObject> Active()
        {
            List<GameObject> list = new List<GameObject>();
            foreach (GameObject root in roots.ToList()) AddActive(root.transform, list);
            return list;
        }

        static void AddActive(Transform t, List<GameObject> list)
        {
            if (!t.gameObject.activeSelf) return;
            list.Add(t.gameObject);
            foreach (Transform child in t.children.ToList()) AddActive(child, list);
        }

        static List<MonoBehaviour> Behaviours()
        {
            return Active().SelectMany(go => go.components.OfType<MonoBehaviour>()).ToList();
        }

        public static void Frame(float step)
        {
            Time.deltaTime = step;
            foreach (MonoBehaviour b in Behaviours().Where(b => !b.awoken)) { b.awoken = true; Call(b, "Awake"); }
            foreach (MonoBehaviour b in Behaviours().Where(b => !b.started)) { b.started = true; Call(b, "Start"); }
            foreach (MonoBehaviour b in Behaviours().Where(b => b.started)) Call(b, "FixedUpdate");
            foreach (MonoBehaviour b in Behaviours().Where(b => b.started)) Call(b, "Update");
            Run(() => LateFrame?.Invoke(step));
            Input.pressed = null;
            if (nextScene != null)
            {
                string scene = nextScene;
                nextScene = null;
                Load(scene);
            }
        }

        static void Call(MonoBehaviour b, string name)
        {
            (Type, string) key = (b.GetType(), name);
            if (!methods.TryGetValue(key, out MethodInfo method))
            {
                method = methods[key] = key.Item1.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            }
            if (method != null) Run(() => method.Invoke(b, null));
        }

        /// <summary>Runs a script's code; an exception is printed and the game goes on, as in Unity's console.</summary>
        public static void Run(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Console.WriteLine("[exception] " + (e is TargetInvocationException ? e.InnerException : e));
            }
        }
    }
}
