// Stand-in for Unity's scene components (Camera, Canvas, renderers, Graphics, Material, Shader, colliders, Physics, Animator, Animation, ParticleSystem, AudioSource): they keep the values set on them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4, DepthOnly = 3 }

    public class Camera : Behaviour
    {
        public static Camera main => Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.CompareTag("MainCamera"));

        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5f;
        public float fieldOfView { get; set; } = 60f;
        public RenderTexture targetTexture { get; set; }
        public Rect rect { get; set; } = new Rect(0, 0, 1, 1);
        public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
        public Color backgroundColor { get; set; } = new Color(0.19f, 0.3f, 0.47f, 0f);

        float PixelHeight => (targetTexture != null ? targetTexture.height : Screen.height) * rect.height;
        float PixelWidth => (targetTexture != null ? targetTexture.width : Screen.width) * rect.width;
        // world units per pixel at the given distance in front of the camera
        float UnitsPerPixel(float depth) =>
            (orthographic ? 2f * orthographicSize : 2f * depth * Mathf.Sin(fieldOfView * 0.5f * Mathf.Deg2Rad) / Mathf.Cos(fieldOfView * 0.5f * Mathf.Deg2Rad)) / PixelHeight;

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float upp = UnitsPerPixel(local.z);
            return new Vector3(PixelWidth / 2 + local.x / upp, PixelHeight / 2 + local.y / upp, local.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float upp = UnitsPerPixel(position.z);
            Vector3 local = new Vector3((position.x - PixelWidth / 2) * upp, (position.y - PixelHeight / 2) * upp, position.z);
            return transform.position + transform.rotation * local;
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            if (orthographic) return new Ray(ScreenToWorldPoint(new Vector3(position.x, position.y, 0)), transform.forward);
            return new Ray(transform.position, ScreenToWorldPoint(new Vector3(position.x, position.y, 1)) - transform.position);
        }
    }

    public class Canvas : Behaviour
    {
        public int sortingOrder { get; set; }
        public float planeDistance { get; set; } = 100f;
    }

    public sealed class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1f;
        public bool interactable { get; set; } = true;
        public bool blocksRaycasts { get; set; } = true;
        public bool ignoreParentGroups { get; set; }
    }

    // ---- rendering
    public class Shader : Object
    {
        static readonly HashSet<string> globalKeywords = new HashSet<string>();
        static readonly Dictionary<string, int> ids = new Dictionary<string, int>();
        /// <summary>
        /// Any name gives a new shader here, unlike Unity, where Shader.Find returns null for a
        /// shader it cannot find.
        /// </summary>
        public static Shader Find(string name) => new Shader { name = name };
        public static int PropertyToID(string name) { if (!ids.TryGetValue(name, out int id)) ids[name] = id = ids.Count + 1; return id; }
        public static void EnableKeyword(string keyword) => globalKeywords.Add(keyword);
        public static void DisableKeyword(string keyword) => globalKeywords.Remove(keyword);
        /// <summary>
        /// This is always true here; Unity reports whether the shader can run on the current
        /// graphics device.
        /// </summary>
        public bool isSupported => true;
    }

    public class Material : Object
    {
        readonly Dictionary<int, object> values = new Dictionary<int, object>();
        readonly HashSet<string> keywords = new HashSet<string>();
        public Material(Shader shader) { this.shader = shader; name = shader?.name ?? ""; }
        public Material(Material source) { shader = source.shader; name = source.name; values = new Dictionary<int, object>(source.values); keywords = new HashSet<string>(source.keywords); }
        public Shader shader { get; set; }
        public Texture mainTexture { get => GetTexture("_MainTex"); set => SetTexture("_MainTex", value); }
        public Vector2 mainTextureOffset { get => GetTextureOffset("_MainTex"); set => SetTextureOffset("_MainTex", value); }

        T Get<T>(int id, T fallback) => values.TryGetValue(id, out object v) && v is T t ? t : fallback;
        public void SetColor(string name, Color value) => SetColor(Shader.PropertyToID(name), value);
        public void SetColor(int id, Color value) => values[id] = value;
        public Color GetColor(string name) => GetColor(Shader.PropertyToID(name));
        public Color GetColor(int id) => Get(id, Color.white);
        public void SetFloat(string name, float value) => SetFloat(Shader.PropertyToID(name), value);
        public void SetFloat(int id, float value) => values[id] = value;
        public void SetTexture(string name, Texture value) => values[Shader.PropertyToID(name)] = value;
        public Texture GetTexture(string name) => Get<Texture>(Shader.PropertyToID(name), null);
        public void SetTextureOffset(string name, Vector2 value) => values[Shader.PropertyToID(name + "_ST.offset")] = value;
        public Vector2 GetTextureOffset(string name) => Get(Shader.PropertyToID(name + "_ST.offset"), Vector2.zero);
        public void SetTextureScale(string name, Vector2 value) => values[Shader.PropertyToID(name + "_ST.scale")] = value;
        public void EnableKeyword(string keyword) => keywords.Add(keyword);
        public void DisableKeyword(string keyword) => keywords.Remove(keyword);
    }

    public static class Graphics
    {
        // no pixels here: nothing is drawn
        public static void Blit(Texture source, RenderTexture dest) { }
        public static void Blit(Texture source, RenderTexture dest, Material mat) { }
    }

    public class Renderer : Component
    {
        Material[] shared = new Material[0];
        bool instanced;
        public bool enabled { get; set; } = true;
        public Material sharedMaterial { get => shared.FirstOrDefault(); set => sharedMaterials = new[] { value }; }
        public Material[] sharedMaterials { get => shared; set { shared = value; instanced = false; } }
        // reading material(s) gives this renderer its own copies, as in Unity
        public Material[] materials
        {
            get
            {
                if (!instanced) { shared = shared.Select(m => m == null ? null : new Material(m) { name = m.name + " (Instance)" }).ToArray(); instanced = true; }
                return (Material[])shared.Clone();
            }
            set { shared = value; instanced = true; }
        }
        public Material material { get => materials.FirstOrDefault(); set => materials = new[] { value }; }
    }
    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }
    public class TrailRenderer : Renderer
    {
        public float startWidth { get; set; } = 1f;
        public float endWidth { get; set; } = 1f;
        public float time { get; set; } = 5f;
    }
    public class ParticleSystemRenderer : Renderer { public float maxParticleSize { get; set; } = 0.5f; }
    public class MeshFilter : Component
    {
        Mesh m_mesh;
        // reading mesh gives a new one where none is assigned, as in Unity
        public Mesh mesh { get => m_mesh ?? (m_mesh = new Mesh()); set => m_mesh = value; }
    }

    // ---- physics: rays against box colliders (axis-aligned, translation only)
    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Vector3 point { get; internal set; }
        public float distance { get; internal set; }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
        public virtual bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) { hitInfo = default; return false; }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;

        public override bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            Vector3 c = transform.position + center, h = size * 0.5f;
            // near starts at 0, so a ray that starts inside the box hits it at distance 0 here.
            // Unity's Physics.Raycast does not detect colliders the ray starts inside.
            float near = 0f, far = maxDistance;
            float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
            float[] lo = { c.x - h.x, c.y - h.y, c.z - h.z }, hi = { c.x + h.x, c.y + h.y, c.z + h.z };
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1e-8f) { if (o[i] < lo[i] || o[i] > hi[i]) return false; continue; }
                float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
                if (near > far) return false;
            }
            hitInfo = new RaycastHit { collider = this, point = ray.GetPoint(near), distance = near };
            return true;
        }
    }

    public class Rigidbody : Component { }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo) => Raycast(ray, out hitInfo, float.PositiveInfinity);
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            bool any = false;
            foreach (Collider c in Object.FindObjectsOfType<Collider>())
                if (c.enabled && c.Raycast(ray, out RaycastHit h, maxDistance) && (!any || h.distance < hitInfo.distance)) { hitInfo = h; any = true; }
            return any;
        }
    }

    // ---- animation
    public struct AnimatorStateInfo
    {
        public float normalizedTime { get; internal set; }
    }

    public struct AnimatorClipInfo
    {
        public AnimationClip clip { get; internal set; }
        public float weight { get; internal set; }
    }

    public class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateMove(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    // keeps parameters and the state last played; a state lasts as long as the controller's first clip.
    // A trigger or Play enters it: its behaviours (the controller's, named by type in a view) get OnStateEnter
    // at the animator's next update, OnStateUpdate each frame after, and OnStateExit once its length has passed.
    public class Animator : Behaviour
    {
        internal static readonly List<Animator> playing = new List<Animator>();
        readonly Dictionary<int, object> parameters = new Dictionary<int, object>();
        int state;
        float stateStart;
        StateMachineBehaviour[] behaviours = new StateMachineBehaviour[0];
        bool entering, inState;

        public RuntimeAnimatorController runtimeAnimatorController { get; set; }
        public float speed { get; set; } = 1f;

        public static int StringToHash(string name)
        {
            unchecked
            {
                int h = (int)2166136261;
                foreach (char c in name) h = (h ^ c) * 16777619;
                return h;
            }
        }

        public void SetTrigger(string name) => SetTrigger(StringToHash(name));
        public void SetTrigger(int id) { parameters[id] = true; Enter(); }
        public void ResetTrigger(string name) => ResetTrigger(StringToHash(name));
        public void ResetTrigger(int id) => parameters[id] = false;
        public void SetBool(string name, bool value) => SetBool(StringToHash(name), value);
        public void SetBool(int id, bool value) => parameters[id] = value;
        public bool GetBool(string name) => GetBool(StringToHash(name));
        public bool GetBool(int id) => parameters.TryGetValue(id, out object v) && v is bool b && b;
        public void SetInteger(string name, int value) => SetInteger(StringToHash(name), value);
        public void SetInteger(int id, int value) => parameters[id] = value;
        public int GetInteger(string name) => GetInteger(StringToHash(name));
        public int GetInteger(int id) => parameters.TryGetValue(id, out object v) && v is int i ? i : 0;
        public void SetFloat(string name, float value) => SetFloat(StringToHash(name), value);
        public void SetFloat(int id, float value) => parameters[id] = value;
        public float GetFloat(string name) => GetFloat(StringToHash(name));
        public float GetFloat(int id) => parameters.TryGetValue(id, out object v) && v is float f ? f : 0f;

        public void Play(string stateName) => Play(StringToHash(stateName));
        public void Play(int stateNameHash, int layer = -1, float normalizedTime = 0f) { state = stateNameHash; Enter(); stateStart -= normalizedTime * Length; }
        public void PlayInFixedTime(int stateNameHash, int layer = -1, float fixedTime = 0f) { state = stateNameHash; Enter(); stateStart -= fixedTime; }
        /// <summary>
        /// transitionDuration is ignored and the state is entered at once, where Unity blends into
        /// it over that time.
        /// </summary>
        public void CrossFade(string stateName, float transitionDuration) => Play(StringToHash(stateName));
        public void CrossFade(int stateNameHash, float transitionDuration) => Play(stateNameHash);
        public void StopPlayback() { }

        void Enter()
        {
            stateStart = Time.time;
            entering = true;
            if (!playing.Contains(this)) playing.Add(this);
        }

        // the animator's update, after the behaviours' Update
        internal void Tick()
        {
            if (destroyed) { playing.Remove(this); return; }
            if (!isActiveAndEnabled) return;
            AnimatorStateInfo info = GetCurrentAnimatorStateInfo(0);
            if (entering)
            {
                // a trigger in the state leaves it and enters it again
                if (inState) foreach (StateMachineBehaviour b in behaviours) b.OnStateExit(this, info, 0);
                entering = false;
                inState = true;
                foreach (StateMachineBehaviour b in behaviours) b.OnStateEnter(this, info, 0);
            }
            else if (info.normalizedTime < 1f) foreach (StateMachineBehaviour b in behaviours) b.OnStateUpdate(this, info, 0);
            if (info.normalizedTime < 1f) return;
            playing.Remove(this);
            inState = false;
            foreach (StateMachineBehaviour b in behaviours) b.OnStateExit(this, info, 0);
        }

        AnimationClip Clip => runtimeAnimatorController?.animationClips.FirstOrDefault();
        float Length => Clip?.length ?? 0f;

        /// <summary>
        /// speed scales the whole time since the state began, so changing it mid-state moves
        /// normalizedTime at once. Unity applies speed only to the time that passes after the
        /// change.
        /// </summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo
        {
            // a state without length is at its end
            normalizedTime = Length > 0 ? (Time.time - stateStart) * speed / Length : 1f,
        };

        public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layerIndex) =>
            Clip == null ? new AnimatorClipInfo[0] : new[] { new AnimatorClipInfo { clip = Clip, weight = 1f } };
    }

    public enum AnimationBlendMode { Blend, Additive }
    public enum WrapMode { Once = 1, Loop = 2, PingPong = 4, Default = 0, ClampForever = 8 }

    public sealed class AnimationState
    {
        internal float start;
        internal float pausedAt = -1f;
        public AnimationClip clip { get; internal set; }
        public string name { get; internal set; }
        public bool enabled { get; set; }
        public float weight { get; set; }
        public float speed { get; set; } = 1f;
        public AnimationBlendMode blendMode { get; set; }
        public WrapMode wrapMode { get; set; }
        public float length => clip?.length ?? 0f;
        /// <summary>
        /// At speed 0 the getter always gives 0, so a time set then reads back as 0; Unity keeps
        /// the time that was set.
        /// </summary>
        public float time { get => (Time.time - start) * speed; set => start = Time.time - value / (speed == 0 ? 1 : speed); }
        public float normalizedTime { get => length > 0 ? time / length : 0f; set => time = value * length; }
    }

    // legacy animation: a state per clip; a state plays until its clip's length has passed
    public class Animation : Behaviour, IEnumerable
    {
        readonly List<AnimationState> states = new List<AnimationState>();
        AnimationClip defaultClip;

        public AnimationClip clip { get => defaultClip; set { defaultClip = value; if (value != null) AddClip(value, value.name); } }
        public AnimationState this[string name] => states.Find(s => s.name == name);
        public void AddClip(AnimationClip clip, string newName)
        {
            if (this[newName] == null) states.Add(new AnimationState { clip = clip, name = newName });
        }

        bool Running(AnimationState s) => s.enabled && (s.wrapMode == WrapMode.Loop || s.wrapMode == WrapMode.PingPong || s.time < s.length);
        public bool isPlaying => states.Any(Running);
        public bool IsPlaying(string name) => this[name] is AnimationState s && Running(s);

        public bool Play() => defaultClip != null && Play(defaultClip.name);
        public bool Play(string name)
        {
            AnimationState s = this[name];
            if (s == null) return false;
            foreach (AnimationState o in states) o.enabled = false;
            s.enabled = true;
            s.weight = 1f;
            s.time = 0f;
            return true;
        }
        public void CrossFade(string name) => Play(name);
        /// <summary>
        /// fadeLength is ignored and the clip is at full weight at once, where Unity fades it in
        /// over that time.
        /// </summary>
        public void CrossFade(string name, float fadeLength) => Play(name);
        public void Stop() { foreach (AnimationState s in states) { s.enabled = false; s.time = 0f; } }
        public IEnumerator GetEnumerator() => states.ToList().GetEnumerator();
    }

    public class AnimationCurve
    {
        public Keyframe[] keys { get; set; }
        public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }
        /// <summary>
        /// Keys are joined by straight lines and no tangents are kept, unlike Unity, which
        /// evaluates the curve from each key's tangents.
        /// </summary>
        public float Evaluate(float time)
        {
            if (keys == null || keys.Length == 0) return 0f;
            if (time <= keys[0].time) return keys[0].value;
            for (int i = 1; i < keys.Length; i++)
                if (time <= keys[i].time)
                    return Mathf.Lerp(keys[i - 1].value, keys[i].value, (time - keys[i - 1].time) / (keys[i].time - keys[i - 1].time));
            return keys[keys.Length - 1].value;
        }
    }

    public struct Keyframe
    {
        public float time, value;
        public Keyframe(float time, float value) { this.time = time; this.value = value; }
    }

    // ---- particles and sound: they keep the values set on them
    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public float startSize { get; set; } = 1f;
        public float playbackSpeed { get; set; } = 1f;
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
        public void Clear() { }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        float started = float.NegativeInfinity;
        public bool isPlaying => clip != null && Time.time - started < clip.length;
        public void Play() => started = Time.time;
        public void Stop() => started = float.NegativeInfinity;
    }
}
