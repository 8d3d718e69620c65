// Stand-in for UnityEngine.Object, GameObject, Component, Behaviour, MonoBehaviour, ScriptableObject.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        static int nextId;
        internal int id = ++nextId;
        internal bool destroyed;
        string m_name = "";

        public virtual string name { get => m_name; set => m_name = value; }
        public int GetInstanceID() => id;
        public override string ToString() => name + " (" + GetType().FullName + ")";
        public override int GetHashCode() => id;
        internal Object ShallowCopy() { var o = (Object)MemberwiseClone(); o.id = ++nextId; return o; }
        public override bool Equals(object o) => o is Object x ? this == x : o == null && destroyed;

        static bool Dead(Object o) => (object)o == null || o.destroyed;
        // a destroyed object compares equal to null, as in Unity
        public static bool operator ==(Object a, Object b) => Dead(a) || Dead(b) ? Dead(a) && Dead(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !Dead(o);

        public static void Destroy(Object o) => Destroy(o, 0f);
        public static void Destroy(Object o, float t) { if (!Dead(o)) EngineLoop.QueueDestroy(o, t); }
        public static void DestroyObject(Object o) => Destroy(o, 0f);
        public static void DestroyImmediate(Object o) { if (!Dead(o)) EngineLoop.DestroyNow(o); }
        /// <summary>
        /// allowDestroyingAssets is ignored in this stub, so assets are destroyed like anything
        /// else, unlike Unity, which refuses to destroy an asset unless it is true.
        /// </summary>
        public static void DestroyImmediate(Object o, bool allowDestroyingAssets) => DestroyImmediate(o);

        public static void DontDestroyOnLoad(Object o)
        {
            GameObject go = o as GameObject ?? (o as Component)?.gameObject;
            if (go != null) go.transform.root.gameObject.dontDestroy = true;
        }

        public static T Instantiate<T>(T original) where T : Object => (T)AssetStore.Clone(original, null);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)AssetStore.Clone(original, parent);

        public static Object FindObjectOfType(Type type) => FindObjectsOfType(type).FirstOrDefault();
        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
        public static Object[] FindObjectsOfType(Type type)
        {
            var found = new List<Object>();
            foreach (GameObject go in EngineLoop.objects.ToArray())
            {
                if (!go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) found.Add(go);
                foreach (Component c in go.components)
                    if (type.IsInstanceOfType(c) && (!(c is Behaviour b) || b.enabled)) found.Add(c);
            }
            return found.ToArray();
        }
        public static T[] FindObjectsOfType<T>() where T : Object => FindObjectsOfType(typeof(T)).Cast<T>().ToArray();
        // also the inactive objects and those held by loaded assets
        public static Object[] FindObjectsOfTypeIncludingAssets(Type type) =>
            EngineLoop.objects.ToArray().SelectMany(g => g.components.Prepend<Object>(g)).Where(type.IsInstanceOfType).ToArray();
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal Transform tr;
        internal bool activeSelfFlag = true;
        internal bool asset;        // held by a loaded asset, not in the scene: no lifecycle, not found
        internal bool placeholder;  // stands in for a prefab/asset that has no data here
        internal bool dontDestroy;

        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, false) { }
        public GameObject(string name, params Type[] components) : this(name, false)
        {
            foreach (Type t in components) AddComponent(t);
        }
        internal GameObject(string name, bool asset, bool rect = false)
        {
            this.name = name;
            this.asset = asset;
            tr = rect ? new RectTransform() : new Transform();
            tr.go = this;
            this.components.Add(tr);
            EngineLoop.objects.Add(this);
        }

        public Transform transform => tr;
        public GameObject gameObject => this;
        public bool activeSelf => activeSelfFlag;
        public bool activeInHierarchy => !destroyed && !asset && activeSelfFlag && (tr.parentT == null || tr.parentT.go.activeInHierarchy);
        public bool active { get => activeInHierarchy; set => SetActive(value); }
        public bool CompareTag(string t) => tag == t;

        public void SetActive(bool value)
        {
            if (activeSelfFlag == value) return;
            bool was = activeInHierarchy;
            activeSelfFlag = value;
            if (was != activeInHierarchy) EngineLoop.ActiveChanged(tr, !was);
        }

        // ---- components
        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public Component GetComponent(Type type)
        {
            foreach (Component c in components) if (type.IsInstanceOfType(c)) return c;
            // A placeholder answers any component request with a new blank component, which Unity
            // never does; a lookup that would give null in Unity gives an object here.
            return placeholder ? AddPlaceholderComponent(type) : null;
        }
        public bool TryGetComponent<T>(out T component) { component = GetComponent<T>(); return component != null; }
        public T[] GetComponents<T>()
        {
            T[] found = components.OfType<T>().ToArray();
            return found.Length == 0 && placeholder && AddPlaceholderComponent(typeof(T)) is T added ? new[] { added } : found;
        }

        public T GetComponentInChildren<T>() => GetComponentInChildren<T>(false);
        public T GetComponentInChildren<T>(bool includeInactive)
        {
            foreach (GameObject g in tr.SelfAndDescendants(includeInactive))
                foreach (Component c in g.components) if (c is T t) return t;
            return placeholder ? (T)(object)AddPlaceholderComponent(typeof(T)) : default;
        }
        public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var list = new List<T>();
            foreach (GameObject g in tr.SelfAndDescendants(includeInactive)) list.AddRange(g.components.OfType<T>());
            if (list.Count == 0 && placeholder && AddPlaceholderComponent(typeof(T)) is T added) list.Add(added);
            return list.ToArray();
        }
        public T GetComponentInParent<T>()
        {
            for (Transform t = tr; t != null; t = t.parentT)
                foreach (Component c in t.go.components) if (c is T found) return found;
            return placeholder ? (T)(object)AddPlaceholderComponent(typeof(T)) : default;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (Type req in new[] { rc.m_Type0, rc.m_Type1, rc.m_Type2 })
                    if (req != null && !components.Any(req.IsInstanceOfType)) AddComponent(req);
            return Attach((Component)Activator.CreateInstance(type, true), false);
        }

        internal Component Attach(Component c, bool fill)
        {
            if (c is RectTransform rt && !(tr is RectTransform)) { ReplaceTransform(rt); return rt; }
            if (c is Transform) return tr;
            c.go = this;
            components.Add(c);
            if (fill) AssetStore.FillFields(c);
            if (c is MonoBehaviour mb && !asset)
            {
                EngineLoop.behaviours.Add(mb);
                if (activeInHierarchy) EngineLoop.Activate(mb);
            }
            return c;
        }

        void ReplaceTransform(RectTransform rt)
        {
            Transform old = tr;
            rt.go = this;
            rt.CopyFrom(old);
            rt.parentT = old.parentT;
            if (old.parentT != null) old.parentT.children[old.parentT.children.IndexOf(old)] = rt;
            rt.children.AddRange(old.children);
            foreach (Transform ch in rt.children) ch.parentT = rt;
            components[0] = rt;
            tr = rt;
            old.destroyed = true;
        }

        // a component asked of a placeholder is added to it blank, as if the prefab held it
        internal Component AddPlaceholderComponent(Type type)
        {
            if (!typeof(Component).IsAssignableFrom(type) || type.IsAbstract || type.IsInterface || type.ContainsGenericParameters
                || type.GetConstructor(Type.EmptyTypes) == null) return null;
            return Attach((Component)Activator.CreateInstance(type, true), true);
        }

        // ---- lookup
        public static GameObject Find(string name)
        {
            foreach (GameObject go in EngineLoop.objects)
            {
                if (!go.activeInHierarchy) continue;
                if (name.Contains('/'))
                {
                    string path = name.TrimStart('/');
                    int i = path.IndexOf('/');
                    if (go.tr.parentT == null && go.name == path.Substring(0, i))
                    {
                        Transform t = go.tr.Find(path.Substring(i + 1));
                        if (t != null && t.go.activeInHierarchy) return t.go;
                    }
                }
                else if (go.name == name) return go;
            }
            return null;
        }
        /// <summary>
        /// A tag that is not defined gives null in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => EngineLoop.objects.FirstOrDefault(g => g.activeInHierarchy && g.tag == tag);
    }

    public class Component : Object
    {
        internal GameObject go;
        public GameObject gameObject => go;
        public Transform transform => go?.tr;
        public override string name { get => go != null ? go.name : base.name; set { if (go != null) go.name = value; else base.name = value; } }
        public string tag { get => go.tag; set => go.tag = value; }
        public bool CompareTag(string t) => go.tag == t;
        public T GetComponent<T>() => go.GetComponent<T>();
        public Component GetComponent(Type type) => go.GetComponent(type);
        public bool TryGetComponent<T>(out T component) => go.TryGetComponent(out component);
        public T[] GetComponents<T>() => go.GetComponents<T>();
        public T GetComponentInChildren<T>() => go.GetComponentInChildren<T>(false);
        public T GetComponentInChildren<T>(bool includeInactive) => go.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>() => go.GetComponentsInChildren<T>(false);
        public T[] GetComponentsInChildren<T>(bool includeInactive) => go.GetComponentsInChildren<T>(includeInactive);
        public T GetComponentInParent<T>() => go.GetComponentInParent<T>();
    }

    public class Behaviour : Component
    {
        bool m_enabled = true;
        public bool enabled
        {
            get => m_enabled;
            set
            {
                if (m_enabled == value) return;
                m_enabled = value;
                if (this is MonoBehaviour mb && go != null && go.activeInHierarchy && mb.awoken)
                {
                    if (value) EngineLoop.CallEnable(mb); else EngineLoop.CallDisable(mb);
                }
            }
        }
        public bool isActiveAndEnabled => m_enabled && go != null && go.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, enableCalled;
        internal readonly List<Coroutine> routines = new List<Coroutine>();

        public bool useGUILayout { get; set; } = true;

        public Coroutine StartCoroutine(IEnumerator routine) => EngineLoop.StartRoutine(this, routine, null);
        public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);
        public Coroutine StartCoroutine(string methodName, object value)
        {
            MethodInfo m = null;
            for (Type t = GetType(); m == null && t != null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == methodName && x.GetParameters().Length == (value == null ? 0 : 1)
                        && typeof(IEnumerator).IsAssignableFrom(x.ReturnType));
            if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
            var routine = (IEnumerator)m.Invoke(this, value == null ? null : new[] { value });
            return EngineLoop.StartRoutine(this, routine, methodName);
        }
        public void StopCoroutine(IEnumerator routine) { foreach (Coroutine c in routines.ToArray()) if (c.root == routine) EngineLoop.StopRoutine(c); }
        public void StopCoroutine(Coroutine routine) { if (routine != null) EngineLoop.StopRoutine(routine); }
        public void StopCoroutine(string methodName) { foreach (Coroutine c in routines.ToArray()) if (c.methodName == methodName) EngineLoop.StopRoutine(c); }
        public void StopAllCoroutines() { foreach (Coroutine c in routines.ToArray()) EngineLoop.StopRoutine(c); }
    }

    public class ScriptableObject : Object { }
}
