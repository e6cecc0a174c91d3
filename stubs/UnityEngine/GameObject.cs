// Stand-in for the Unity engine: GameObject, Component, Behaviour and MonoBehaviour (plain object tree, no rendering).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine;

public sealed class GameObject : Object
{
    internal readonly List<Component> components = new List<Component>();
    internal bool active = true;
    internal bool inScene;
    readonly Transform tr;

    public GameObject(string name) : this(name, true) { }

    internal GameObject(string name, bool scene)
    {
        this.name = name;
        // Every GameObject gets a RectTransform here, even outside any UI, whereas Unity gives a
        // plain GameObject a Transform and only UI objects a RectTransform.
        tr = new RectTransform();
        tr.go = this;
        components.Add(tr);
        if (scene)
            Engine.Enter(this);
    }

    public Transform transform => tr;
    public GameObject gameObject => this;
    public bool activeSelf => active;
    public bool activeInHierarchy => !destroyed && active && (tr.parentTransform == null || tr.parentTransform.gameObject.activeInHierarchy);

    public void SetActive(bool value)
    {
        if (active == value || destroyed)
            return;
        active = value;
        Engine.Refresh(this);
    }

    public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

    public Component AddComponent(Type type)
    {
        if (typeof(Transform).IsAssignableFrom(type))
            return tr;
        var c = (Component)Activator.CreateInstance(type, true);
        c.go = this;
        components.Add(c);
        Engine.Refresh(this);
        return c;
    }

    public Component GetComponent(Type type)
    {
        foreach (Component c in components)
            if (type.IsInstanceOfType(c))
                return c;
        return null;
    }

    public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));

    public Component[] GetComponentsInChildren(Type type)
    {
        var found = new List<Component>();
        Collect(this, type, found);
        return found.ToArray();
    }

    static void Collect(GameObject g, Type type, List<Component> found)
    {
        if (!g.activeInHierarchy)
            return;
        found.AddRange(g.components.FindAll(type.IsInstanceOfType));
        foreach (Transform child in g.tr.children)
            Collect(child.gameObject, type, found);
    }

    public T[] GetComponentsInChildren<T>() => Cast<T>(GetComponentsInChildren(typeof(T)));

    public Component GetComponentInChildren(Type type)
    {
        Component[] found = GetComponentsInChildren(type);
        return found.Length > 0 ? found[0] : null;
    }

    public T GetComponentInChildren<T>() => (T)(object)GetComponentInChildren(typeof(T));

    static T[] Cast<T>(Component[] found) => Array.ConvertAll(found, c => (T)(object)c);

    public static GameObject Find(string name)
    {
        foreach (GameObject g in Engine.objects.ToArray())
        {
            // Only a whole name matches, so a path such as "Parent/Child", which Unity's Find
            // resolves through the hierarchy, finds nothing here.
            if (g.name == name && g.activeInHierarchy)
                return g;
        }
        return null;
    }

    public void SendMessage(string methodName) { Send(methodName, null, false); }
    public void SendMessage(string methodName, object value) { Send(methodName, value, true); }

    // Calls the named method (private or public) on every MonoBehaviour of this object; an
    // IEnumerator result runs as a coroutine. Inactive objects get no messages, as in Unity.
    void Send(string methodName, object value, bool hasArg)
    {
        if (!activeInHierarchy)
            return;
        bool received = false;
        foreach (Component c in components.ToArray())
        {
            object[] args;
            MethodInfo m = FindMessage(c.GetType(), methodName, value, hasArg, out args);
            if (m == null || !(c is MonoBehaviour) || c.destroyed)
                continue;
            received = true;
            object result = Engine.Invoke(m, c, args);
            if (result is IEnumerator)
                ((MonoBehaviour)c).StartCoroutine((IEnumerator)result);
        }
        if (!received)
            Debug.LogError("SendMessage " + methodName + " has no receiver!");
    }

    static MethodInfo FindMessage(Type type, string name, object value, bool hasArg, out object[] args)
    {
        args = null;
        for (Type t = type; t != null; t = t.BaseType)
        {
            MethodInfo none = null;
            foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (m.Name != name || m.IsGenericMethodDefinition)
                    continue;
                ParameterInfo[] ps = m.GetParameters();
                if (ps.Length == 0)
                    none = m;
                else if (ps.Length == 1 && hasArg && (value == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(value)))
                {
                    args = new[] { value };
                    return m;
                }
            }
            if (none != null)
                return none;
        }
        return null;
    }

    internal override void DestroyNow()
    {
        foreach (Transform child in tr.children.ToArray())
            if (!child.gameObject.dying)
            {
                child.gameObject.dying = true;
                child.gameObject.DestroyNow();
            }
        foreach (Component c in components.ToArray())
            c.Kill();
        tr.Detach();
        Engine.objects.Remove(this);
        inScene = false;
        destroyed = true;
    }
}

public class Component : Object
{
    internal GameObject go;
    internal bool awoken;
    internal bool started;
    internal bool enabledCalled;

    public GameObject gameObject => go;
    public Transform transform => go.transform;
    public override string name { get { return go != null ? go.name : ""; } set { go.name = value; } }

    public T GetComponent<T>() => go.GetComponent<T>();
    public T GetComponentInChildren<T>() => go.GetComponentInChildren<T>();
    public T[] GetComponentsInChildren<T>() => go.GetComponentsInChildren<T>();

    public void SendMessage(string methodName, object value) { go.SendMessage(methodName, value); }

    internal void Kill()
    {
        dying = true;
        if (enabledCalled)
        {
            enabledCalled = false;
            Engine.Call(this, "OnDisable");
        }
        if (awoken)
            Engine.Call(this, "OnDestroy");
        destroyed = true;
    }

    internal override void DestroyNow()
    {
        if (this is Transform)
        {
            dying = false;
            Debug.LogError("Can't destroy the Transform of " + name);
            return;
        }
        Kill();
        go.components.Remove(this);
    }
}

public class Behaviour : Component
{
    internal bool isEnabled = true;

    public bool enabled
    {
        get { return isEnabled; }
        set
        {
            if (isEnabled == value)
                return;
            isEnabled = value;
            if (go != null)
                Engine.Refresh(go);
        }
    }

    public bool isActiveAndEnabled => isEnabled && go != null && go.inScene && go.activeInHierarchy;
}

public class MonoBehaviour : Behaviour
{
    public Coroutine StartCoroutine(IEnumerator routine)
    {
        if (routine == null || !gameObject.activeInHierarchy)
        {
            Debug.LogError("Coroutine not started: " + (routine == null ? "no routine" : "'" + name + "' is inactive"));
            return null;
        }
        return Engine.StartRoutine(this, routine);
    }

    public void StopAllCoroutines()
    {
        foreach (Coroutine c in Engine.coroutines)
            if (ReferenceEquals(c.owner, this))
                c.done = true;
    }
}
