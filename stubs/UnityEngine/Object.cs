// Stand-in for the Unity engine: objects, components and the hierarchy of GameObjects, with the
// members that src/ and the host example call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
#pragma warning disable CS0660, CS0661 // == compares liveness and identity; Equals stays by reference.
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        /// <summary>The object is gone at the end of the frame.</summary>
        public static void Destroy(Object obj) => EngineLoop.destroyQueue.Add(obj);

        /// <summary>
        /// Does nothing in this stub, unlike Unity, which keeps the object alive through scene
        /// loads.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) { }

        /// <summary>The first component of type T on an active GameObject.</summary>
        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject go in EngineLoop.objects)
            {
                if (go.activeInHierarchy && go.GetComponent<T>() is T found)
                    return found;
            }
            return null;
        }

        // A destroyed object equals null and is false, as in the engine.
        public static bool operator ==(Object a, Object b)
        {
            bool aGone = a is null || a.destroyed, bGone = b is null || b.destroyed;
            return aGone || bGone ? aGone && bGone : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public static implicit operator bool(Object obj) => obj != null;
    }
#pragma warning restore CS0660, CS0661

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        private bool active = true;

        public string tag = "Untagged";

        /// <summary>Created at the root and active; a RectTransform among the types takes the Transform's place.</summary>
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            transform.gameObject = this;
            this.components.Add(transform);
            EngineLoop.objects.Add(this);
            foreach (Type type in components.Where(t => t != typeof(RectTransform)))
                AddComponent(type);
        }

        public Transform transform { get; }

        public bool activeSelf => active;

        public bool activeInHierarchy => active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (active == value)
                return;
            bool was = activeInHierarchy;
            active = value;
            if (was != activeInHierarchy)
                EngineLoop.Propagate(this, !was);
        }

        public Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            if (activeInHierarchy)
                EngineLoop.Enable(component);
            return component;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            if (!includeInactive && !activeInHierarchy)
                return new T[0];
            return components.OfType<T>()
                .Concat(transform.children.SelectMany(c => c.gameObject.GetComponentsInChildren<T>(includeInactive)))
                .ToArray();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public string tag => gameObject.tag;

        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public T[] GetComponents<T>() => gameObject.GetComponents<T>();

        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.GetComponentsInChildren<T>(includeInactive);
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// Setting enabled sends no OnEnable or OnDisable in this stub, unlike Unity, which sends
        /// them when the GameObject is active.
        /// </summary>
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, onEnableSent, started;

        /// <summary>
        /// On an inactive GameObject the coroutine just ends at its first step in this stub, while
        /// Unity refuses to start it and logs an error.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine) => EngineLoop.StartCoroutine(this, routine);
    }

    /// <summary>Enumerating a Transform gives its children.</summary>
    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();

        internal Transform() { }

        public Transform parent { get; private set; }

        /// <summary>
        /// Position is a plain stored value in this stub and does not follow the parent, unlike
        /// Unity's world position.
        /// </summary>
        public Vector3 position { get; set; }

        public Quaternion rotation { get; set; }

        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];

        /// <summary>A child by name, or a descendant by a path such as "a/b"; null when there is none.</summary>
        public Transform Find(string path)
        {
            Transform found = this;
            foreach (string part in path.Split('/'))
            {
                found = found.children.Find(c => c.name == part);
                if (found is null)
                    return null;
            }
            return found;
        }

        /// <summary>The child becomes the parent's last one.</summary>
        public void SetParent(Transform parent)
        {
            bool was = gameObject.activeInHierarchy;
            this.parent?.children.Remove(this);
            this.parent = parent;
            parent?.children.Add(this);
            if (was != gameObject.activeInHierarchy)
                EngineLoop.Propagate(gameObject, !was);
        }

        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
    }

    public class RectTransform : Transform
    {
        internal RectTransform() { }
    }
}
