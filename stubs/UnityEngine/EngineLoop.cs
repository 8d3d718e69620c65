// Stand-in for Unity's player loop (host-facing EngineLoop), Time, coroutines and their yield instructions.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    // The host calls Frame() once per frame; time advances by a fixed step, without sleeping.
    public static class EngineLoop
    {
        internal const float Step = 1f / 30f;
        static string dataPath = Path.GetFullPath("data");
        static string persistentPath = Path.Combine(Path.GetTempPath(), "UnityEngine.persistent");

        public static string DataPath { get => dataPath; set => dataPath = Path.GetFullPath(value); }
        public static string PersistentDataPath { get => persistentPath; set => persistentPath = Path.GetFullPath(value); }
        public static int FrameCount { get; private set; }
        public static bool QuitRequested { get; set; }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Coroutine> routines = new List<Coroutine>();
        static readonly List<(Object obj, float at)> pendingDestroy = new List<(Object, float)>();
        static readonly List<(string name, bool additive, AsyncOperation op)> pendingScenes = new List<(string, bool, AsyncOperation)>();
        internal static float time, unscaledTime, timeScale = 1f, fixedDeltaTime = 0.02f;
        static float fixedAcc;

        public static void Frame()
        {
            Http.Settle();
            FrameCount++;
            time += Step * timeScale;
            unscaledTime += Step;
            foreach (MonoBehaviour b in behaviours.ToArray())
                if (!b.started && b.awoken && b.isActiveAndEnabled) { b.started = true; Call(b, "Start"); }
            for (fixedAcc += Step * timeScale; fixedAcc >= fixedDeltaTime && fixedDeltaTime > 0; fixedAcc -= fixedDeltaTime)
                Each("FixedUpdate");
            Each("Update");
            foreach (Animator a in Animator.playing.ToArray())
            {
                try { a.Tick(); }
                catch (Exception e) { Debug.LogException(e); }
            }
            RunRoutines(false);
            Each("LateUpdate");
            RunRoutines(true);
            foreach (var d in pendingDestroy.ToArray())
                if (d.at <= time) { pendingDestroy.Remove(d); DestroyNow(d.obj); }
            foreach (var s in pendingScenes.ToArray()) { pendingScenes.Remove(s); LoadScene(s.name, s.additive, s.op); }
        }

        static void Each(string message)
        {
            foreach (MonoBehaviour b in behaviours.ToArray())
                if (b.started && b.isActiveAndEnabled) Call(b, message);
        }

        // ---- messages (private methods found by reflection, as Unity does)
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        static void Call(MonoBehaviour b, string name)
        {
            Type type = b.GetType();
            if (!messages.TryGetValue((type, name), out MethodInfo m))
            {
                for (Type t = type; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                messages[(type, name)] = m;
            }
            if (m == null) return;
            try
            {
                if (m.Invoke(b, null) is IEnumerator e && b.isActiveAndEnabled) StartRoutine(b, e, null);
            }
            catch (TargetInvocationException ex) { Debug.LogException(ex.InnerException); }
        }

        internal static void Activate(MonoBehaviour b)
        {
            if (!b.awoken) { b.awoken = true; Call(b, "Awake"); }
            if (b.enabled && !b.destroyed && b.go.activeInHierarchy) CallEnable(b);
        }
        internal static void CallEnable(MonoBehaviour b)
        {
            if (b.enableCalled) return;
            b.enableCalled = true;
            Call(b, "OnEnable");
        }
        internal static void CallDisable(MonoBehaviour b)
        {
            if (!b.enableCalled) return;
            b.enableCalled = false;
            Call(b, "OnDisable");
        }

        // t's activeInHierarchy changed: wake/enable or disable every behaviour below it that follows it
        internal static void ActiveChanged(Transform t, bool nowActive)
        {
            var list = new List<MonoBehaviour>();
            Collect(t, list, true);
            foreach (MonoBehaviour b in list)
            {
                if (b.destroyed || b.go.activeInHierarchy != nowActive) continue;
                if (nowActive) Activate(b);
                else { CallDisable(b); foreach (Coroutine c in b.routines.ToArray()) StopRoutine(c); }
            }
        }
        static void Collect(Transform t, List<MonoBehaviour> list, bool top)
        {
            if (!top && !t.go.activeSelfFlag) return;
            list.AddRange(t.go.components.OfType<MonoBehaviour>());
            foreach (Transform c in t.children) Collect(c, list, false);
        }

        // ---- destruction
        internal static void QueueDestroy(Object o, float delay) => pendingDestroy.Add((o, time + delay));

        internal static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            if (o is Transform) { Debug.LogError("Can't destroy Transform component of '" + o.name + "'."); return; }
            if (o is Component comp)
            {
                if (comp is MonoBehaviour b) { CallDisable(b); StopAll(b); if (b.awoken) Call(b, "OnDestroy"); behaviours.Remove(b); }
                comp.go?.components.Remove(comp);
                comp.destroyed = true;
                return;
            }
            if (o is GameObject go)
            {
                List<GameObject> tree = go.tr.SelfAndDescendants().ToList();
                List<MonoBehaviour> bs = tree.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
                foreach (MonoBehaviour b in bs) { CallDisable(b); StopAll(b); }
                foreach (MonoBehaviour b in bs) if (b.awoken) Call(b, "OnDestroy");
                go.tr.parentT?.children.Remove(go.tr);
                go.tr.parentT = null;
                foreach (GameObject g in tree)
                {
                    g.destroyed = true;
                    foreach (Component c in g.components) c.destroyed = true;
                }
                // one pass over each list, not one search per object of the tree
                objects.RemoveAll(g => g.destroyed);
                behaviours.RemoveAll(b => b.destroyed);
                return;
            }
            o.destroyed = true;
        }

        internal static List<Transform> Roots() => objects.Where(g => g.tr.parentT == null && !g.asset).Select(g => g.tr).ToList();

        // ---- coroutines
        internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (routine == null) return null;
            if (owner.go == null || !owner.go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = owner, root = routine, methodName = methodName };
            c.stack.Push(routine);
            owner.routines.Add(c);
            routines.Add(c);
            Advance(c);
            return c;
        }

        internal static void StopRoutine(Coroutine c)
        {
            c.done = true;
            c.owner.routines.Remove(c);
            routines.Remove(c);
        }
        static void StopAll(MonoBehaviour b) { foreach (Coroutine c in b.routines.ToArray()) StopRoutine(c); }

        static void Advance(Coroutine c)
        {
            while (!c.done)
            {
                if (c.stack.Count == 0)
                {
                    // the coroutines waiting on this one go on at once
                    StopRoutine(c);
                    foreach (Coroutine waiter in routines.ToArray()) if (waiter.wait == c && !waiter.done) Advance(waiter);
                    return;
                }
                IEnumerator top = c.stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); StopRoutine(c); return; }
                if (!moved) { c.stack.Pop(); continue; }
                object y = top.Current;
                if (y is IEnumerator nested) { c.stack.Push(nested); continue; }
                c.wait = y;
                c.waitFrame = FrameCount;
                if (y is WaitForSeconds w) c.resumeAt = time + w.seconds;
                return;
            }
        }

        static bool Ready(Coroutine c, bool endOfFrame)
        {
            if (c.wait is WaitForEndOfFrame) return endOfFrame;
            if (endOfFrame || c.waitFrame >= FrameCount) return false;
            switch (c.wait)
            {
                case WaitForSeconds: return time >= c.resumeAt;
                case Coroutine other: return other.done;
                case AsyncOperation op: return op.isDone;
                default: return true;
            }
        }

        static void RunRoutines(bool endOfFrame)
        {
            foreach (Coroutine c in routines.ToArray())
            {
                if (c.done) continue;
                if (c.owner.destroyed || !c.owner.go.activeInHierarchy) StopRoutine(c);
                else if (Ready(c, endOfFrame)) Advance(c);
            }
        }

        // ---- scenes: a scene is a blank root object named after it
        internal static AsyncOperation QueueScene(string name, bool additive)
        {
            var op = new AsyncOperation();
            pendingScenes.Add((name, additive, op));
            return op;
        }

        /// <summary>
        /// A queued scene is loaded at the end of the same frame; Unity's asynchronous loads finish
        /// on a later frame.
        /// </summary>
        static void LoadScene(string name, bool additive, AsyncOperation op)
        {
            if (!additive)
                foreach (Transform root in Roots())
                    if (!root.go.dontDestroy) DestroyNow(root.go);
            Views.BuildScene(new GameObject(name));
            op.progress = 1f;
            op.isDone = true;
        }
    }

    public static class Time
    {
        public static float deltaTime => EngineLoop.Step * EngineLoop.timeScale;
        public static float unscaledDeltaTime => EngineLoop.Step;
        public static float time => EngineLoop.time;
        public static float unscaledTime => EngineLoop.unscaledTime;
        /// <summary>
        /// This advances by the fixed step each frame, not by wall-clock time as in Unity.
        /// </summary>
        public static float realtimeSinceStartup => EngineLoop.unscaledTime;
        public static float timeScale { get => EngineLoop.timeScale; set => EngineLoop.timeScale = value; }
        public static float fixedDeltaTime { get => EngineLoop.fixedDeltaTime; set => EngineLoop.fixedDeltaTime = value; }
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator root;
        internal string methodName;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object wait;
        internal int waitFrame;
        internal float resumeAt;
        internal bool done;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public void Reset() { }
    }

    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        readonly float until;
        public WaitForSecondsRealtime(float time) { until = Time.realtimeSinceStartup + time; }
        public override bool keepWaiting => Time.realtimeSinceStartup < until;
    }

    public sealed class WaitWhile : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitWhile(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting => predicate();
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting => !predicate();
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
    }
}
