// Stand-in for UnityEngine.Events: UnityAction and UnityEvent (listeners added in code or by a scene builder);
// a listener that throws is logged and the others still run.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events
{
    /// <summary>
    /// Listeners sit in a list in add order; Invoke calls a snapshot of it, logging any listener
    /// that throws and going on, and Remapped clones an event with each listener's target passed
    /// through a map.
    /// </summary>
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase
    {
        internal abstract UnityEventBase Remapped(Func<object, object> map);
        protected static D Retarget<D>(D d, Func<object, object> map) where D : Delegate
        {
            object t = d.Target;
            if (t == null) return d;
            object nt = map(t);
            return ReferenceEquals(nt, t) ? d : (D)Delegate.CreateDelegate(typeof(D), nt, d.Method);
        }
    }

    public class UnityEvent : UnityEventBase
    {
        List<UnityAction> calls = new List<UnityAction>();
        public void AddListener(UnityAction a) => calls.Add(a);
        public void RemoveListener(UnityAction a) => calls.Remove(a);
        public void RemoveAllListeners() => calls.Clear();
        public void Invoke() { foreach (var c in calls.ToList()) try { c(); } catch (Exception ex) { Engine.LogException(ex); } }
        internal override UnityEventBase Remapped(Func<object, object> map)
        {
            var e = (UnityEvent)MemberwiseClone();
            e.calls = calls.Select(c => Retarget(c, map)).ToList();
            return e;
        }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        List<UnityAction<T0>> calls = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> a) => calls.Add(a);
        public void RemoveListener(UnityAction<T0> a) => calls.Remove(a);
        public void RemoveAllListeners() => calls.Clear();
        public void Invoke(T0 v) { foreach (var c in calls.ToList()) try { c(v); } catch (Exception ex) { Engine.LogException(ex); } }
        internal override UnityEventBase Remapped(Func<object, object> map)
        {
            var e = (UnityEvent<T0>)MemberwiseClone();
            e.calls = calls.Select(c => Retarget(c, map)).ToList();
            return e;
        }
    }
}
