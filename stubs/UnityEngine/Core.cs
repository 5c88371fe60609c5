// Plain stand-in for the Unity engine core: objects, components, transforms, coroutines, the player loop and scenes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        public static bool QuitRequested;
        public static Exception LastException;
        internal static List<GameObject> roots = new List<GameObject>(), assets = new List<GameObject>();
        internal static List<Coroutine> routines = new List<Coroutine>();
        internal static List<AsyncOperation> ops = new List<AsyncOperation>();
        internal static string sceneName = "", pendingLoad;
        internal static bool inFrame;
        internal static int suspend;
        static List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();
        static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static HashSet<(Collider, Rigidbody)> inside = new HashSet<(Collider, Rigidbody)>();
        static Dictionary<(Type, string, int), MethodInfo> msgs = new Dictionary<(Type, string, int), MethodInfo>();
        static Dictionary<Type, FieldInfo[]> fields = new Dictionary<Type, FieldInfo[]>();
        internal const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        public static void RegisterScene(string name, Action setup) { scenes[name] = setup; }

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
                Input.BeginFrame();
                foreach (var b in Live<MonoBehaviour>())
                {
                    if (!b.started && b.isActiveAndEnabled) { b.started = true; Send(b, "Start"); }
                }
                if (Time.timeScale != 0) { Phase("FixedUpdate"); Physics(); }
                Phase("Update");
                foreach (var c in routines.ToArray()) if (!c.done && c.Ready()) c.Step();
                routines.RemoveAll(c => c.done);
                Phase("LateUpdate");
                Phase("OnGUI");
                FlushDestroys();
                if (pendingLoad != null) { var n = pendingLoad; pendingLoad = null; Load(n); }
                foreach (var op in ops.ToArray())
                {
                    op.progress = op.progress == 0 ? 0.45f : 0.9f;
                    if (op.allowSceneActivation && op.progress >= 0.9f) { ops.Remove(op); Load(op.scene); op.Finish(); }
                }
            }
            finally { Input.EndFrame(); inFrame = false; }
        }

        public static void Reset()
        {
            Application.RaiseQuitting();
            inFrame = false;
            suspend = 0;
            foreach (var r in roots.ToArray()) DestroyNow(r);
            foreach (var a in assets.ToArray()) DestroyNow(a);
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

        internal static List<T> Live<T>(bool enabledOnly = true)
        {
            var l = new List<T>();
            foreach (var g in Active())
                foreach (var c in g.comps)
                    if (c is T t && !(enabledOnly && (c is Behaviour b && !b.enabled || c is Collider k && !k.enabled))) l.Add(t);
            return l;
        }

        internal static void Report(Exception e)
        {
            LastException = e;
            Console.Error.WriteLine(e);
        }

        internal static MethodInfo FindMethod(Type t, string name, int argc, bool routine = false)
        {
            if (msgs.TryGetValue((t, name, routine ? argc + 10 : argc), out var m)) return m;
            for (var x = t; m == null && x != null && x != typeof(MonoBehaviour) && x != typeof(ScriptableObject) && x != typeof(object); x = x.BaseType)
                m = x.GetMethods(All).FirstOrDefault(k => k.Name == name && !k.IsGenericMethod && (routine ? k.GetParameters().Length <= argc && typeof(IEnumerator).IsAssignableFrom(k.ReturnType) : k.GetParameters().Length == argc));
            return msgs[(t, name, routine ? argc + 10 : argc)] = m;
        }

        internal static void Send(object b, string name, object arg = null, int argc = 0)
        {
            var m = FindMethod(b.GetType(), name, argc);
            if (m == null && argc == 1) m = FindMethod(b.GetType(), name, 0);
            if (m == null) return;
            try
            {
                var r = m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { arg });
                if (r is IEnumerator e && b is MonoBehaviour mb) mb.StartCoroutine(e);
            }
            catch (TargetInvocationException e) { Report(e.InnerException); }
        }

        internal static void SendAll(GameObject g, string name, object arg, int argc)
        {
            foreach (var c in g.comps.ToArray()) if (c is MonoBehaviour b && b.isActiveAndEnabled) Send(b, name, arg, argc);
        }

        internal static void Refresh(GameObject g)
        {
            if (suspend > 0 || g.destroyed) return;
            foreach (var c in g.comps.ToArray()) RefreshComp(c);
            foreach (var t in g.tr.kids.ToArray()) Refresh(t.go);
        }

        internal static void RefreshComp(Component c)
        {
            if (suspend > 0 || c.destroyed || c.go == null) return;
            bool act = c.go.activeInHierarchy;
            if (act && !c.awoken)
            {
                c.awoken = true;
                c.EngineAwake();
                if (c is MonoBehaviour) Send(c, "Awake");
                act = c.go.activeInHierarchy;
            }
            if (c.destroyed) return;
            if (c is Behaviour b)
            {
                bool want = act && b.en;
                if (want && !b.live) { b.live = true; b.EngineEnable(); if (b is MonoBehaviour) Send(b, "OnEnable"); }
                else if (!want && b.live) { b.live = false; if (b is MonoBehaviour) Send(b, "OnDisable"); b.EngineDisable(); }
            }
            if (!act && c is MonoBehaviour m) StopAll(m, true);
        }

        internal static void StopAll(MonoBehaviour m, bool invokes)
        {
            foreach (var c in routines) if (c.owner == m && (invokes || !c.invoke)) c.done = true;
        }

        internal static void Destroy(Object o, float t)
        {
            if ((object)o != null) doomed.Add(new KeyValuePair<Object, float>(o, Time.time + t));
        }

        static void FlushDestroys()
        {
            for (int i = 0; i < 100; i++)
            {
                var due = doomed.Where(d => d.Value <= Time.time).ToList();
                if (due.Count == 0) break;
                doomed.RemoveAll(d => d.Value <= Time.time);
                foreach (var d in due) DestroyNow(d.Key);
            }
        }

        internal static void DestroyNow(Object o)
        {
            if ((object)o == null || o.destroyed) return;
            if (o is GameObject g)
            {
                var all = new List<GameObject>();
                Walk(g, all, false);
                foreach (var x in all) foreach (var c in x.comps.ToArray()) Disable(c);
                foreach (var x in all) foreach (var c in x.comps.ToArray()) if (c.awoken && c is MonoBehaviour) Send(c, "OnDestroy");
                if (g.tr.p != null) g.tr.p.kids.Remove(g.tr);
                else { roots.Remove(g); assets.Remove(g); }
                foreach (var x in all) { x.destroyed = true; foreach (var c in x.comps) c.destroyed = true; }
            }
            else if (o is Transform) Debug.LogError("Can't destroy Transform component of '" + o.name + "'.");
            else if (o is Component c)
            {
                Disable(c);
                if (c.awoken && c is MonoBehaviour) Send(c, "OnDestroy");
                c.go?.comps.Remove(c);
                c.destroyed = true;
            }
            else o.destroyed = true;
        }

        static void Disable(Component c)
        {
            if (c is Behaviour b && b.live) { b.live = false; if (b is MonoBehaviour) Send(b, "OnDisable"); b.EngineDisable(); }
            if (c is MonoBehaviour m) StopAll(m, true);
        }

        internal static void CheckScene(string name)
        {
            if (name == null || !scenes.ContainsKey(name))
                throw new ArgumentException("Scene '" + name + "' couldn't be loaded because it has not been registered (Engine.RegisterScene).");
        }

        internal static void RequestLoad(string name)
        {
            CheckScene(name);
            if (inFrame) pendingLoad = name; else Load(name);
        }

        static void Load(string name)
        {
            CheckScene(name);
            foreach (var r in roots.ToArray()) if (!r.keep) DestroyNow(r);
            sceneName = name;
            Time.levelLoad = Time.time;
            suspend++;
            try { scenes[name](); }
            finally { suspend--; }
            foreach (var r in roots.ToArray()) Refresh(r);
            SceneManager.RaiseLoaded();
        }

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
                    bool now = t.Contains(rb.transform.position), was = inside.Contains((t, rb));
                    if (now == was) continue;
                    if (now) inside.Add((t, rb)); else inside.Remove((t, rb));
                    string m = now ? "OnTriggerEnter" : "OnTriggerExit";
                    SendAll(t.gameObject, m, col, 1);
                    SendAll(rb.gameObject, m, t, 1);
                }
            }
        }

        internal static Object Clone(Object o, Transform parent, bool stays, bool pose, Vector3 pos, Quaternion rot)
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
                foreach (var f in Fields(s.GetType())) f.SetValue(kv.Value, Remap(f.GetValue(s), map, 0));
                if (s is Behaviour b) ((Behaviour)kv.Value).en = b.en;
            }
            if (parent != null)
            {
                copy.tr.p = parent;
                parent.kids.Add(copy.tr);
                if (stays) copy.tr.position = src.tr.position;
            }
            else
            {
                roots.Add(copy);
                copy.tr.position = src.tr.position;
            }
            if (pose) { copy.tr.position = pos; copy.tr.rotation = rot; }
            Refresh(copy);
            return (Object)map[o];
        }

        static GameObject CopyTree(GameObject s, Dictionary<object, object> map)
        {
            var g = new GameObject(s.name, false) { self = s.self, tag = s.tag, layer = s.layer, hideFlags = s.hideFlags };
            map[s] = g;
            map[s.tr] = g.tr;
            g.tr.CopyPose(s.tr);
            foreach (var c in s.comps)
            {
                if (c is Transform) continue;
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
            for (var x = t; x != null && x != typeof(MonoBehaviour) && x != typeof(Behaviour) && x != typeof(Component) && x != typeof(Object) && x != typeof(object); x = x.BaseType)
                l.AddRange(x.GetFields(All));
            return fields[t] = l.ToArray();
        }

        static object Remap(object v, Dictionary<object, object> map, int depth)
        {
            if (v == null) return null;
            if (v is Object) return map.TryGetValue(v, out var r) ? r : v;
            if (v is UnityEventBase e) return e.Clone(map);
            var t = v.GetType();
            if (v is Array a)
            {
                var n = (Array)a.Clone();
                if (a.Rank == 1 && !t.GetElementType().IsPrimitive)
                    for (int i = 0; i < n.Length; i++) n.SetValue(Remap(a.GetValue(i), map, depth), i);
                return n;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var l = (IList)Activator.CreateInstance(t);
                foreach (var x in (IList)v) l.Add(Remap(x, map, depth));
                return l;
            }
            if (depth < 8 && t.IsClass && !(v is Delegate) && t.IsDefined(typeof(SerializableAttribute), false) && !(t.Namespace ?? "").StartsWith("System"))
            {
                var n = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(v, null);
                for (var x = t; x != null && x != typeof(object); x = x.BaseType)
                    foreach (var f in x.GetFields(All)) f.SetValue(n, Remap(f.GetValue(v), map, depth + 1));
                return n;
            }
            return v;
        }
    }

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

        public static void Destroy(Object obj) => Engine.Destroy(obj, 0);
        public static void Destroy(Object obj, float t) => Engine.Destroy(obj, t);
        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets = false) => Engine.DestroyNow(obj);
        public static void DontDestroyOnLoad(Object target)
        {
            var g = target as GameObject ?? (target as Component)?.gameObject;
            if (g != null) g.tr.root.go.keep = true;
        }
        public static Object Instantiate(Object original) => Engine.Clone(original, null, false, false, default, default);
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Engine.Clone(original, null, false, true, position, rotation);
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent) => Engine.Clone(original, parent, false, true, position, rotation);
        public static Object Instantiate(Object original, Transform parent, bool worldPositionStays = false) => Engine.Clone(original, parent, worldPositionStays, false, default, default);
        public static T Instantiate<T>(T original) where T : Object => (T)Instantiate((Object)original);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Instantiate((Object)original, position, rotation);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object => (T)Instantiate((Object)original, position, rotation, parent);
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays = false) where T : Object => (T)Instantiate((Object)original, parent, worldPositionStays);
        public static T[] FindObjectsOfType<T>() where T : Object => FindObjectsOfType(typeof(T)).Cast<T>().ToArray();
        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();
        public static Object[] FindObjectsOfType(Type type)
        {
            if (type == typeof(GameObject)) return Engine.Active().ToArray();
            return Engine.Live<Component>(false).Where(type.IsInstanceOfType).ToArray();
        }
        public static Object FindObjectOfType(Type type) => FindObjectsOfType(type).FirstOrDefault();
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

        public T GetComponent<T>()
        {
            foreach (var c in comps) if (c is T t) return t;
            return default(T);
        }
        public Component GetComponent(Type type) => comps.FirstOrDefault(type.IsInstanceOfType);
        public T[] GetComponents<T>() => comps.OfType<T>().ToArray();
        public Component[] GetComponents(Type type) => comps.Where(type.IsInstanceOfType).ToArray();
        public T GetComponentInChildren<T>(bool includeInactive = false) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var l = new List<T>();
            Collect(this, l, includeInactive);
            return l.ToArray();
        }
        static void Collect<T>(GameObject g, List<T> l, bool inactive)
        {
            if (!inactive && !g.activeInHierarchy) return;
            l.AddRange(g.comps.OfType<T>());
            foreach (var k in g.tr.kids) Collect(k.go, l, inactive);
        }
        public T GetComponentInParent<T>()
        {
            for (var t = tr as Transform; t != null; t = t.p)
            {
                var c = t.go.GetComponent<T>();
                if (c != null) return c;
            }
            return default(T);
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
        public void SendMessage(string methodName, object value = null) => Engine.SendAll(this, methodName, value, value == null ? 0 : 1);
        public void BroadcastMessage(string methodName, object value = null)
        {
            SendMessage(methodName, value);
            foreach (var k in tr.kids.ToArray()) k.go.BroadcastMessage(methodName, value);
        }
        public static GameObject Find(string name)
        {
            if (name.Contains("/"))
            {
                var p = name.TrimStart('/').Split(new[] { '/' }, 2);
                var r = Engine.roots.FirstOrDefault(g => g.self && !g.destroyed && g.name == p[0]);
                var t = r == null ? null : p.Length > 1 ? r.tr.Find(p[1]) : r.tr;
                return t != null && t.go.activeInHierarchy ? t.go : null;
            }
            return Engine.Active().FirstOrDefault(g => g.name == name);
        }
        public static GameObject FindWithTag(string tag) => Engine.Active().FirstOrDefault(g => g.tag == tag);
        public static GameObject FindGameObjectWithTag(string tag) => FindWithTag(tag);
        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.Active().Where(g => g.tag == tag).ToArray();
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
        public T GetComponentInParent<T>() => go.GetComponentInParent<T>();
        public void SendMessage(string methodName, object value = null) => go.SendMessage(methodName, value);
        public void BroadcastMessage(string methodName, object value = null) => go.BroadcastMessage(methodName, value);
        internal virtual void EngineAwake() { }
    }

    public class Behaviour : Component
    {
        internal bool en = true, live;
        public bool enabled { get => en; set { if (en == value) return; en = value; Engine.RefreshComp(this); } }
        public bool isActiveAndEnabled => en && go != null && go.activeInHierarchy;
        internal virtual void EngineEnable() { }
        internal virtual void EngineDisable() { }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
        public bool useGUILayout = true;

        public Coroutine StartCoroutine(IEnumerator routine) => Begin(routine, null, false);
        public Coroutine StartCoroutine(string methodName, object value = null)
        {
            var m = Engine.FindMethod(GetType(), methodName, 1, true);
            if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
            return Begin((IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value }), methodName, false);
        }
        Coroutine Begin(IEnumerator routine, string method, bool invoke)
        {
            if (routine == null) throw new ArgumentNullException("routine");
            if (go == null || !go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = this, it = routine, method = method, invoke = invoke };
            Engine.routines.Add(c);
            c.Step();
            return c;
        }
        public void StopCoroutine(string methodName)
        {
            foreach (var c in Engine.routines) if (c.owner == this && !c.invoke && c.method == methodName) c.done = true;
        }
        public void StopCoroutine(IEnumerator routine)
        {
            foreach (var c in Engine.routines) if (c.owner == this && c.it == routine) c.done = true;
        }
        public void StopCoroutine(Coroutine routine) { if (routine != null) routine.done = true; }
        public void StopAllCoroutines() => Engine.StopAll(this, false);
        public void Invoke(string methodName, float time) => Begin(Invoker(methodName, time, -1), methodName, true);
        public void InvokeRepeating(string methodName, float time, float repeatRate) => Begin(Invoker(methodName, time, repeatRate), methodName, true);
        IEnumerator Invoker(string m, float t, float rep)
        {
            yield return new WaitForSeconds(t);
            while (true)
            {
                Engine.Send(this, m);
                if (rep < 0) yield break;
                yield return new WaitForSeconds(rep);
            }
        }
        public void CancelInvoke()
        {
            foreach (var c in Engine.routines) if (c.owner == this && c.invoke) c.done = true;
        }
        public void CancelInvoke(string methodName)
        {
            foreach (var c in Engine.routines) if (c.owner == this && c.invoke && c.method == methodName) c.done = true;
        }
        public bool IsInvoking(string methodName) => Engine.routines.Any(c => c.owner == this && c.invoke && !c.done && c.method == methodName);
        public static void print(object message) => Debug.Log(message);
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator it;
        internal string method;
        internal bool done, invoke;
        int frame;
        float secs;
        Coroutine wait;
        Func<bool> until;

        internal bool Ready()
        {
            if (Time.frameCount < frame) return false;
            if (wait != null) return wait.done;
            if (until != null) return until();
            if (secs > 0) secs -= Time.deltaTime;
            return secs <= 1e-5f;
        }

        internal void Step()
        {
            if (owner.destroyed || !owner.gameObject.activeInHierarchy) { done = true; return; }
            wait = null;
            until = null;
            secs = 0;
            object y;
            try
            {
                if (!it.MoveNext()) { done = true; return; }
                y = it.Current;
            }
            catch (Exception e) { done = true; Engine.Report(e); return; }
            frame = Time.frameCount + 1;
            if (y is WaitForSeconds w) secs = w.seconds;
            else if (y is Coroutine c) wait = c.done ? null : c;
            else if (y is AsyncOperation op) until = () => op.isDone;
            else if (y is CustomYieldInstruction cy) until = () => !cy.keepWaiting;
            else if (y is IEnumerator e)
            {
                var n = owner.StartCoroutine(e);
                wait = n == null || n.done ? null : n;
            }
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public virtual void Reset() { }
    }
    public sealed class WaitUntil : CustomYieldInstruction
    {
        Func<bool> f;
        public WaitUntil(Func<bool> predicate) { f = predicate; }
        public override bool keepWaiting => !f();
    }
    public sealed class WaitWhile : CustomYieldInstruction
    {
        Func<bool> f;
        public WaitWhile(Func<bool> predicate) { f = predicate; }
        public override bool keepWaiting => f();
    }
    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        float t, end = -1;
        public WaitForSecondsRealtime(float time) { t = time; }
        public override bool keepWaiting
        {
            get
            {
                if (end < 0) end = Time.realtimeSinceStartup + t;
                return Time.realtimeSinceStartup < end - 1e-5f;
            }
        }
    }

    public class AsyncOperation : YieldInstruction
    {
        internal string scene;
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
        public bool allowSceneActivation { get; set; } = true;
        public int priority { get; set; }
        public event Action<AsyncOperation> completed;
        internal void Finish()
        {
            progress = 1;
            isDone = true;
            completed?.Invoke(this);
        }
    }

    public class Transform : Component, IEnumerable
    {
        internal Transform p;
        internal List<Transform> kids = new List<Transform>();
        Vector3 lp, ls = Vector3.one;
        Quaternion lr = Quaternion.identity;

        public Vector3 localPosition { get => lp; set => lp = value; }
        public Vector3 position { get => p == null ? lp : p.position + lp; set => lp = p == null ? value : value - p.position; }
        public Quaternion rotation { get => lr; set => lr = value; }
        public Quaternion localRotation { get => lr; set => lr = value; }
        public Vector3 eulerAngles { get => lr.eulerAngles; set => lr = Quaternion.Euler(value); }
        public Vector3 localEulerAngles { get => lr.eulerAngles; set => lr = Quaternion.Euler(value); }
        public Vector3 localScale { get => ls; set => ls = value; }
        public Vector3 lossyScale => ls;
        public Vector3 forward { get => lr * Vector3.forward; set => lr = Quaternion.LookRotation(value); }
        public Vector3 right => lr * Vector3.right;
        public Vector3 up => lr * Vector3.up;
        public Transform parent { get => p; set => SetParent(value, true); }
        public Transform root { get { var t = this; while (t.p != null) t = t.p; return t; } }
        public int childCount => kids.Count;
        public Transform GetChild(int index) => kids[index];
        public IEnumerator GetEnumerator() => kids.ToList().GetEnumerator();
        public int GetSiblingIndex() => p == null ? Engine.roots.IndexOf(go) : p.kids.IndexOf(this);
        public void SetSiblingIndex(int index)
        {
            if (p == null) return;
            p.kids.Remove(this);
            p.kids.Insert(Math.Max(0, Math.Min(index, p.kids.Count)), this);
        }
        public void SetAsLastSibling() => SetSiblingIndex(int.MaxValue);
        public void SetAsFirstSibling() => SetSiblingIndex(0);
        public bool IsChildOf(Transform parent)
        {
            for (var t = this; t != null; t = t.p) if (t == parent) return true;
            return false;
        }
        public Transform Find(string n)
        {
            var t = this;
            foreach (var s in n.Split('/'))
            {
                t = t.kids.FirstOrDefault(k => k.name == s);
                if (t == null) return null;
            }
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
        public Vector3 TransformPoint(Vector3 v) => position + lr * v;
        public Vector3 InverseTransformPoint(Vector3 v) => Quaternion.Inverse(lr) * (v - position);
        public Vector3 TransformDirection(Vector3 v) => lr * v;
        public Vector3 InverseTransformDirection(Vector3 v) => Quaternion.Inverse(lr) * v;
        public void Translate(Vector3 v) => position += lr * v;
        public void Translate(float x, float y, float z) => Translate(new Vector3(x, y, z));
        public void Rotate(Vector3 euler) => lr = lr * Quaternion.Euler(euler);
        public void Rotate(float x, float y, float z) => Rotate(new Vector3(x, y, z));
        public void LookAt(Transform target) => LookAt(target.position);
        public void LookAt(Vector3 worldPosition) => lr = Quaternion.LookRotation(worldPosition - position);
        internal virtual void CopyPose(Transform s)
        {
            lp = s.lp;
            lr = s.lr;
            ls = s.ls;
        }
    }

    public sealed class RectTransform : Transform
    {
        public enum Axis { Horizontal, Vertical }
        public Vector2 sizeDelta, offsetMin, offsetMax;
        public Vector2 anchorMin = new Vector2(0.5f, 0.5f), anchorMax = new Vector2(0.5f, 0.5f), pivot = new Vector2(0.5f, 0.5f);
        public Vector2 anchoredPosition { get => localPosition; set => localPosition = new Vector3(value.x, value.y, localPosition.z); }
        public Vector3 anchoredPosition3D { get => localPosition; set => localPosition = value; }
        public Rect rect => new Rect(-sizeDelta.x * pivot.x, -sizeDelta.y * pivot.y, sizeDelta.x, sizeDelta.y);
        public void SetSizeWithCurrentAnchors(Axis axis, float size)
        {
            if (axis == Axis.Horizontal) sizeDelta.x = size; else sizeDelta.y = size;
        }
        internal override void CopyPose(Transform s)
        {
            base.CopyPose(s);
            if (!(s is RectTransform r)) return;
            sizeDelta = r.sizeDelta; offsetMin = r.offsetMin; offsetMax = r.offsetMax;
            anchorMin = r.anchorMin; anchorMax = r.anchorMax; pivot = r.pivot;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        public string name { get; internal set; }
        public bool isLoaded => name != "";
        public bool IsValid() => name != "";
        public GameObject[] GetRootGameObjects() => Engine.roots.Where(g => !g.keep && !g.destroyed).ToArray();
    }

    public static class SceneManager
    {
        public static event Action<Scene, LoadSceneMode> sceneLoaded;
        public static Scene GetActiveScene() => new Scene { name = Engine.sceneName };
        public static void LoadScene(string sceneName) => Engine.RequestLoad(sceneName);
        public static void LoadScene(string sceneName, LoadSceneMode mode) => Engine.RequestLoad(sceneName);
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            Engine.CheckScene(sceneName);
            var op = new AsyncOperation { scene = sceneName };
            Engine.ops.Add(op);
            return op;
        }
        internal static void RaiseLoaded() => sceneLoaded?.Invoke(GetActiveScene(), LoadSceneMode.Single);
    }
}
