// Stand-in for the Unity engine (not Unity's code): UnityAction delegates and UnityEvents.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events;

public delegate void UnityAction();
public delegate void UnityAction<T0>(T0 arg0);
public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

[Serializable]
public abstract class UnityEventBase
{
    internal List<Delegate> calls = new List<Delegate>();
    // A copy with its own list of listeners (each mapped by f).
    internal UnityEventBase Copy(Func<Delegate, Delegate> f) { var c = (UnityEventBase)MemberwiseClone(); c.calls = calls.Select(f).ToList(); return c; }
}

[Serializable]
public class UnityEvent : UnityEventBase
{
    public void AddListener(UnityAction call) => calls.Add(call);
    public void RemoveListener(UnityAction call) => calls.Remove(call);
    public void Invoke() { foreach (UnityAction a in calls.ToArray()) a(); }
}

[Serializable]
public class UnityEvent<T0> : UnityEventBase
{
    public void AddListener(UnityAction<T0> call) => calls.Add(call);
    public void RemoveListener(UnityAction<T0> call) => calls.Remove(call);
    public void Invoke(T0 arg0) { foreach (UnityAction<T0> a in calls.ToArray()) a(arg0); }
}
