// Stand-in for UnityEngine.Events: UnityAction, UnityEvent, UnityEvent<T0> (persistent listeners of a view, then runtime ones, in order).
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase
    {
        internal readonly List<Delegate> listeners = new List<Delegate>();
        internal readonly List<PersistentCall> persistent = new List<PersistentCall>();
        public void RemoveAllListeners() => listeners.Clear();

        // a copy for a cloned object: its persistent listeners call the clones of their targets (with the clones of object arguments)
        internal UnityEventBase CloneFor(Func<Object, Object> remap)
        {
            var copy = (UnityEventBase)Activator.CreateInstance(GetType());
            foreach (PersistentCall c in persistent)
                copy.persistent.Add(new PersistentCall { target = remap(c.target), method = c.method, arg = c.arg is Object o ? remap(o) : c.arg, hasArg = c.hasArg });
            return copy;
        }
    }

    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) => listeners.Add(call);
        public void RemoveListener(UnityAction call) => listeners.Remove(call);
        public void Invoke()
        {
            foreach (PersistentCall c in persistent.ToArray()) c.Invoke(null);
            foreach (UnityAction a in listeners.ToArray()) a();
        }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) => listeners.Add(call);
        public void RemoveListener(UnityAction<T0> call) => listeners.Remove(call);
        public void Invoke(T0 arg0)
        {
            foreach (PersistentCall c in persistent.ToArray()) c.Invoke(arg0);
            foreach (UnityAction<T0> a in listeners.ToArray()) a(arg0);
        }
    }
}
