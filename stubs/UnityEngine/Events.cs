// Plain stand-in for the Unity engine events (UnityEngine.Events): UnityAction and UnityEvent with runtime listeners.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events;

public delegate void UnityAction();
public delegate void UnityAction<T0>(T0 arg0);
public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

[Serializable]
public abstract class UnityEventBase
{
    internal List<Delegate> calls = new List<Delegate>();
    protected void Add(Delegate d)
    {
        if (d != null) calls.Add(d);
    }
    protected void Remove(Delegate d) => calls.Remove(d);
    protected Delegate[] Snapshot() => calls.ToArray();
    public void RemoveAllListeners() => calls.Clear();
    /// <summary>
    /// Always 0 in this stub, while Unity counts listeners set up in the Inspector.
    /// </summary>
    public int GetPersistentEventCount() => 0;
    // For Instantiate: a listener whose target is inside the copied hierarchy is bound to that target's copy.
    internal UnityEventBase Clone(Dictionary<object, object> map)
    {
        var n = (UnityEventBase)Activator.CreateInstance(GetType(), true);
        // Unity does not copy runtime listeners on Instantiate; this stub does.
        foreach (var d in calls)
            foreach (var x in d.GetInvocationList())
                n.calls.Add(x.Target != null && map.TryGetValue(x.Target, out var r) ? Delegate.CreateDelegate(x.GetType(), r, x.Method) : x);
        return n;
    }
}

[Serializable]
public class UnityEvent : UnityEventBase
{
    public void AddListener(UnityAction call) => Add(call);
    public void RemoveListener(UnityAction call) => Remove(call);
    public void Invoke()
    {
        foreach (UnityAction d in Snapshot()) d();
    }
}

[Serializable]
public class UnityEvent<T0> : UnityEventBase
{
    public void AddListener(UnityAction<T0> call) => Add(call);
    public void RemoveListener(UnityAction<T0> call) => Remove(call);
    public void Invoke(T0 a)
    {
        foreach (UnityAction<T0> d in Snapshot()) d(a);
    }
}

[Serializable]
public class UnityEvent<T0, T1> : UnityEventBase
{
    public void AddListener(UnityAction<T0, T1> call) => Add(call);
    public void RemoveListener(UnityAction<T0, T1> call) => Remove(call);
    public void Invoke(T0 a, T1 b)
    {
        foreach (UnityAction<T0, T1> d in Snapshot()) d(a, b);
    }
}
