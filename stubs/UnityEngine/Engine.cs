// A plain stand-in for the Unity engine, which is not available here: the frame loop and the host's interface.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal float resumeAt = -1;
        internal int waitFrame;
        internal bool endOfFrame;
        internal bool done;
    }

    /// <summary>What the host calls: frames, input, the data folder, prefabs, and a clear slate between runs.</summary>
    public static class Engine
    {
        public const float FrameTime = 1f / 60f;
        const float Epsilon = 1e-4f;

        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly List<Object> doomed = new List<Object>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        internal static bool building;
        static bool inEndOfFrame;
        static string pendingScene;
        static bool pendingQuit;
        internal static int frame;

        static readonly GameObject[] pressedUI = new GameObject[3];
        static readonly bool[] dragged = new bool[3];
        static Collider2D mouseDownCollider;
        static Vector3 lastMouse;

        internal sealed class Invocation
        {
            public MonoBehaviour owner;
            public string method;
            public float due;
            public float rate;
            public bool repeat;
        }

        public static bool HasQuit { get; private set; }

        public static string DataPath
        {
            get => Application.dataFolder;
            set { Application.dataFolder = value; PlayerPrefs.Reload(); }
        }

        /// <summary>Every live object, depth first in hierarchy order.</summary>
        public static List<GameObject> Hierarchy(bool includeInactive)
        {
            var list = new List<GameObject>();
            void Walk(GameObject g)
            {
                if (g.destroyed || (!includeInactive && !g.activeInHierarchy)) return;
                list.Add(g);
                foreach (Transform c in g.transform.children.ToList()) Walk(c.gameObject);
            }
            foreach (GameObject r in roots.ToList()) Walk(r);
            return list;
        }

        /// <summary>An object outside any scene, as a prefab asset is: it gets no messages.</summary>
        public static GameObject NewPrefab(string name)
        {
            var go = new GameObject(name, false) { asset = true };
            return go;
        }

        public static void MoveMouse(float x, float y) => Input.mousePosition = new Vector3(x, y, 0);
        public static void Press(int button) { Input.held[button] = true; Input.down[button] = true; }
        public static void Release(int button) { Input.held[button] = false; Input.up[button] = true; }
        public static void ReleaseButton(string buttonName) => Input.buttonsUp.Add(buttonName);

        public static void Step(int frames = 1)
        {
            for (int i = 0; i < frames && !HasQuit; i++) Frame();
        }

        public static void Wait(float seconds) => Step(Math.Max(1, (int)Math.Round(seconds / FrameTime)));

        /// <summary>Forgets every object, timer, input and handler, so that the next run starts from nothing.</summary>
        public static void Reset()
        {
            foreach (GameObject g in roots.ToList()) Forget(g);
            roots.Clear();
            coroutines.Clear();
            invokes.Clear();
            doomed.Clear();
            building = inEndOfFrame = pendingQuit = HasQuit = false;
            pendingScene = null;
            frame = 0;
            Time.Reset();
            Input.Reset();
            Array.Clear(pressedUI);
            mouseDownCollider = null;
            lastMouse = Vector3.zero;
            Cursor.current = null;
            SceneManager.Reset();
            PlayerPrefs.Reload();
        }

        static void Forget(GameObject g)
        {
            g.destroyed = true;
            foreach (Component c in g.components) c.destroyed = true;
            foreach (Transform t in g.transform.children) Forget(t.gameObject);
        }

        static void Frame()
        {
            frame++;
            Time.Advance();
            List<MonoBehaviour> all = Behaviours();
            foreach (MonoBehaviour mb in all)
            {
                if (mb && mb.isActiveAndEnabled && !mb.started) { mb.started = true; Call(mb, "Start", null); }
            }
            Mouse();
            // Here FixedUpdate runs exactly once per frame, unlike Unity, which calls it zero or
            // more times per frame, once per fixed timestep.
            foreach (MonoBehaviour mb in all) if (mb && mb.started && mb.isActiveAndEnabled) Call(mb, "FixedUpdate", null);
            foreach (MonoBehaviour mb in all) if (mb && mb.started && mb.isActiveAndEnabled) Call(mb, "Update", null);
            RunInvokes();
            RunCoroutines(false);
            inEndOfFrame = true;
            RunCoroutines(true);
            inEndOfFrame = false;
            DestroyPending();
            if (pendingQuit) QuitNow();
            else if (pendingScene != null) LoadSceneNow();
            Input.EndFrame();
        }

        static List<MonoBehaviour> Behaviours() =>
            Hierarchy(false).SelectMany(g => g.components.OfType<MonoBehaviour>().ToList()).ToList();

        // ---- messages -------------------------------------------------------------------------

        static MethodInfo Find(Type type, string name, int args)
        {
            if (methods.TryGetValue((type, name, args), out MethodInfo found)) return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args);
                if (found != null) break;
            }
            return methods[(type, name, args)] = found;
        }

        /// <summary>Calls a message by name, as Unity does; returns whether the behaviour had it.</summary>
        internal static bool Call(MonoBehaviour mb, string name, object arg)
        {
            MethodInfo m = arg != null ? Find(mb.GetType(), name, 1) ?? Find(mb.GetType(), name, 0) : Find(mb.GetType(), name, 0);
            if (m == null) return false;
            object[] args = null;
            if (m.GetParameters().Length == 1)
            {
                Type p = m.GetParameters()[0].ParameterType;
                args = new[] { p.IsInstanceOfType(arg) ? arg : Convert.ChangeType(arg, p, System.Globalization.CultureInfo.InvariantCulture) };
            }
            Guard(() => m.Invoke(mb, args));
            return true;
        }

        /// <summary>As in Unity, a script's exception is logged and the frame goes on.</summary>
        internal static void Guard(Action action)
        {
            try { action(); }
            catch (Exception e)
            {
                if (e is TargetInvocationException t && t.InnerException != null) e = t.InnerException;
                Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
            }
        }

        internal static void Wake(MonoBehaviour mb, bool enable)
        {
            if (!mb.awoken)
            {
                mb.awoken = true;
                Call(mb, "Awake", null);
                if (mb && mb.enabled) Call(mb, "OnEnable", null);
            }
            else if (enable && mb.enabled) Call(mb, "OnEnable", null);
        }

        /// <summary>Awake (and OnEnable) for an object that became active; with enableAgain, OnEnable for those already awake.</summary>
        internal static void Activate(GameObject go, bool enableAgain)
        {
            if (building || go.asset || !go.activeInHierarchy) return;
            foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList()) if (mb) Wake(mb, enableAgain);
            foreach (Transform c in go.transform.children.ToList()) if (c.gameObject.active) Activate(c.gameObject, enableAgain);
        }

        internal static void Deactivate(GameObject go)
        {
            foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList())
                if (mb.awoken && mb.enabled) Call(mb, "OnDisable", null);
            foreach (Transform c in go.transform.children.ToList()) if (c.gameObject.active) Deactivate(c.gameObject);
        }

        internal static void SetAsset(GameObject go, bool asset)
        {
            go.asset = asset;
            foreach (Transform c in go.transform.children) SetAsset(c.gameObject, asset);
        }

        // ---- coroutines and Invoke -------------------------------------------------------------

        internal static void Advance(Coroutine co)
        {
            co.resumeAt = -1;
            co.endOfFrame = false;
            bool more = false;
            Guard(() => more = co.routine.MoveNext());
            if (!more) { co.done = true; return; }
            switch (co.routine.Current)
            {
                case WaitForSeconds w: co.resumeAt = Time.time + w.seconds; break;
                case WaitForEndOfFrame _: co.endOfFrame = true; co.waitFrame = inEndOfFrame ? frame : frame - 1; break;
                default: co.waitFrame = frame; break;
            }
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine co in coroutines.ToList())
            {
                if (co.done) continue;
                if (!co.owner || !co.owner.gameObject.activeInHierarchy) { co.done = true; continue; }
                if (co.endOfFrame != endOfFrame) continue;
                bool due = co.resumeAt >= 0 ? Time.time + Epsilon >= co.resumeAt : frame > co.waitFrame;
                if (due) Advance(co);
            }
            coroutines.RemoveAll(c => c.done);
        }

        static void RunInvokes()
        {
            foreach (Invocation inv in invokes.ToList())
            {
                if (!inv.owner) { invokes.Remove(inv); continue; }
                if (Time.time + Epsilon < inv.due) continue;
                if (inv.repeat) inv.due += inv.rate > 0 ? inv.rate : FrameTime;
                else invokes.Remove(inv);
                Call(inv.owner, inv.method, null);
            }
        }

        // ---- destroy, scenes, quit -------------------------------------------------------------

        internal static void Destroy(Object obj)
        {
            if (obj && !doomed.Contains(obj)) doomed.Add(obj);
        }

        static void DestroyPending()
        {
            while (doomed.Count > 0)
            {
                Object o = doomed[0];
                doomed.RemoveAt(0);
                if (o is GameObject g) DestroyNow(g);
                else if (o is Component c && c) DestroyComponent(c);
            }
        }

        static void DestroyComponent(Component c)
        {
            c.gameObject.components.Remove(c);
            c.destroyed = true;
            // Only OnDestroy is sent here, unlike Unity, which first sends OnDisable to an enabled
            // behaviour on an active object before it is destroyed.
            if (c is MonoBehaviour mb && mb.awoken) Call(mb, "OnDestroy", null);
        }

        static void DestroyNow(GameObject g)
        {
            if (g.destroyed) return;
            g.destroyed = true;
            // Only OnDestroy is sent, unlike Unity, which first sends OnDisable to the enabled
            // behaviours of an active object it destroys.
            foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>().ToList()) if (mb.awoken) Call(mb, "OnDestroy", null);
            foreach (Component c in g.components) c.destroyed = true;
            foreach (Transform t in g.transform.children.ToList()) DestroyNow(t.gameObject);
            if (g.transform.parent != null) g.transform.parent.children.Remove(g.transform);
            else roots.Remove(g);
        }

        internal static void RequestScene(string name) => pendingScene = name;
        internal static void RequestQuit() => pendingQuit = true;

        static void LoadSceneNow()
        {
            string name = pendingScene;
            pendingScene = null;
            foreach (GameObject g in roots.Where(r => !r.persistent).ToList()) DestroyNow(g);
            DestroyPending();
            SceneManager.active = name;
            Array.Clear(pressedUI);
            mouseDownCollider = null;
            building = true;
            try { SceneManager.OnLoaded(name); }
            finally { building = false; }
            foreach (GameObject g in roots.ToList()) Activate(g, false);
        }

        static void QuitNow()
        {
            foreach (MonoBehaviour mb in Behaviours()) Call(mb, "OnApplicationQuit", null);
            foreach (GameObject g in roots.Where(r => !r.persistent).ToList()) DestroyNow(g);
            foreach (GameObject g in roots.ToList()) DestroyNow(g);
            HasQuit = true;
        }

        // ---- Instantiate -----------------------------------------------------------------------

        internal static T Clone<T>(T original) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy = CloneTree(source, map, true);
            foreach (Component c in map.Values.OfType<Component>()) Remap(c, map);
            return (T)map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map, bool root)
        {
            var go = new GameObject(root ? src.name + "(Clone)" : src.name, false) { tag = src.tag, layer = src.layer, active = src.active };
            map[src] = go;
            var st = (RectTransform)src.transform;
            var t = (RectTransform)go.transform;
            t.localPosition = st.localPosition; t.localRotation = st.localRotation; t.localScale = st.localScale; t.sizeDelta = st.sizeDelta;
            map[st] = t;
            foreach (Component c in src.components)
            {
                if (c is Transform) continue;
                var cc = (Component)c.ShallowCopy();
                cc.gameObject = go;
                if (cc is MonoBehaviour mb) { mb.awoken = false; mb.started = false; }
                go.components.Add(cc);
                map[c] = cc;
            }
            foreach (Transform child in src.transform.children)
            {
                GameObject cg = CloneTree(child.gameObject, map, false);
                cg.transform.SetParentRaw(t);
            }
            return go;
        }

        static void Remap(Component c, Dictionary<Object, Object> map)
        {
            for (Type type = c.GetType(); type != null && type != typeof(Component); type = type.BaseType)
            {
                if (type.Assembly == typeof(Engine).Assembly && type != c.GetType()) break;
                foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object v = f.GetValue(c);
                    object mapped = Copy(v, map);
                    if (!ReferenceEquals(mapped, v)) f.SetValue(c, mapped);
                }
            }
        }

        static object Copy(object v, Dictionary<Object, Object> map)
        {
            switch (v)
            {
                case Object o: return map.TryGetValue(o, out Object m) ? m : o;
                case Array a:
                    var arr = (Array)a.Clone();
                    for (int i = 0; i < arr.Length; i++) arr.SetValue(Copy(arr.GetValue(i), map), i);
                    return arr;
                case IList l when v.GetType().IsGenericType:
                    var list = (IList)Activator.CreateInstance(v.GetType());
                    foreach (object e in l) list.Add(Copy(e, map));
                    return list;
                case UnityEvent e: return e.Copy();
                default: return v;
            }
        }

        // ---- mouse and UI events ---------------------------------------------------------------

        static void Mouse()
        {
            Vector3 mouse = Input.mousePosition;
            for (int b = 0; b < 3; b++)
            {
                if (Input.down[b])
                {
                    if (b == 0)
                    {
                        mouseDownCollider = Physics2D.Raycast(mouse, Vector2.zero).collider;
                        if (mouseDownCollider) Send(mouseDownCollider.gameObject, "OnMouseDown");
                    }
                    pressedUI[b] = UIHit(mouse);
                    dragged[b] = false;
                }
                else if (Input.held[b] && pressedUI[b] && mouse != lastMouse)
                {
                    var drag = Up<IDragHandler>(pressedUI[b]);
                    if (drag.Count > 0)
                    {
                        dragged[b] = true;
                        foreach (IDragHandler h in drag) Guard(() => h.OnDrag(new PointerEventData { button = (PointerEventData.InputButton)b }));
                    }
                }
                if (Input.up[b])
                {
                    if (b == 0)
                    {
                        Collider2D c = Physics2D.Raycast(mouse, Vector2.zero).collider;
                        if (c && c == mouseDownCollider) Send(c.gameObject, "OnMouseUpAsButton");
                        mouseDownCollider = null;
                    }
                    GameObject hit = UIHit(mouse);
                    if (hit && hit == pressedUI[b] && !dragged[b])
                        foreach (IPointerClickHandler h in Up<IPointerClickHandler>(hit))
                            Guard(() => h.OnPointerClick(new PointerEventData { button = (PointerEventData.InputButton)b }));
                    pressedUI[b] = null;
                }
            }
            lastMouse = mouse;
        }

        static void Send(GameObject go, string message)
        {
            foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList())
                if (mb && mb.isActiveAndEnabled) Call(mb, message, null);
        }

        /// <summary>The handlers on the element, or else on its nearest parent that has some.</summary>
        static List<T> Up<T>(GameObject go)
        {
            for (Transform t = go.transform; t != null; t = t.parent)
            {
                var found = t.gameObject.components.OfType<T>().Where(h => !(h is Behaviour b) || b.isActiveAndEnabled).ToList();
                if (found.Count > 0) return found;
            }
            return new List<T>();
        }

        /// <summary>The topmost image under the point, or else the topmost collider.</summary>
        static GameObject UIHit(Vector3 p)
        {
            GameObject image = null;
            foreach (GameObject g in Hierarchy(false))
            {
                var img = g.GetComponent<UI.Image>();
                if (img != null && img.enabled && img.raycastTarget && BoxCollider2D.Holds(g.transform, ((RectTransform)g.transform).sizeDelta, p)) image = g;
            }
            return image ?? Physics2D.Raycast(p, Vector2.zero).collider?.gameObject;
        }
    }
}
