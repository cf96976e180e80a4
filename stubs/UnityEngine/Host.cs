// Stand-in for the Unity engine (not Unity's code): the host side (not Unity API) and the
// engine's internals (scene registry, life cycle, frames, coroutines, invokes, Instantiate).
//
// Host API: Frame(dt), Frames(n, dt), Reset(), ReleaseKey(key), CreatePrefab(name),
// SetScreen(width, height, safeArea) (the way to set the screen; Screen.SetResolution sets the
// size with a full safe area), PersistentDataPath, StorePaid, AndroidCalls, Errors.
// Frame: Time, then Start (once, before the first Update), Update, due Invokes, coroutines
// whose wait is over, then the key-up set is cleared. Engine-called code that throws is
// logged to the console and kept in Errors.
// A prefab's children: parent them to the prefab before adding components (a component added
// to a scene object runs Awake at once).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

namespace UnityEngine;

public static class Host
{
    public static string PersistentDataPath { get; set; } = Path.Combine(Path.GetTempPath(), "unity-standin", "persistent");
    public static bool StorePaid { get; set; }
    public static List<string> AndroidCalls { get; } = new List<string>();
    public static List<Exception> Errors { get; } = new List<Exception>();

    internal sealed class Pending { internal MonoBehaviour owner; internal Action act; internal float due, rate; internal bool done; }
    internal static readonly List<GameObject> objects = new List<GameObject>();
    internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
    internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
    internal static readonly List<Pending> invokes = new List<Pending>();
    internal static readonly HashSet<KeyCode> keysUp = new HashSet<KeyCode>();
    static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
    const BindingFlags Own = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
    const float Eps = 1e-4f; // float clock slack for "time >= due"
    static bool quiet;

    public static void Frames(int count, float deltaTime) { for (int i = 0; i < count; i++) Frame(deltaTime); }
    public static void Frame(float deltaTime)
    {
        Time.frameCount++;
        Time.deltaTime = deltaTime;
        Time.time += deltaTime;
        // Only Awake, Start, Update and OnDestroy are ever called by name in this stub. Unity also
        // sends OnEnable, OnDisable, LateUpdate, FixedUpdate and other messages, and none of those
        // run here.
        var snap = behaviours.ToArray();
        foreach (var b in snap)
            if (!b.started && Runs(b))
            {
                b.started = true;
                if (Call(b, "Start") is IEnumerator e) b.StartCoroutine(e);
            }
        foreach (var b in snap) if (b.started && Runs(b)) Call(b, "Update");
        foreach (var p in invokes.ToArray())
        {
            if (p.done || p.owner.destroyed) { p.done = true; continue; }
            if (Time.time + Eps < p.due || !ActiveInScene(p.owner.go)) continue;
            if (p.rate > 0) p.due += p.rate; else p.done = true;
            p.act();
        }
        foreach (var c in coroutines.ToArray())
        {
            if (c.done || c.owner.destroyed) { c.done = true; continue; }
            // A coroutine whose object is inactive is only paused here and continues once the
            // object is active again. Unity instead stops every coroutine of a GameObject when
            // that object is deactivated.
            if (ActiveInScene(c.owner.go) && Time.frameCount >= c.resumeFrame && Time.time + Eps >= c.resumeTime
                && (c.waitFor is null || c.waitFor.done)) Step(c);
        }
        invokes.RemoveAll(p => p.done);
        coroutines.RemoveAll(c => c.done);
        behaviours.RemoveAll(b => b.destroyed);
        keysUp.Clear();
    }

    // Destroys every object (OnDestroy runs, its errors ignored); resets clock, screen, scene,
    // keys, logs, the store flag and Random (seed 0).
    public static void Reset()
    {
        quiet = true;
        try { foreach (var g in objects.ToArray()) if (g.transform.parentT is null) Destroy(g); }
        catch { }
        quiet = false;
        foreach (var g in objects) { g.destroyed = true; foreach (var c in g.components) c.destroyed = true; }
        objects.Clear(); behaviours.Clear(); coroutines.Clear(); invokes.Clear(); keysUp.Clear();
        Time.time = 0; Time.deltaTime = 0; Time.frameCount = 0;
        SceneManager.ResetAll();
        Resources.cache.Clear();
        Errors.Clear(); AndroidCalls.Clear(); StorePaid = false;
        SetScreen(1080, 1920, new Rect(0, 0, 1080, 1920));
        Random.InitState(0);
    }

    public static void ReleaseKey(KeyCode key) => keysUp.Add(key);
    public static GameObject CreatePrefab(string name) => new GameObject(name) { prefab = true };
    public static void SetScreen(int width, int height, Rect safeArea) { Screen.width = width; Screen.height = height; Screen.safeArea = safeArea; }

    // ---- engine internals ----
    internal static void Report(Exception e, string where)
    {
        if (e is TargetInvocationException t && t.InnerException != null) e = t.InnerException;
        if (!quiet) Console.WriteLine("Exception in " + where + ": " + e);
        Errors.Add(e);
    }

    internal static List<GameObject> Tree(GameObject g) { var l = new List<GameObject>(); AddTree(g, l); return l; }
    static void AddTree(GameObject g, List<GameObject> l) { l.Add(g); foreach (var c in g.transform.children) AddTree(c.go, l); }
    internal static bool ActiveInScene(GameObject g) => !g.destroyed && g.activeInHierarchy && !g.transform.root.go.prefab;
    internal static List<GameObject> SceneRoots() => objects.Where(g => g.transform.parentT is null && !g.prefab && !g.destroyed).ToList();
    static bool Runs(MonoBehaviour b) => !b.destroyed && b.awoken && b.enabled && ActiveInScene(b.go);

    static MethodInfo Method(Type type, string name)
    {
        if (methods.TryGetValue((type, name), out var m)) return m;
        for (var t = type; t != null && m == null; t = t.BaseType) m = t.GetMethod(name, Own, null, Type.EmptyTypes, null);
        return methods[(type, name)] = m;
    }
    static object Invoke(MonoBehaviour b, MethodInfo m)
    {
        try { return m.Invoke(b, null); }
        catch (Exception e) { Report(e, b.GetType().Name + "." + m.Name); return null; }
    }
    static object Call(MonoBehaviour b, string name) { var m = Method(b.GetType(), name); return m == null ? null : Invoke(b, m); }

    internal static void Awake(Component c)
    {
        if (c is MonoBehaviour b && !b.awoken && !b.destroyed) { b.awoken = true; Call(b, "Awake"); }
    }
    // Awake, once, for each component of the subtree's objects that are active in the scene.
    internal static void AwakeTree(GameObject root)
    {
        foreach (var g in Tree(root)) if (ActiveInScene(g)) foreach (var c in g.components.ToArray()) Awake(c);
    }

    internal static void Destroy(Object o)
    {
        if (!o) return;
        if (o is GameObject g)
        {
            if (g.destroying) return;
            var tree = Tree(g);
            foreach (var x in tree) x.destroying = true;
            foreach (var x in tree)
                foreach (var c in x.components.ToArray()) if (c is MonoBehaviour b && b.awoken && !b.destroyed) Call(b, "OnDestroy");
            g.transform.parentT?.children.Remove(g.transform);
            foreach (var x in tree) { objects.Remove(x); x.destroyed = true; foreach (var c in x.components) c.destroyed = true; }
        }
        else if (o is Component c && c is not Transform)
        {
            if (c is MonoBehaviour b && b.awoken) Call(b, "OnDestroy");
            c.go.components.Remove(c);
            c.destroyed = true;
        }
        else if (o is not Component) o.destroyed = true;
    }

    internal static GameObject Find(string name)
    {
        if (!name.Contains('/')) return SceneRoots().SelectMany(Tree).FirstOrDefault(g => g.activeInHierarchy && g.name == name);
        var parts = name.Trim('/').Split('/');
        return SceneRoots().Where(r => r.name == parts[0]).Select(r => Match(r.transform, parts, 1)).FirstOrDefault(g => g is not null);
    }
    static GameObject Match(Transform t, string[] parts, int i) =>
        !t.go.activeInHierarchy ? null : i == parts.Length ? t.go
        : t.children.Where(c => c.name == parts[i]).Select(c => Match(c, parts, i + 1)).FirstOrDefault(g => g is not null);

    // SendMessage: on each MonoBehaviour, the method of that name taking the value (or nothing).
    internal static void Send(GameObject g, string name, bool hasValue, object value)
    {
        bool any = false;
        foreach (var b in g.components.OfType<MonoBehaviour>().ToArray())
        {
            MethodInfo m = null;
            for (var t = b.GetType(); t != null && m == null; t = t.BaseType)
                m = t.GetMethods(Own).Where(x => x.Name == name && x.GetParameters().Length <= 1)
                    .OrderBy(x => x.GetParameters().Length == (hasValue ? 1 : 0) ? 0 : 1).FirstOrDefault();
            if (m == null || b.destroyed) continue;
            any = true;
            try { m.Invoke(b, m.GetParameters().Length == 1 ? new[] { value } : null); }
            catch (Exception e) { Report(e, "SendMessage " + name); }
        }
        if (!any) Report(new MissingMethodException("SendMessage " + name + " has no receiver!"), g.name);
    }

    // ---- coroutines and invokes ----
    internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
    {
        if (!ActiveInScene(owner.go))
        {
            Report(new InvalidOperationException("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!"), "StartCoroutine");
            return null;
        }
        var c = new Coroutine { owner = owner };
        c.stack.Push(routine);
        coroutines.Add(c);
        Step(c);
        return c;
    }
    // Runs to the next yield. A yielded IEnumerator runs nested; a Coroutine is waited for;
    // WaitForSeconds waits scene time; anything else (null, WaitForEndOfFrame) waits one frame.
    static void Step(Coroutine c)
    {
        while (!c.done)
        {
            var top = c.stack.Peek();
            bool more;
            try { more = top.MoveNext(); }
            catch (Exception e) { Report(e, c.owner.GetType().Name + " coroutine"); c.done = true; return; }
            if (!more) { c.stack.Pop(); c.done = c.stack.Count == 0; continue; }
            var y = top.Current;
            if (y is IEnumerator nested) { c.stack.Push(nested); continue; }
            // WaitForEndOfFrame resumes in the next frame here, the same as null. Unity resumes it
            // at the end of the same frame.
            c.resumeFrame = Time.frameCount + 1;
            c.resumeTime = y is WaitForSeconds w ? Time.time + w.seconds : 0;
            c.waitFor = y as Coroutine;
            return;
        }
    }
    internal static void AddInvoke(MonoBehaviour owner, string name, float time, float rate)
    {
        var m = Method(owner.GetType(), name);
        invokes.Add(new Pending
        {
            owner = owner, due = Time.time + time, rate = rate,
            act = () =>
            {
                if (m != null) Invoke(owner, m);
                else Report(new MissingMethodException("Trying to Invoke method: " + owner.GetType().Name + "." + name + " couldn't be called."), "Invoke");
            }
        });
    }

    // ---- Instantiate: deep copy; references inside the copied hierarchy point at the copies ----
    internal static Object Clone(Object original, Transform parent)
    {
        if (original is null) throw new ArgumentException("The Object you want to instantiate is null.");
        GameObject src = original as GameObject ?? (original as Component)?.go;
        if (src is null) { var o = original.ShallowCopy(); o.name = original.name + "(Clone)"; return o; }
        var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
        var root = CopyTree(src, map);
        foreach (var pair in map.ToArray())
            if (pair.Key is Component sc && sc is not Transform) CopyFields(sc, pair.Value, map);
        root.name = src.name + "(Clone)";
        if (parent is not null) { root.transform.parentT = parent; parent.children.Add(root.transform); }
        AwakeTree(root);
        return (Object)map[original];
    }
    static GameObject CopyTree(GameObject src, Dictionary<object, object> map)
    {
        var g = new GameObject(src.name) { m_Active = src.m_Active };
        map[src] = g;
        g.transform.CopyFrom(src.transform);
        map[src.transform] = g.transform;
        foreach (var c in src.components.Where(c => c is not Transform && !c.destroyed))
        {
            var copy = (Component)Activator.CreateInstance(c.GetType(), true);
            copy.go = g;
            g.components.Add(copy);
            if (copy is MonoBehaviour b) behaviours.Add(b);
            map[c] = copy;
        }
        foreach (var ch in src.transform.children)
        {
            var cg = CopyTree(ch.go, map);
            cg.transform.parentT = g.transform;
            g.transform.children.Add(cg.transform);
        }
        return g;
    }
    // Serialized fields: public or [SerializeField]; not [NonSerialized], static or readonly.
    static void CopyFields(object src, object dst, Dictionary<object, object> map)
    {
        for (var t = src.GetType(); t != typeof(Component); t = t.BaseType)
            foreach (var f in t.GetFields(Own))
                if (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute)) && (f.IsPublic || f.IsDefined(typeof(SerializeField))))
                    f.SetValue(dst, MapValue(f.GetValue(src), map));
    }
    static object MapValue(object v, Dictionary<object, object> map)
    {
        switch (v)
        {
            case Object o: return map.TryGetValue(o, out var c) ? c : o;
            case UnityEventBase ev: // its own list of listeners; those on copied objects go to the copies
                return ev.Copy(d => d.Target is Object t && map.TryGetValue(t, out var n) ? Delegate.CreateDelegate(d.GetType(), n, d.Method) : d);
            case Array a:
                var arr = (Array)a.Clone();
                for (int i = 0; i < arr.Length; i++) arr.SetValue(MapValue(arr.GetValue(i), map), i);
                return arr;
            case IList l when v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>):
                var list = (IList)Activator.CreateInstance(v.GetType());
                foreach (var x in l) list.Add(MapValue(x, map));
                return list;
            // Any other value is copied by reference. So an instance of a plain [Serializable]
            // class, or a field of a type Unity does not serialize such as a Dictionary, ends up
            // shared between the original and the clone in this stub. Unity gives the clone its
            // own deserialized instance, or leaves such a field at its initial value.
            default: return v;
        }
    }
}
