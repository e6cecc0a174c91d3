// Stand-in for the Unity engine: the frame loop, lifecycle calls, coroutines, game time and the prefab builder for hosts and tests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;

namespace UnityEngine;

public static class Engine
{
    internal static readonly List<GameObject> objects = new List<GameObject>();
    internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
    static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

    // The root objects in the scene, in creation order.
    public static List<GameObject> Roots => objects.FindAll(g => g.transform.parentTransform == null);

    // Each frame: pending Start calls, Update on every active enabled behaviour, then coroutines.
    public static void RunFrames(int count = 1)
    {
        for (int i = 0; i < count; i++)
        {
            Time.frameCount++;
            foreach (Behaviour b in Behaviours())
            {
                if (b.started || !b.awoken || !b.isEnabled || b.destroyed || !b.gameObject.activeInHierarchy)
                    continue;
                b.started = true;
                object r = Call(b, "Start");
                if (r is IEnumerator && b is MonoBehaviour)
                    ((MonoBehaviour)b).StartCoroutine((IEnumerator)r);
            }
            foreach (Behaviour b in Behaviours())
                if (b.started && b.isEnabled && !b.destroyed && b.gameObject.activeInHierarchy)
                    Call(b, "Update");
            foreach (Coroutine c in coroutines.ToArray())
                if (!c.done && Ready(c))
                    Step(c);
            coroutines.RemoveAll(c => c.done);
        }
    }

    // Runs frames until no coroutine, Start call or web request is waiting; false when maxFrames was hit.
    // A web request in flight is waited for (up to 10 s) before the next frame, as if it came back at once.
    public static bool RunUntilIdle(int maxFrames = 3000)
    {
        for (int i = 0; i < maxFrames; i++)
        {
            if (Idle())
                return true;
            SpinWait.SpinUntil(() => WWW.inFlight == 0, 10000);
            RunFrames(1);
        }
        return Idle();
    }

    static bool Idle()
    {
        if (WWW.inFlight > 0 || coroutines.Exists(c => !c.done))
            return false;
        foreach (Behaviour b in Behaviours())
            if (!b.started && b.awoken && b.isEnabled && b.gameObject.activeInHierarchy)
                return false;
        return true;
    }

    static List<Behaviour> Behaviours()
    {
        var list = new List<Behaviour>();
        foreach (GameObject g in objects.ToArray())
            foreach (Component c in g.components)
                if (c is Behaviour)
                    list.Add((Behaviour)c);
        return list;
    }

    internal static void Enter(GameObject g)
    {
        if (!g.inScene)
        {
            g.inScene = true;
            objects.Add(g);
        }
        foreach (Transform child in g.transform.children)
            Enter(child.gameObject);
    }

    internal static void Leave(GameObject g)
    {
        g.inScene = false;
        objects.Remove(g);
        foreach (Transform child in g.transform.children)
            Leave(child.gameObject);
    }

    // Brings the lifecycle of g and its children up to date: Awake once the object is active in
    // the scene, then OnEnable/OnDisable as the component turns on or off.
    internal static void Refresh(GameObject g)
    {
        if (g.destroyed)
            return;
        foreach (Component c in g.components.ToArray())
        {
            if (c is Transform || c.destroyed)
                continue;
            if (!c.awoken && g.inScene && g.activeInHierarchy)
            {
                c.awoken = true;
                Call(c, "Awake");
            }
            bool on = c.awoken && !c.destroyed && g.inScene && g.activeInHierarchy && (!(c is Behaviour) || ((Behaviour)c).isEnabled);
            if (on != c.enabledCalled)
            {
                c.enabledCalled = on;
                Call(c, on ? "OnEnable" : "OnDisable");
            }
        }
        foreach (Transform child in g.transform.children.ToArray())
            Refresh(child.gameObject);
    }

    // Calls a parameterless method by name, private or public, declared here or in a base class.
    internal static object Call(object target, string name)
    {
        MethodInfo m;
        Type type = target.GetType();
        if (!methods.TryGetValue((type, name), out m))
        {
            for (Type t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
            methods[(type, name)] = m;
        }
        return m == null ? null : Invoke(m, target, null);
    }

    // An exception in a script is logged and the frame goes on, as in Unity.
    internal static object Invoke(MethodInfo m, object target, object[] args)
    {
        try
        {
            return m.Invoke(target, args);
        }
        catch (TargetInvocationException e)
        {
            Debug.LogException(e.InnerException);
            return null;
        }
    }

    internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine)
    {
        var c = new Coroutine { owner = owner, routine = routine };
        coroutines.Add(c);
        Step(c);
        return c;
    }

    static bool Ready(Coroutine c)
    {
        if (!ReferenceEquals(c.owner, null) && (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy))
        {
            c.done = true;
            return false;
        }
        if (c.frame == Time.frameCount)
            return false;
        if (c.wait is WaitForSeconds)
            return Time.time + 1e-4f >= c.resumeAt;
        if (c.wait is WWW)
            return ((WWW)c.wait).isDone;
        return true;
    }

    static void Step(Coroutine c)
    {
        bool more;
        try
        {
            more = c.routine.MoveNext();
        }
        catch (Exception ex)
        {
            Debug.LogException(ex);
            more = false;
        }
        if (!more)
        {
            c.done = true;
            return;
        }
        object y = c.routine.Current;
        c.wait = y;
        c.frame = Time.frameCount;
        if (y is WaitForSeconds)
            c.resumeAt = Time.time + ((WaitForSeconds)y).seconds;
    }
}

public static class Time
{
    public static int frameCount { get; internal set; }
    public static float deltaTime => 0.1f;
    public static float time => (float)(frameCount * 0.1);
}

public sealed class WaitForSeconds
{
    internal readonly float seconds;
    public WaitForSeconds(float seconds) { this.seconds = seconds; }
}

public sealed class Coroutine
{
    internal MonoBehaviour owner;
    internal IEnumerator routine;
    internal object wait;
    internal int frame;
    internal float resumeAt;
    internal bool done;
}

// Builds prefab assets for hosts and tests: not in the scene, no lifecycle until instantiated.
public static class Prefab
{
    public static GameObject Build<T>(string name) where T : Component => Build(name, typeof(T));

    public static GameObject Build(string name, params Type[] components)
    {
        var go = new GameObject(name, false);
        foreach (Type t in components)
            Fill(go.AddComponent(t), 0);
        return go;
    }

    // Every unset public field of an engine type gets a child named after the field carrying
    // that component (a Button with its "Text" child), the way a prefab arrives with its
    // references set; an unset array arrives empty.
    static void Fill(Component c, int depth)
    {
        if (depth >= 3)
            return;
        foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
        {
            Type ft = f.FieldType;
            if (ft.IsArray && f.GetValue(c) == null)
            {
                f.SetValue(c, Array.CreateInstance(ft.GetElementType(), 0));
                continue;
            }
            bool engineType = ft == typeof(GameObject) || (typeof(Component).IsAssignableFrom(ft) && !ft.IsAbstract
                && ft != typeof(Component) && ft != typeof(Behaviour) && ft != typeof(MonoBehaviour));
            if (!engineType || f.IsInitOnly || (f.DeclaringType.Namespace ?? "").StartsWith("UnityEngine") || !ReferenceEquals(f.GetValue(c), null))
                continue;
            var child = new GameObject(f.Name, false);
            child.transform.SetParent(c.transform, false);
            if (ft == typeof(GameObject))
                f.SetValue(c, child);
            else if (typeof(Transform).IsAssignableFrom(ft))
                f.SetValue(c, child.transform);
            else
            {
                Component added = child.AddComponent(ft);
                f.SetValue(c, added);
                if (added is UnityEngine.UI.Button)
                    new GameObject("Text", false).AddComponent<UnityEngine.UI.Text>().transform.SetParent(child.transform, false);
                Fill(added, depth + 1);
            }
        }
    }
}
