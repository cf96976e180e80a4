// Stand-in for the Unity engine (not Unity's code): Object, GameObject, Component, Behaviour,
// MonoBehaviour, coroutine yields and attributes. The engine's work is in Host.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public class Object
{
    static int nextId;
    int id = ++nextId;
    string m_Name = "";
    internal bool destroyed;

    public virtual string name { get => m_Name; set => m_Name = value; }
    public override string ToString() => name + " (" + GetType().FullName + ")";
    public override bool Equals(object other) => (other is null || other is Object) && this == (other as Object);
    public override int GetHashCode() => id;
    internal Object ShallowCopy() { var c = (Object)MemberwiseClone(); c.id = ++nextId; return c; }

    // A destroyed object equals null and is false, as in Unity.
    static bool Alive(Object o) => o is not null && !o.destroyed;
    public static bool operator ==(Object a, Object b) => Alive(a) || Alive(b) ? ReferenceEquals(a, b) : true;
    public static bool operator !=(Object a, Object b) => !(a == b);
    public static implicit operator bool(Object o) => Alive(o);

    public static T Instantiate<T>(T original) where T : Object => (T)Host.Clone(original, null);
    public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Host.Clone(original, parent);
    public static Object Instantiate(Object original) => Host.Clone(original, null);
    public static Object Instantiate(Object original, Transform parent) => Host.Clone(original, parent);
    /// <summary>
    /// Destroy takes effect at once here: OnDestroy runs and the object compares equal to null
    /// before the call returns. Unity delays the actual destruction until after the current Update
    /// loop.
    /// </summary>
    public static void Destroy(Object obj) => Host.Destroy(obj);
    public static void DontDestroyOnLoad(Object target)
    {
        var t = (target as GameObject)?.transform ?? (target as Component)?.transform;
        if (t is not null) t.root.go.keep = true;
    }
    public static T FindObjectOfType<T>() where T : Object => FindObjectOfType(typeof(T)) as T;
    public static Object FindObjectOfType(Type type) => Host.SceneRoots().SelectMany(Host.Tree)
        .Where(g => g.activeInHierarchy).SelectMany(g => g.components).FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed);
}

public sealed class GameObject : Object
{
    internal readonly List<Component> components = new List<Component>();
    internal bool prefab, keep, destroying, m_Active = true;

    public GameObject(string name)
    {
        this.name = name;
        // Every GameObject gets a RectTransform here, while Unity gives a plain Transform to
        // objects created this way.
        transform = new RectTransform { go = this };
        components.Add(transform);
        Host.objects.Add(this);
    }

    public Transform transform { get; }
    public GameObject gameObject => this;
    public bool activeSelf => m_Active;
    public bool activeInHierarchy => m_Active && (transform.parent is null || transform.parent.go.activeInHierarchy);
    public void SetActive(bool value)
    {
        if (m_Active == value) return;
        m_Active = value;
        if (value) Host.AwakeTree(this);
    }

    public T AddComponent<T>() where T : Component
    {
        var c = (T)Activator.CreateInstance(typeof(T), true);
        c.go = this;
        components.Add(c);
        if (c is MonoBehaviour b) Host.behaviours.Add(b);
        if (Host.ActiveInScene(this)) Host.Awake(c);
        return c;
    }
    public T GetComponent<T>() => GetComponents<T>().FirstOrDefault();
    public T[] GetComponents<T>() => components.Where(c => !c.destroyed).OfType<T>().ToArray();
    // Self first, then the children depth-first; active objects only.
    public T GetComponentInChildren<T>() => Host.Tree(this).Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<T>()).FirstOrDefault();

    // Calls the method (public or private) on every MonoBehaviour of the object.
    public void SendMessage(string methodName) => Host.Send(this, methodName, false, null);
    public void SendMessage(string methodName, object value) => Host.Send(this, methodName, true, value);

    // Active scene objects only; "a/b/c" is a path from a root object.
    public static GameObject Find(string name) => Host.Find(name);
}

public class Component : Object
{
    internal GameObject go;
    public GameObject gameObject => go;
    public Transform transform => go.transform;
    public override string name { get => go?.name; set => go.name = value; }
    public T GetComponent<T>() => go.GetComponent<T>();
    public T[] GetComponents<T>() => go.GetComponents<T>();
    public T GetComponentInChildren<T>() => go.GetComponentInChildren<T>();
}

public class Behaviour : Component
{
    [SerializeField] bool m_Enabled = true;
    /// <summary>
    /// Setting enabled only changes the flag here. Unity also calls OnEnable or OnDisable when it
    /// changes.
    /// </summary>
    public bool enabled { get => m_Enabled; set => m_Enabled = value; }
}

public class MonoBehaviour : Behaviour
{
    internal bool awoken, started;
    public Coroutine StartCoroutine(IEnumerator routine) => Host.StartCoroutine(this, routine);
    public void Invoke(string methodName, float time) => Host.AddInvoke(this, methodName, time, 0);
    public void InvokeRepeating(string methodName, float time, float repeatRate) => Host.AddInvoke(this, methodName, time, repeatRate);
}

public class YieldInstruction { }
public sealed class WaitForEndOfFrame : YieldInstruction { }
public sealed class WaitForSeconds : YieldInstruction
{
    internal float seconds;
    public WaitForSeconds(float seconds) { this.seconds = seconds; }
}
public sealed class Coroutine : YieldInstruction
{
    internal MonoBehaviour owner;
    internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
    internal int resumeFrame;
    internal float resumeTime;
    internal Coroutine waitFor;
    internal bool done;
}

[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
[AttributeUsage(AttributeTargets.Class)] public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
