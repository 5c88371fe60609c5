// Plain stand-in for the Unity engine objects: Object, GameObject, Component, Behaviour, MonoBehaviour, Transform, RectTransform.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public class Object
{
    static int ids;
    internal int id = ++ids;
    internal bool destroyed;
    string nm = "";
    public HideFlags hideFlags;
    public virtual string name { get => nm; set => nm = value; }
    public int GetInstanceID() => id;
    public override string ToString() => destroyed ? "null" : name + " (" + GetType().FullName + ")";
    public override bool Equals(object o) => o is Object x ? this == x : o == null && destroyed;
    public override int GetHashCode() => id;
    static bool Dead(Object o) => (object)o == null || o.destroyed;
    public static bool operator ==(Object a, Object b) => Dead(a) || Dead(b) ? Dead(a) && Dead(b) : ReferenceEquals(a, b);
    public static bool operator !=(Object a, Object b) => !(a == b);
    public static implicit operator bool(Object o) => !Dead(o);

    internal virtual Object CloneAsset()
    {
        var c = (Object)MemberwiseClone();
        c.id = ++ids;
        c.name = name + "(Clone)";
        return c;
    }

    public static void Destroy(Object obj, float t = 0f) => Engine.Destroy(obj, t);
    /// <summary>
    /// The allowDestroyingAssets argument is ignored, so assets are destroyed as well; Unity
    /// refuses to destroy an asset unless that argument is true.
    /// </summary>
    public static void DestroyImmediate(Object obj, bool allowDestroyingAssets = false) => Engine.DestroyNow(obj);
    public static void DontDestroyOnLoad(Object target)
    {
        var g = target as GameObject ?? (target as Component)?.gameObject;
        // The whole root object of the target's hierarchy is marked to be kept, whereas Unity only
        // applies this to root objects and warns when given a child.
        if (g != null) g.tr.root.go.keep = true;
    }
    public static Object Instantiate(Object original) => Engine.Clone(original, false, default, default);
    public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Engine.Clone(original, true, position, rotation);
    public static T Instantiate<T>(T original) where T : Object => (T)Instantiate((Object)original);
    public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Instantiate((Object)original, position, rotation);
    public static T[] FindObjectsOfType<T>() where T : Object =>
        (typeof(T) == typeof(GameObject) ? Engine.Active().Cast<T>() : Engine.Live<T>(false)).ToArray();
    public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();
}

public sealed class GameObject : Object
{
    internal List<Component> comps = new List<Component>();
    internal RectTransform tr;
    internal bool self = true, keep, asset;
    public string tag = "Untagged";
    public int layer;

    public GameObject() : this("New Game Object") { }
    public GameObject(string name) : this(name, true) { }
    public GameObject(string name, params Type[] components) : this(name, true)
    {
        foreach (var t in components) AddComponent(t);
    }
    internal GameObject(string name, bool root)
    {
        this.name = name;
        // Every GameObject gets a RectTransform here, not only UI objects as in Unity, so casting
        // any transform to RectTransform succeeds.
        tr = new RectTransform { go = this, awoken = true };
        comps.Add(tr);
        if (root) Engine.roots.Add(this);
    }

    public Transform transform => tr;
    public GameObject gameObject => this;
    public bool activeSelf => self;
    public bool activeInHierarchy => !destroyed && self && (tr.p == null ? !asset : tr.p.go.activeInHierarchy);
    public void SetActive(bool value)
    {
        if (self == value) return;
        self = value;
        Engine.Refresh(this);
    }
    public bool CompareTag(string t) => tag == t;
    public T GetComponent<T>() => comps.OfType<T>().FirstOrDefault();
    public Component GetComponent(Type type) => comps.FirstOrDefault(type.IsInstanceOfType);
    public T[] GetComponents<T>() => comps.OfType<T>().ToArray();
    public T GetComponentInChildren<T>(bool includeInactive = false) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
    public T[] GetComponentsInChildren<T>(bool includeInactive = false)
    {
        var l = new List<T>();
        if (includeInactive || activeInHierarchy) l.AddRange(comps.OfType<T>());
        foreach (var k in tr.kids) l.AddRange(k.go.GetComponentsInChildren<T>(includeInactive));
        return l.ToArray();
    }
    public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
    public Component AddComponent(Type type)
    {
        if (typeof(Transform).IsAssignableFrom(type)) return tr;
        foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
            foreach (var q in new[] { r.m_Type0, r.m_Type1, r.m_Type2 })
                if (q != null && GetComponent(q) == null) AddComponent(q);
        var c = (Component)Activator.CreateInstance(type, true);
        c.go = this;
        comps.Add(c);
        Engine.RefreshComp(c);
        return c;
    }
    /// <summary>
    /// The name is compared whole, so a name containing '/' is not treated as a hierarchy path the
    /// way Unity treats it.
    /// </summary>
    public static GameObject Find(string name) => Engine.Active().FirstOrDefault(g => g.name == name);
}

public class Component : Object
{
    internal GameObject go;
    internal bool awoken;
    public GameObject gameObject => go;
    public Transform transform => go.tr;
    public override string name { get => go != null ? go.name : base.name; set { if (go != null) go.name = value; else base.name = value; } }
    public string tag { get => go.tag; set => go.tag = value; }
    public bool CompareTag(string t) => go.tag == t;
    public T GetComponent<T>() => go.GetComponent<T>();
    public Component GetComponent(Type type) => go.GetComponent(type);
    public T[] GetComponents<T>() => go.GetComponents<T>();
    public T GetComponentInChildren<T>(bool includeInactive = false) => go.GetComponentInChildren<T>(includeInactive);
    public T[] GetComponentsInChildren<T>(bool includeInactive = false) => go.GetComponentsInChildren<T>(includeInactive);
}

public class Behaviour : Component
{
    internal bool en = true, live;
    public bool enabled { get => en; set { if (en == value) return; en = value; Engine.RefreshComp(this); } }
    public bool isActiveAndEnabled => en && go != null && go.activeInHierarchy;
}

public class MonoBehaviour : Behaviour
{
    internal bool started;

    public Coroutine StartCoroutine(IEnumerator routine) => Begin(routine, null);
    public Coroutine StartCoroutine(string methodName, object value = null)
    {
        var m = Engine.FindMethod(GetType(), methodName, 0, true);
        if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
        return Begin((IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value }), methodName);
    }
    Coroutine Begin(IEnumerator routine, string method)
    {
        if (routine == null) throw new ArgumentNullException("routine");
        if (go == null || !go.activeInHierarchy)
        {
            Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
            return null;
        }
        var c = new Coroutine { owner = this, it = routine, method = method };
        Engine.routines.Add(c);
        c.Step();
        return c;
    }
    public void StopCoroutine(string methodName) => Stop(c => c.method == methodName);
    public void StopCoroutine(IEnumerator routine) => Stop(c => c.it == routine);
    public void StopCoroutine(Coroutine routine) => Stop(c => c == routine);
    public void StopAllCoroutines() => Engine.StopAll(this);
    void Stop(Func<Coroutine, bool> f)
    {
        foreach (var c in Engine.routines) if (c.owner == this && f(c)) c.done = true;
    }
    public static void print(object message) => Debug.Log(message);
}

// Translation-only hierarchy: world position = parent's world position + local position; rotations are kept, not composed.
public class Transform : Component, IEnumerable
{
    internal Transform p;
    internal List<Transform> kids = new List<Transform>();
    public Vector3 localPosition { get; set; }
    public Vector3 localScale { get; set; } = Vector3.one;
    public Quaternion rotation { get; set; } = Quaternion.identity;
    public Quaternion localRotation { get => rotation; set => rotation = value; }
    public Vector3 position { get => p == null ? localPosition : p.position + localPosition; set => localPosition = p == null ? value : value - p.position; }
    public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
    public Vector3 forward => rotation * Vector3.forward;
    public Transform parent { get => p; set => SetParent(value, true); }
    public Transform root => p == null ? this : p.root;
    public int childCount => kids.Count;
    public Transform GetChild(int index) => kids[index];
    public IEnumerator GetEnumerator() => kids.ToList().GetEnumerator();
    public Transform Find(string n)
    {
        var t = this;
        foreach (var s in n.Split('/')) if ((t = t.kids.FirstOrDefault(k => k.name == s)) == null) return null;
        return t;
    }
    public void SetParent(Transform parent) => SetParent(parent, true);
    public void SetParent(Transform parent, bool worldPositionStays)
    {
        if (parent == p) return;
        var wp = position;
        if (p != null) p.kids.Remove(this);
        else { Engine.roots.Remove(go); Engine.assets.Remove(go); }
        p = parent;
        if (p != null) p.kids.Add(this); else Engine.roots.Add(go);
        if (worldPositionStays) position = wp;
        Engine.Refresh(go);
    }
}

public sealed class RectTransform : Transform
{
    public Vector2 sizeDelta;
    public Vector2 anchoredPosition { get => localPosition; set => localPosition = new Vector3(value.x, value.y, localPosition.z); }
}
