// Stand-in for Unity's objects, components and hierarchy: only the members that the game's scripts and the start call.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        /// <summary>A new, separate copy of a prefab that the start registered.</summary>
        public static GameObject Instantiate(GameObject original)
        {
            // Unlike Unity, which copies the original's current state, the registered builder
            // makes the copy afresh, so changes made to the original are not carried over.
            GameObject copy = original.prefab();
            copy.name = original.name + "(Clone)";
            return copy;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal Func<GameObject> prefab;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<RectTransform>();
            Engine.roots.Add(this);
        }

        public Transform transform { get; }

        public bool activeSelf { get; private set; } = true;

        public void SetActive(bool value) { activeSelf = value; }

        public T AddComponent<T>() where T : Component
        {
            // Unlike Unity, which runs Awake inside AddComponent on an active object, the
            // component here waits for the next Engine.Frame to be awoken.
            T component = (T)Activator.CreateInstance(typeof(T), true);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

        public T GetComponentInChildren<T>()
        {
            T found = GetComponent<T>();
            foreach (Transform child in transform.children)
            {
                if (found != null) break;
                found = child.gameObject.GetComponentInChildren<T>();
            }
            return found;
        }

        public static GameObject Find(string name) { return Engine.Active().FirstOrDefault(go => go.name == name); }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform { get { return gameObject.transform; } }

        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

        public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();

        public Transform parent { get; private set; }

        public Vector3 localPosition { get; set; }

        public Vector3 localScale { get; set; } = Vector3.one;

        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }

        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index) { return children[index]; }

        public Transform Find(string name) { return children.FirstOrDefault(child => child.name == name); }

        public void SetParent(Transform newParent)
        {
            if (parent == null) Engine.roots.Remove(gameObject);
            else parent.children.Remove(this);
            // Unlike Unity's SetParent, which by default keeps the world position, localPosition
            // stays as it was, so the object moves with its new parent.
            parent = newParent;
            parent.children.Add(this);
        }

        public void SetAsFirstSibling()
        {
            parent.children.Remove(this);
            parent.children.Insert(0, this);
        }
    }

    public class RectTransform : Transform
    {
        public Rect rect { get; set; }
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, started;
    }

    public class Sprite : Object { }

    public class AudioClip : Object { }

    public class TextAsset : Object
    {
        readonly string text;

        public TextAsset(string text) { this.text = text; }

        public override string ToString() { return text; }
    }

    /// <summary>Stands in for the sound device: Play prints the clip that it plays.</summary>
    public class AudioSource : MonoBehaviour
    {
        public AudioClip clip { get; set; }

        public float volume { get; set; } = 1;

        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            Console.WriteLine("[play] " + clip?.name);
        }

        public void Stop() { isPlaying = false; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Class)]
    public class RequireComponent : Attribute
    {
        public RequireComponent(Type type) { }
    }
}
