// A plain stand-in for the Unity engine: objects, components and transforms, with real state and
// no drawing. Only the members that the game's scripts and the player call are here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        public static void Destroy(Object obj) => EngineStandIn.destroyed.Add(obj);

        public static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? ((Component)target).gameObject;
            while (go.transform.parent != null) go = go.transform.parent.gameObject;
            go.kept = true;
        }

        // A copy of the object, its components and children, at the root of the scene.
        public static Object Instantiate(Object original)
        {
            // Only a GameObject can be copied here, and its fields are shallow-copied by
            // MemberwiseClone; Unity's Instantiate also accepts a component and gives each copy
            // its own serialized lists and arrays.
            var copy = ((GameObject)original).copy(null);
            copy.name = original.name + "(Clone)";
            EngineStandIn.AwakeNew(copy);
            return copy;
        }

        internal Object clone() => (Object)MemberwiseClone();
        public override string ToString() => name;
    }

    public sealed class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool active = true, kept, gone, prefab;

        public Transform transform { get; private set; }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            attach(transform);
            EngineStandIn.roots.Add(this);
            foreach (var t in components.Where(t => !typeof(Transform).IsAssignableFrom(t)))
                AddComponent(t);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && !gone && !prefab && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            // Only Awake is run on activation; Unity also calls OnEnable, and OnDisable on
            // deactivation.
            if (value) EngineStandIn.AwakeNew(this);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            attach(c);
            EngineStandIn.AwakeNew(this);
            return c;
        }

        void attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        /// <summary>
        /// This stub matches the whole name only; Unity also accepts a path with slashes.
        /// </summary>
        public static GameObject Find(string name) =>
            EngineStandIn.Objects().FirstOrDefault(o => o.name == name && o.activeInHierarchy);

        internal GameObject copy(Transform parent)
        {
            var go = (GameObject)clone();
            go.prefab = false;
            go.kept = false;
            go.components = new List<Component>();
            foreach (var c in components)
            {
                var cc = (Component)c.clone();
                cc.gameObject = go;
                go.components.Add(cc);
                if (cc is MonoBehaviour m) m.awoken = m.started = false;
            }
            go.transform = (Transform)go.components[0];
            go.transform.parentT = null;
            go.transform.children = new List<Transform>();
            go.transform.SetParent(parent);
            foreach (var child in transform.children) child.gameObject.copy(go.transform);
            return go;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponents<T>() => gameObject.GetComponents<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
        public bool isActiveAndEnabled => enabled && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
    }

    // No rotation: a world position is the parent's world position plus the local position.
    public class Transform : Component, IEnumerable
    {
        internal Transform parentT;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;

        public Transform parent { get => parentT; set => SetParent(value); }

        /// <summary>
        /// The local position is kept, so the world position moves with the new parent; Unity's
        /// SetParent keeps the world position by default.
        /// </summary>
        public void SetParent(Transform p)
        {
            if (parentT == null) EngineStandIn.roots.Remove(gameObject); else parentT.children.Remove(this);
            parentT = p;
            if (p == null) EngineStandIn.roots.Add(gameObject); else p.children.Add(this);
        }

        public Vector3 position
        {
            get => parentT == null ? localPosition : parentT.position + localPosition;
            set => localPosition = parentT == null ? value : value - parentT.position;
        }

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
    }

    public class RectTransform : Transform
    {
    }

    public class UnityException : Exception
    {
        public UnityException(string message) : base(message) { }
    }
}
