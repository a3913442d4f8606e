// A plain stand-in for the Unity engine, which is not available here: objects, components and the hierarchy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Object
    {
        string objectName;
        internal bool destroyed;

        public virtual string name { get => objectName; set => objectName = value; }

        public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.destroyed;

        public static bool operator ==(Object a, Object b)
        {
            bool aLive = a, bLive = b;
            if (!aLive || !bLive) return !aLive && !bLive;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => other is Object o ? this == o : other == null && !this;
        public override int GetHashCode() => RuntimeHelpers.GetHashCode(this);
        public override string ToString() => name;

        internal Object ShallowCopy() => (Object)MemberwiseClone();

        public static void Destroy(Object obj) => Engine.Destroy(obj);

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (!go) return;
            Transform t = go.transform;
            while (t.parent != null) t = t.parent;
            t.gameObject.persistent = true;
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            T copy = Engine.Clone(original);
            GameObject go = copy as GameObject ?? (copy as Component).gameObject;
            go.transform.SetParent(parent, false);
            Engine.Activate(go, false);
            return copy;
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            T copy = Engine.Clone(original);
            GameObject go = copy as GameObject ?? (copy as Component).gameObject;
            Engine.roots.Add(go);
            go.transform.position = position;
            go.transform.rotation = rotation;
            Engine.Activate(go, false);
            return copy;
        }

        public static T[] FindObjectsOfType<T>() where T : Object =>
            Engine.Hierarchy(false).SelectMany(g => g.components).OfType<T>().ToArray();
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;
        internal bool asset;
        internal bool persistent;

        public string tag = "Untagged";
        public int layer;
        public Transform transform { get; }

        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool register)
        {
            this.name = name;
            // Every GameObject gets a RectTransform in this stub, unlike Unity, where a new
            // GameObject has a plain Transform.
            transform = new RectTransform { gameObject = this };
            components.Add(transform);
            if (register) Engine.roots.Add(this);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => !destroyed && active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (active == value) return;
            bool was = activeInHierarchy;
            active = value;
            if (!was && activeInHierarchy) Engine.Activate(this, true);
            else if (was && !activeInHierarchy) Engine.Deactivate(this);
        }

        public T AddComponent<T>() where T : Component
        {
            T c = (T)Activator.CreateInstance(typeof(T));
            c.gameObject = this;
            components.Add(c);
            if (!asset && !Engine.building && activeInHierarchy && c is MonoBehaviour mb) Engine.Wake(mb, true);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public T GetComponentInChildren<T>()
        {
            if (!activeInHierarchy) return default;
            T c = GetComponent<T>();
            if (c != null) return c;
            foreach (Transform child in transform.children)
            {
                c = child.gameObject.GetComponentInChildren<T>();
                if (c != null) return c;
            }
            return default;
        }

        public void SendMessage(string methodName) => SendMessage(methodName, null);

        public void SendMessage(string methodName, object value)
        {
            bool received = false;
            foreach (MonoBehaviour mb in components.OfType<MonoBehaviour>().ToList())
                received |= Engine.Call(mb, methodName, value);
            if (!received) Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        public static GameObject Find(string name) => Engine.Hierarchy(false).FirstOrDefault(g => g.name == name);
        public static GameObject FindGameObjectWithTag(string tag) => Engine.Hierarchy(false).FirstOrDefault(g => g.tag == tag);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponents<T>() => gameObject.GetComponents<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;

        public bool enabled
        {
            get => isEnabled;
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                if (this is MonoBehaviour mb && mb.awoken && gameObject.activeInHierarchy)
                    Engine.Call(mb, value ? "OnEnable" : "OnDisable", null);
            }
        }

        public bool isActiveAndEnabled => isEnabled && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var co = new Coroutine { owner = this, routine = routine };
            Engine.coroutines.Add(co);
            Engine.Advance(co);
            return co;
        }

        public void StopCoroutine(Coroutine routine) => routine.done = true;

        public void StopAllCoroutines()
        {
            foreach (Coroutine co in Engine.coroutines.Where(c => c.owner == (object)this)) co.done = true;
        }

        public void Invoke(string methodName, float time) =>
            Engine.invokes.Add(new Engine.Invocation { owner = this, method = methodName, due = Time.time + time });

        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            Engine.invokes.Add(new Engine.Invocation { owner = this, method = methodName, due = Time.time + time, rate = repeatRate, repeat = true });
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject => (T)Activator.CreateInstance(typeof(T));
    }

    public class Transform : Component, IEnumerable
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent { get => parentTransform; set => SetParent(value, true); }

        /// <summary>
        /// Only parent positions are summed here: parent rotation and scale are ignored, unlike
        /// Unity, which applies them to the local position.
        /// </summary>
        public Vector3 position
        {
            get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
            set => localPosition = parentTransform == null ? value : value - parentTransform.position;
        }

        /// <summary>
        /// The world rotation is just the local one in this stub, unlike Unity, which combines it
        /// with every parent's rotation.
        /// </summary>
        public Quaternion rotation { get => localRotation; set => localRotation = value; }

        public Vector3 lossyScale => parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale);

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        /// <summary>
        /// Only direct children are matched by exact name, unlike Unity, which reads a name
        /// containing '/' as a path down the hierarchy.
        /// </summary>
        public Transform Find(string n) => children.FirstOrDefault(c => c.name == n);

        public void SetParent(Transform p, bool worldPositionStays = true)
        {
            Vector3 world = position;
            if (parentTransform != null) parentTransform.children.Remove(this);
            else Engine.roots.Remove(gameObject);
            parentTransform = p;
            if (p != null) p.children.Add(this);
            else Engine.roots.Add(gameObject);
            Engine.SetAsset(gameObject, p != null && p.gameObject.asset);
            if (worldPositionStays) position = world;
        }

        internal void SetParentRaw(Transform p)
        {
            parentTransform = p;
            p.children.Add(this);
        }

        public void SetSiblingIndex(int index)
        {
            List<Transform> list = parentTransform?.children;
            // A root object is left where it is in this stub, unlike Unity, which also reorders
            // root objects.
            if (list == null) return;
            list.Remove(this);
            list.Insert(Math.Clamp(index, 0, list.Count), this);
        }

        /// <summary>
        /// The step is added to the local position, ignoring rotation, unlike Unity, which by
        /// default moves along the object's own rotated axes.
        /// </summary>
        public void Translate(Vector3 translation) => localPosition += translation;

        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta = new Vector2(100, 100);

        /// <summary>
        /// This is just the x and y of localPosition here, unlike Unity, which measures from the
        /// anchor reference point.
        /// </summary>
        public Vector2 anchoredPosition
        {
            get => localPosition;
            set => localPosition = new Vector3(value.x, value.y, localPosition.z);
        }
    }
}
