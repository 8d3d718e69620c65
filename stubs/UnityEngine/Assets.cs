// Stand-in for Unity's assets (Resources, AssetBundle, TextAsset, Sprite, Texture...) and Instantiate's cloning: text/bytes from the data folder, anything else a blank placeholder.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine.Events;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        readonly byte[] data;
        public TextAsset() : this(new byte[0]) { }
        public TextAsset(string text) : this(Encoding.UTF8.GetBytes(text)) { }
        internal TextAsset(byte[] data) { this.data = data; }
        public byte[] bytes => data;
        public string text
        {
            get
            {
                int skip = data.Length >= 3 && data[0] == 0xEF && data[1] == 0xBB && data[2] == 0xBF ? 3 : 0;
                return Encoding.UTF8.GetString(data, skip, data.Length - skip);
            }
        }
        public override string ToString() => text;
    }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }
    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }
    public class RenderTexture : Texture
    {
        public RenderTextureFormat format { get; }
        public int depth { get; }
        public RenderTexture(int width, int height, int depth, RenderTextureFormat format)
        {
            this.width = width; this.height = height; this.depth = depth; this.format = format;
        }
        /// <summary>
        /// Frees nothing here; Unity releases the texture's hardware resources.
        /// </summary>
        public void Release() { }
    }
    public enum RenderTextureFormat { ARGB32 }

    public class Sprite : Object
    {
        public Texture2D texture { get; set; }
        public Rect rect { get; set; }
    }
    public class AudioClip : Object { public float length { get; set; } }
    public class Mesh : Object { public Vector2[] uv { get; set; } = new Vector2[0]; }
    public class Motion : Object { }
    public class AnimationClip : Motion { public float length { get; set; } }
    public class Font : Object { }
    public class RuntimeAnimatorController : Object { public AnimationClip[] animationClips { get; set; } = new AnimationClip[0]; }

    public static class Resources
    {
        // Load("a/b") reads data/Resources/a/b.* ; text and bytes come back as TextAsset
        public static Object Load(string path) => Load(path, typeof(Object));
        public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));
        public static Object Load(string path, Type type) =>
            AssetStore.Load(Path.Combine(EngineLoop.DataPath, "Resources"), path, type, false);
        /// <summary>
        /// Frees nothing here; Unity unloads the asset from memory.
        /// </summary>
        public static void UnloadAsset(Object asset) { }
        /// <summary>
        /// Unloads nothing and is done at once; Unity unloads unused assets over later frames.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation { isDone = true, progress = 1f };
    }

    public class AssetBundle : Object
    {
        string folder;

        // a bundle is a folder under the data folder; null where there is none (as a missing bundle file)
        public static AssetBundle LoadFromFile(string path)
        {
            string folder = Path.IsPathRooted(path) ? path : Path.Combine(EngineLoop.DataPath, path);
            if (!Directory.Exists(folder)) { Debug.LogError("Unable to open archive file: " + path); return null; }
            return new AssetBundle { folder = folder, name = Path.GetFileName(folder.TrimEnd('/', '\\')) };
        }
        /// <summary>
        /// Done as soon as it returns; in Unity the request completes on a later frame.
        /// </summary>
        public static AssetBundleCreateRequest LoadFromFileAsync(string path) =>
            new AssetBundleCreateRequest { assetBundle = LoadFromFile(path), isDone = true, progress = 1f };

        public Object LoadAsset(string name) => LoadAsset(name, typeof(Object));
        public T LoadAsset<T>(string name) where T : Object => (T)LoadAsset(name, typeof(T));
        public Object LoadAsset(string name, Type type) => AssetStore.Load(folder, name, type, true);
        public AssetBundleRequest LoadAssetAsync(string name, Type type) =>
            new AssetBundleRequest { asset = LoadAsset(name, type), isDone = true, progress = 1f };
        public AssetBundleRequest LoadAssetAsync<T>(string name) where T : Object => LoadAssetAsync(name, typeof(T));
        /// <summary>
        /// The argument is ignored: Unity with true also destroys the objects loaded from the
        /// bundle, which stay alive here.
        /// </summary>
        public void Unload(bool unloadAllLoadedObjects) { destroyed = true; }
    }

    public class AssetBundleCreateRequest : AsyncOperation { public AssetBundle assetBundle { get; internal set; } }
    public class AssetBundleRequest : AsyncOperation { public Object asset { get; internal set; } }

    internal static class AssetStore
    {
        static string FindFile(string folder, string name, bool byBareName)
        {
            if (folder == null || !Directory.Exists(folder)) return null;
            string full = Path.Combine(folder, name);
            if (File.Exists(full)) return full;
            string dir = Path.GetDirectoryName(full), stem = Path.GetFileName(full);
            if (Directory.Exists(dir))
            {
                string hit = Directory.GetFiles(dir, stem + ".*").OrderBy(f => f).FirstOrDefault();
                if (hit != null) return hit;
            }
            if (!byBareName) return null;
            // a bundle asset may be asked by its bare name
            string bare = Path.GetFileNameWithoutExtension(name);
            return Directory.GetFiles(folder, "*", SearchOption.AllDirectories)
                .FirstOrDefault(f => string.Equals(Path.GetFileNameWithoutExtension(f), bare, StringComparison.OrdinalIgnoreCase));
        }

        // an asset loaded twice is the same object, as in Unity
        static readonly Dictionary<(string, string, Type), Object> loaded = new Dictionary<(string, string, Type), Object>();

        internal static Object Load(string folder, string path, Type type, bool byBareName)
        {
            if (loaded.TryGetValue((folder, path, type), out Object done) && done != null) return done;
            string file = FindFile(folder, path, byBareName);
            // Where no file matches, Unity gives null, but a blank placeholder comes back here, so
            // a null check by the caller finds an object.
            Object asset = file != null && file.EndsWith(Views.Extension) && type != typeof(TextAsset) ? ViewAsset(file, type)
                : type.IsAssignableFrom(typeof(TextAsset)) && file != null
                ? new TextAsset(File.ReadAllBytes(file)) { name = Path.GetFileNameWithoutExtension(file) }
                : Placeholder(path, type == typeof(Object) ? typeof(GameObject) : type);
            if (asset != null) loaded[(folder, path, type)] = asset;
            return asset;
        }

        static Object ViewAsset(string file, Type type)
        {
            GameObject go = Views.LoadPrefab(file);
            return type == typeof(GameObject) || type == typeof(Object) ? go : go.GetComponent(type);
        }

        // a blank object named after its path standing in for an asset that has no data here
        internal static Object Placeholder(string path, Type type)
        {
            string name = Path.GetFileNameWithoutExtension(path);
            if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
            {
                GameObject go = NewPlaceholder(name, true).go;
                return type == typeof(GameObject) ? go : go.GetComponent(type);
            }
            if (type.IsAbstract || type == typeof(TextAsset) || type.GetConstructor(Type.EmptyTypes) == null) return null;
            var o = (Object)Activator.CreateInstance(type);
            o.name = name;
            return o;
        }

        internal static Transform NewPlaceholder(string name, bool asset) =>
            new GameObject(name, asset, true) { placeholder = true }.transform;

        // ---- placeholder components: null serialized fields get blank placeholder children
        static readonly HashSet<Type> filling = new HashSet<Type>();

        /// <summary>
        /// Unity leaves an unassigned object reference field null; here it gets a blank object
        /// instead.
        /// </summary>
        internal static void FillFields(Component c, ICollection<string> unset = null)
        {
            if (!filling.Add(c.GetType())) return;
            try
            {
                foreach (FieldInfo f in SerializedFields(c.GetType()))
                {
                    if (f.GetValue(c) != null || (unset != null && unset.Contains(f.Name))) continue;
                    Type t = f.FieldType;
                    object value = null;
                    if (t == typeof(string)) value = "";
                    else if (t.IsArray) value = Array.CreateInstance(t.GetElementType(), 0);
                    else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) value = Activator.CreateInstance(t);
                    else if (t == typeof(GameObject)) value = Child(c, f.Name).go;
                    else if (typeof(Transform).IsAssignableFrom(t)) value = Child(c, f.Name);
                    else if (typeof(Component).IsAssignableFrom(t) && !filling.Contains(t) && !HeldAbove(c, t)) value = Child(c, f.Name).go.AddPlaceholderComponent(t);
                    else if (typeof(UnityEventBase).IsAssignableFrom(t) && !t.IsAbstract) value = Activator.CreateInstance(t);
                    else if (t.IsClass && !t.IsAbstract && t.IsSerializable && !typeof(Object).IsAssignableFrom(t) && t.GetConstructor(Type.EmptyTypes) != null)
                        value = Activator.CreateInstance(t);   // a [Serializable] plain class: Unity always gives it an instance
                    if (value != null) f.SetValue(c, value);
                }
            }
            finally { filling.Remove(c.GetType()); }
        }

        // a game script type that the component's object or one above it holds is its owner (a window...): Unity leaves
        // the unset reference null, and a blank copy would run as a second live one
        static bool HeldAbove(Component c, Type t)
        {
            if (!typeof(MonoBehaviour).IsAssignableFrom(t) || t.Assembly == typeof(Object).Assembly) return false;
            for (Transform p = c.transform; p != null; p = p.parentT)
                if (p.go.components.Any(t.IsInstanceOfType)) return true;
            return false;
        }

        // the object sits two blank levels below the component, as a widget sits inside its panels in a prefab,
        // so that code reaching for transform.parent or parent.parent stays inside the owner
        static Transform Child(Component c, string name)
        {
            Transform parent = c.transform;
            for (int depth = 0; depth < 3; ++depth)
            {
                Transform t = NewPlaceholder(name, c.go.asset);
                t.SetParent(parent, false);
                parent = t;
            }
            return parent;
        }

        static readonly Dictionary<Type, List<FieldInfo>> fieldCache = new Dictionary<Type, List<FieldInfo>>();

        // public or [SerializeField] instance fields, not [NonSerialized], of the type and its bases
        static List<FieldInfo> SerializedFields(Type type)
        {
            if (fieldCache.TryGetValue(type, out var list)) return list;
            list = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsDefined(typeof(NonSerializedAttribute), false) && !f.IsInitOnly
                        && !typeof(Delegate).IsAssignableFrom(f.FieldType))
                        list.Add(f);
            return fieldCache[type] = list;
        }

        // ---- Instantiate: clone the object tree with its components, references inside the tree remapped
        internal static Object Clone(Object original, Transform parent)
        {
            if (original is GameObject g) return CloneTree(g, parent);
            if (original is Component c)
            {
                GameObject root = CloneTree(c.go, parent);
                return root.components[c.go.components.IndexOf(c)];
            }
            Object copy = original.ShallowCopy();
            copy.name = original.name + "(Clone)";
            return copy;
        }

        static GameObject CloneTree(GameObject src, Transform parent)
        {
            var map = new Dictionary<Object, Object>();
            GameObject root = CopyObject(src, map);
            root.name = src.name + "(Clone)";
            foreach (var pair in map)
                if (pair.Key is Component from) CopyFields(from, (Component)pair.Value, map);
            root.tr.SetParent(parent, false);
            Realize(root);
            return root;
        }

        // a tree built as an asset comes into the scene: its behaviours wake as Unity wakes a loaded scene's
        internal static void Realize(GameObject root)
        {
            var made = root.tr.SelfAndDescendants().ToList();
            foreach (GameObject g in made) g.asset = false;
            foreach (GameObject g in made) EngineLoop.behaviours.AddRange(g.components.OfType<MonoBehaviour>());
            if (root.activeInHierarchy) EngineLoop.ActiveChanged(root.tr, true);
        }

        static GameObject CopyObject(GameObject src, Dictionary<Object, Object> map)
        {
            // built as an asset first, so no lifecycle runs until the whole tree is there
            var go = new GameObject(src.name, true, src.tr is RectTransform)
            {
                tag = src.tag, layer = src.layer, activeSelfFlag = src.activeSelfFlag, placeholder = src.placeholder
            };
            map[src] = go;
            map[src.tr] = go.tr;
            foreach (Component c in src.components)
            {
                if (c is Transform) continue;
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.go = go;
                go.components.Add(copy);
                map[c] = copy;
            }
            foreach (Transform child in src.tr.children)
            {
                GameObject cc = CopyObject(child.go, map);
                cc.tr.parentT = go.tr;
                go.tr.children.Add(cc.tr);
            }
            return go;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            bool engine = from.GetType().Assembly == typeof(Object).Assembly;
            foreach (FieldInfo f in engine ? AllFields(from.GetType()) : SerializedFields(from.GetType()).Concat(EngineFields(from.GetType())))
                f.SetValue(to, Remap(f.GetValue(from), map));
        }

        // a serialized value of the copy: references into the tree go to the copy's objects, also inside the
        // [Serializable] structs and plain classes it holds, as Unity copies them
        static object Remap(object v, Dictionary<Object, Object> map)
        {
            if (v is Object o) return map.TryGetValue(o, out Object m) ? m : o;
            if (v is UnityEventBase ev) return ev.CloneFor(x => x != null && map.TryGetValue(x, out Object mx) ? mx : x);
            if (v is Array a)
            {
                Array copy = (Array)a.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
                return copy;
            }
            if (v is IList list && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
            {
                var copy = (IList)Activator.CreateInstance(v.GetType());
                foreach (object e in list) copy.Add(Remap(e, map));
                return copy;
            }
            Type t = v?.GetType();
            if (t == null || t.IsPrimitive || t.IsEnum || t == typeof(string) || t.Namespace == "System" || !t.IsDefined(typeof(SerializableAttribute), false)) return v;
            object plain = MemberwiseCopy.Invoke(v, null);
            foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                f.SetValue(plain, Remap(f.GetValue(plain), map));
            return plain;
        }
        static readonly MethodInfo MemberwiseCopy = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

        // fields of the stand-in's own classes (Behaviour.enabled ...), without the engine's bookkeeping
        static readonly Type[] bookkeeping = { typeof(Object), typeof(Component), typeof(MonoBehaviour) };
        static IEnumerable<FieldInfo> AllFields(Type type)
        {
            for (Type t = type; t != null; t = t.BaseType)
                if (!bookkeeping.Contains(t))
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (!f.IsInitOnly && !(t == typeof(Transform) && f.Name == "parentT"))
                            yield return f;
        }
        static IEnumerable<FieldInfo> EngineFields(Type type)
        {
            for (Type t = type; t != null && t != typeof(Component); t = t.BaseType)
                if (t.Assembly == typeof(Object).Assembly) return AllFields(t);
            return Enumerable.Empty<FieldInfo>();
        }
    }
}
