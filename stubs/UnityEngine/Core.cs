// Plain stand-in for the Unity engine core: the player loop, messages, coroutines, destroy, Instantiate, scenes, triggers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine;

public static class Engine
{
    public static bool QuitRequested;
    public static Exception LastException;
    internal static List<GameObject> roots = new List<GameObject>(), assets = new List<GameObject>();
    internal static List<Coroutine> routines = new List<Coroutine>();
    internal static List<AsyncOperation> ops = new List<AsyncOperation>();
    internal static string sceneName = "", pendingLoad;
    internal static bool inFrame;
    static List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();
    static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
    static HashSet<(Collider, Rigidbody)> inside = new HashSet<(Collider, Rigidbody)>();
    static Dictionary<(Type, string, int), MethodInfo> msgs = new Dictionary<(Type, string, int), MethodInfo>();
    static Dictionary<Type, FieldInfo[]> fields = new Dictionary<Type, FieldInfo[]>();
    internal const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

    public static void RegisterScene(string name, Action setup) => scenes[name] = setup;

    public static GameObject CreateAsset(string name)
    {
        var g = new GameObject(name, false) { asset = true };
        assets.Add(g);
        return g;
    }

    public static IEnumerable<GameObject> SceneObjects()
    {
        var l = new List<GameObject>();
        foreach (var r in roots.ToArray()) Walk(r, l, false);
        return l;
    }

    public static void Frame(float step = 1f / 60f)
    {
        inFrame = true;
        try
        {
            Time.Advance(step);
            foreach (var b in Live<MonoBehaviour>())
                if (!b.started && b.isActiveAndEnabled) { b.started = true; Send(b, "Start"); }
            // FixedUpdate runs once per Frame here, whatever the step. Unity runs it at its own
            // fixed timestep, so zero, one or several times per rendered frame.
            if (Time.timeScale != 0) { Phase("FixedUpdate"); Physics(); }
            Phase("Update");
            foreach (var c in routines.ToArray()) if (!c.done && c.Ready()) c.Step();
            routines.RemoveAll(c => c.done);
            Phase("LateUpdate");
            // OnGUI is sent once per Frame in this stub. Unity calls it once for each GUI event,
            // so usually more than once a frame.
            Phase("OnGUI");
            for (int i = 0; i < 100 && doomed.Any(d => d.Value <= Time.time); i++)
            {
                var due = doomed.Where(d => d.Value <= Time.time).ToList();
                doomed.RemoveAll(d => d.Value <= Time.time);
                foreach (var d in due) DestroyNow(d.Key);
            }
            if (pendingLoad != null) { var n = pendingLoad; pendingLoad = null; Load(n); }
            foreach (var op in ops.ToArray())
            {
                // Progress is scripted rather than measured. A new operation reads 0.45 after its
                // first Frame and 0.9 after its second; then, if activation is allowed, the scene
                // loads and isDone turns true. In Unity, progress follows the real background
                // load.
                op.progress = op.progress == 0 ? 0.45f : 0.9f;
                if (op.allowSceneActivation && op.progress >= 0.9f) { ops.Remove(op); Load(op.scene); op.progress = 1; op.isDone = true; }
            }
        }
        finally { inFrame = false; }
    }

    public static void Reset()
    {
        Application.RaiseQuitting();
        inFrame = false;
        foreach (var r in roots.Concat(assets).ToArray()) DestroyNow(r);
        roots.Clear(); assets.Clear(); doomed.Clear(); routines.Clear(); inside.Clear(); ops.Clear();
        pendingLoad = null;
        Time.Clear(); Input.Clear(); Resources.Clear();
        QuitRequested = false;
        sceneName = "";
        LastException = null;
    }

    static void Phase(string m)
    {
        foreach (var b in Live<MonoBehaviour>()) if (b.started && b.isActiveAndEnabled) Send(b, m);
    }

    static void Walk(GameObject g, List<GameObject> l, bool activeOnly)
    {
        if (g.destroyed || activeOnly && !g.self) return;
        l.Add(g);
        foreach (var t in g.tr.kids.ToArray()) Walk(t.go, l, activeOnly);
    }

    internal static List<GameObject> Active()
    {
        var l = new List<GameObject>();
        foreach (var r in roots.ToArray()) Walk(r, l, true);
        return l;
    }

    // Components of type T on active scene objects; with enabledOnly, disabled behaviours and colliders are left out.
    internal static List<T> Live<T>(bool enabledOnly = true) =>
        Active().SelectMany(g => g.comps).Where(c => !enabledOnly || (c as Behaviour)?.en != false && (c as Collider)?.enabled != false).OfType<T>().ToList();

    internal static void Report(Exception e)
    {
        LastException = e;
        Console.Error.WriteLine(e);
    }

    internal static MethodInfo FindMethod(Type t, string name, int argc, bool routine = false)
    {
        var key = (t, name, routine ? -1 : argc);
        if (msgs.TryGetValue(key, out var m)) return m;
        for (var x = t; m == null && x != typeof(MonoBehaviour) && x != typeof(ScriptableObject) && x != typeof(object); x = x.BaseType)
            m = x.GetMethods(All).FirstOrDefault(k => k.Name == name && !k.IsGenericMethod && (routine
                ? k.GetParameters().Length <= 1 && typeof(IEnumerator).IsAssignableFrom(k.ReturnType) : k.GetParameters().Length == argc));
        return msgs[key] = m;
    }

    // Sends a message by reflection (private methods too); an exception is logged and kept in LastException.
    internal static void Send(object b, string name, object arg = null, int argc = 0)
    {
        var m = FindMethod(b.GetType(), name, argc) ?? (argc == 1 ? FindMethod(b.GetType(), name, 0) : null);
        if (m == null) return;
        try
        {
            if (m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { arg }) is IEnumerator e && b is MonoBehaviour mb) mb.StartCoroutine(e);
        }
        catch (TargetInvocationException e) { Report(e.InnerException); }
    }

    static void SendAll(GameObject g, string name, object arg)
    {
        foreach (var c in g.comps.ToArray()) if (c is MonoBehaviour b && b.isActiveAndEnabled) Send(b, name, arg, 1);
    }

    internal static void Refresh(GameObject g)
    {
        if (g.destroyed) return;
        foreach (var c in g.comps.ToArray()) RefreshComp(c);
        foreach (var t in g.tr.kids.ToArray()) Refresh(t.go);
    }

    // Brings a component in line with its object's state: Awake once when first active, OnEnable/OnDisable on changes.
    internal static void RefreshComp(Component c)
    {
        if (c.destroyed || c.go == null) return;
        bool act = c.go.activeInHierarchy;
        if (act && !c.awoken)
        {
            c.awoken = true;
            if (c is MonoBehaviour) Send(c, "Awake");
            act = c.go.activeInHierarchy;
        }
        if (c.destroyed) return;
        if (c is Behaviour b && b.live != (act && b.en))
        {
            b.live = !b.live;
            if (b is AudioSource a && (b.live ? a.playOnAwake && a.clip != null : true)) a.playing = b.live;
            if (b is MonoBehaviour) Send(b, b.live ? "OnEnable" : "OnDisable");
        }
        if (!act && c is MonoBehaviour m) StopAll(m);
    }

    internal static void StopAll(MonoBehaviour m)
    {
        foreach (var c in routines) if (c.owner == m) c.done = true;
    }

    internal static void Destroy(Object o, float t)
    {
        if ((object)o != null) doomed.Add(new KeyValuePair<Object, float>(o, Time.time + t));
    }

    internal static void DestroyNow(Object o)
    {
        if ((object)o == null || o.destroyed) return;
        if (o is Transform) { Debug.LogError("Can't destroy Transform component of '" + o.name + "'."); return; }
        var all = new List<GameObject>();
        if (o is GameObject g) Walk(g, all, false);
        var cs = o is Component c ? new List<Component> { c } : all.SelectMany(x => x.comps).ToList();
        foreach (var k in cs)
        {
            if (k is Behaviour b && b.live) { b.live = false; if (b is MonoBehaviour) Send(b, "OnDisable"); }
            if (k is MonoBehaviour m) StopAll(m);
        }
        foreach (var k in cs) if (k.awoken && k is MonoBehaviour) Send(k, "OnDestroy");
        if (o is Component d) d.go?.comps.Remove(d);
        else if (all.Count > 0 && all[0].tr.p != null) all[0].tr.p.kids.Remove(all[0].tr);
        else if (all.Count > 0) { roots.Remove(all[0]); assets.Remove(all[0]); }
        foreach (var x in cs.Concat<Object>(all)) x.destroyed = true;
        o.destroyed = true;
    }

    internal static void CheckScene(string name)
    {
        if (name == null || !scenes.ContainsKey(name))
            throw new ArgumentException("Scene '" + name + "' couldn't be loaded because it has not been registered (Engine.RegisterScene).");
    }

    internal static void RequestLoad(string name)
    {
        CheckScene(name);
        // Called outside Frame, the scene loads at once in this stub, while Unity's LoadScene
        // finishes on the next frame.
        if (inFrame) pendingLoad = name; else Load(name);
    }

    static void Load(string name)
    {
        CheckScene(name);
        foreach (var r in roots.ToArray()) if (!r.keep) DestroyNow(r);
        sceneName = name;
        scenes[name]();
    }

    /// <summary>
    /// A trigger fires when the rigidbody's position point enters the trigger's axis-aligned box
    /// (centre plus position, size neither scaled nor rotated). The body's own collider shape is
    /// ignored, and there is no OnTriggerStay and no collision message, all unlike Unity.
    /// </summary>
    static void Physics()
    {
        var trig = Live<Collider>().Where(c => c.isTrigger).ToList();
        inside.RemoveWhere(k => k.Item1.destroyed || k.Item2.destroyed);
        foreach (var rb in Live<Rigidbody>())
        {
            var col = rb.GetComponent<Collider>();
            if (col == null || !col.enabled) continue;
            foreach (var t in trig)
            {
                if (rb.destroyed || t.destroyed || !t.enabled || t.transform.root == rb.transform.root) continue;
                var c = t.center + t.transform.position;
                var p = rb.transform.position;
                bool now = Math.Abs(p.x - c.x) <= t.size.x / 2 && Math.Abs(p.y - c.y) <= t.size.y / 2 && Math.Abs(p.z - c.z) <= t.size.z / 2;
                if (now == inside.Contains((t, rb))) continue;
                if (now) inside.Add((t, rb)); else inside.Remove((t, rb));
                SendAll(t.gameObject, now ? "OnTriggerEnter" : "OnTriggerExit", col);
                SendAll(rb.gameObject, now ? "OnTriggerEnter" : "OnTriggerExit", t);
            }
        }
    }

    // Instantiate: copies the hierarchy, each component's fields (references into the copy remapped), then wakes the copy.
    internal static Object Clone(Object o, bool pose, Vector3 pos, Quaternion rot)
    {
        if ((object)o == null) throw new ArgumentException("The Object you want to instantiate is null.");
        var src = o as GameObject ?? (o as Component)?.gameObject;
        if (src == null) return o.CloneAsset();
        var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
        var copy = CopyTree(src, map);
        copy.name = src.name + "(Clone)";
        foreach (var kv in map.ToArray())
        {
            if (!(kv.Key is Component s) || s is Transform) continue;
            // Every instance field below MonoBehaviour is copied, private and non-serialized ones
            // too, and plain class objects end up shared. Unity's Instantiate copies only
            // serialized fields and gives the copy its own instances of serializable classes.
            foreach (var f in Fields(s.GetType()))
            {
                var v = f.GetValue(s);
                var t = v?.GetType();
                // Unity does not serialize other collections (Dictionary, HashSet, Queue...): the copy keeps its own fresh one.
                if (t == null || t.Namespace != "System.Collections.Generic" || !t.IsGenericType || t.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(kv.Value, Remap(v, map));
            }
            if (s is Behaviour b) ((Behaviour)kv.Value).en = b.en;
        }
        roots.Add(copy);
        copy.tr.position = pose ? pos : src.tr.position;
        if (pose) copy.tr.rotation = rot;
        Refresh(copy);
        return (Object)map[o];
    }

    static GameObject CopyTree(GameObject s, Dictionary<object, object> map)
    {
        var g = new GameObject(s.name, false) { self = s.self, tag = s.tag, layer = s.layer, hideFlags = s.hideFlags };
        map[s] = g;
        map[s.tr] = g.tr;
        g.tr.localPosition = s.tr.localPosition;
        g.tr.rotation = s.tr.rotation;
        g.tr.localScale = s.tr.localScale;
        g.tr.sizeDelta = s.tr.sizeDelta;
        foreach (var c in s.comps.Where(c => !(c is Transform)))
        {
            var n = (Component)Activator.CreateInstance(c.GetType(), true);
            n.go = g;
            g.comps.Add(n);
            map[c] = n;
        }
        foreach (var k in s.tr.kids)
        {
            var ck = CopyTree(k.go, map);
            ck.tr.p = g.tr;
            g.tr.kids.Add(ck.tr);
        }
        return g;
    }

    static FieldInfo[] Fields(Type t)
    {
        if (fields.TryGetValue(t, out var r)) return r;
        var l = new List<FieldInfo>();
        for (var x = t; x != typeof(MonoBehaviour) && x != typeof(Behaviour) && x != typeof(Component); x = x.BaseType) l.AddRange(x.GetFields(All));
        return fields[t] = l.ToArray();
    }

    // Objects inside the copy are pointed at their copies; arrays and lists are copied; the rest is shared.
    static object Remap(object v, Dictionary<object, object> map)
    {
        if (v == null) return null;
        if (v is Object) return map.TryGetValue(v, out var r) ? r : v;
        if (v is UnityEventBase e) return e.Clone(map);
        var t = v.GetType();
        if (v is Array a)
        {
            var n = (Array)a.Clone();
            if (a.Rank == 1 && !t.GetElementType().IsPrimitive)
                for (int i = 0; i < n.Length; i++) n.SetValue(Remap(a.GetValue(i), map), i);
            return n;
        }
        if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
        {
            var l = (IList)Activator.CreateInstance(t);
            foreach (var x in (IList)v) l.Add(Remap(x, map));
            return l;
        }
        return v;
    }
}

public class YieldInstruction { }
public sealed class WaitForEndOfFrame : YieldInstruction { }
public sealed class WaitForFixedUpdate : YieldInstruction { }

public sealed class WaitForSeconds : YieldInstruction
{
    internal float seconds;
    public WaitForSeconds(float seconds) { this.seconds = seconds; }
}

public abstract class CustomYieldInstruction : IEnumerator
{
    public abstract bool keepWaiting { get; }
    public object Current => null;
    public bool MoveNext() => keepWaiting;
    public virtual void Reset() { }
}

public class AsyncOperation : YieldInstruction
{
    internal string scene;
    public float progress { get; internal set; }
    public bool isDone { get; internal set; }
    public bool allowSceneActivation { get; set; } = true;
}

public sealed class Coroutine : YieldInstruction
{
    internal MonoBehaviour owner;
    internal IEnumerator it;
    internal string method;
    internal bool done;
    int frame;
    float secs;
    Func<bool> until;

    internal bool Ready()
    {
        if (Time.frameCount < frame) return false;
        if (until != null) return until();
        secs -= Time.deltaTime;
        return secs <= 1e-5f;
    }

    // Runs the routine to its next yield and works out what it waits for.
    internal void Step()
    {
        if (owner.destroyed || !owner.gameObject.activeInHierarchy) { done = true; return; }
        object y;
        try
        {
            if (!it.MoveNext()) { done = true; return; }
            y = it.Current;
        }
        catch (Exception e) { done = true; Engine.Report(e); return; }
        frame = Time.frameCount + 1;
        // WaitForEndOfFrame and WaitForFixedUpdate get no special handling: like a null yield they
        // resume after Update on the next Frame. Unity resumes them at the end of the frame or
        // after FixedUpdate.
        secs = y is WaitForSeconds w ? w.seconds : 0;
        if (y is IEnumerator n && !(y is CustomYieldInstruction)) y = owner.StartCoroutine(n);
        until = y is Coroutine c ? () => c.done : y is AsyncOperation op ? () => op.isDone : y is CustomYieldInstruction cy ? () => !cy.keepWaiting : null;
    }
}
