// Stand-in for the Unity engine: the base Object ("destroyed equals null"), Destroy, Instantiate, attributes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine;

public class Object
{
    static int lastId;
    int id = ++lastId;
    string objectName = "";
    internal bool destroyed;
    internal bool dying;

    public virtual string name { get { return objectName; } set { objectName = value; } }
    public override string ToString() => name + " (" + GetType().FullName + ")";
    public override bool Equals(object other) => other is Object o ? this == o : other == null && destroyed;
    public override int GetHashCode() => id;

    static bool Dead(Object o) => ReferenceEquals(o, null) || o.destroyed;
    public static bool operator ==(Object a, Object b) => Dead(a) || Dead(b) ? Dead(a) && Dead(b) : ReferenceEquals(a, b);
    public static bool operator !=(Object a, Object b) => !(a == b);
    public static implicit operator bool(Object o) => !Dead(o);

    public static void Destroy(Object obj)
    {
        if (Dead(obj) || obj.dying)
            return;
        obj.dying = true;
        // The object goes at once, its children and components with it, and compares equal to null
        // on the very next line, whereas Unity waits until the end of the current frame before it
        // destroys anything.
        obj.DestroyNow();
    }

    internal virtual void DestroyNow() { destroyed = true; }

    // Scene loading unloads only what the last scene load brought, so there is nothing to keep.
    public static void DontDestroyOnLoad(Object target) { }

    public static T Instantiate<T>(T original) where T : Object => (T)Clone(original);

    static Object Clone(Object original)
    {
        if (Dead(original))
            throw new ArgumentException("The Object you want to instantiate is null.");
        // Only a GameObject can be cloned here, whereas Unity also accepts a component, clones its
        // whole GameObject and returns the copy's matching component.
        GameObject source = original as GameObject;
        var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
        GameObject root = CloneTree(source, map);
        foreach (var pair in map)
            if (pair.Key is Component && !(pair.Key is Transform))
                CopyFields((Component)pair.Key, (Component)pair.Value, map);
        root.name = source.name + "(Clone)";
        Engine.Enter(root);
        Engine.Refresh(root);
        return root;
    }

    static GameObject CloneTree(GameObject source, Dictionary<object, object> map)
    {
        var copy = new GameObject(source.name, false);
        copy.active = source.active;
        copy.transform.CopyFrom(source.transform);
        map[source] = copy;
        map[source.transform] = copy.transform;
        foreach (Component c in source.components)
        {
            if (c is Transform)
                continue;
            var n = (Component)Activator.CreateInstance(c.GetType(), true);
            n.go = copy;
            if (c is Behaviour)
                ((Behaviour)n).isEnabled = ((Behaviour)c).isEnabled;
            copy.components.Add(n);
            map[c] = n;
        }
        foreach (Transform child in source.transform.children)
        {
            GameObject cc = CloneTree(child.gameObject, map);
            cc.transform.parentTransform = copy.transform;
            copy.transform.children.Add(cc.transform);
        }
        return copy;
    }

    // Copies what Unity would serialize: public fields of serializable types.
    static void CopyFields(Component from, Component to, Dictionary<object, object> map)
    {
        for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
        {
            foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                // Private fields are never copied, though Unity also serializes a private field
                // marked with SerializeField.
                if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false) || !f.IsPublic || !Serializable(f.FieldType))
                    continue;
                f.SetValue(to, CopyValue(f.GetValue(from), map));
            }
        }
    }

    static bool Serializable(Type t)
    {
        if (t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || typeof(UnityEventBase).IsAssignableFrom(t))
            return true;
        if (t.IsArray)
            return t.GetArrayRank() == 1 && Serializable(t.GetElementType());
        if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            return Serializable(t.GetGenericArguments()[0]);
        return t.IsClass && !t.IsAbstract && t.IsDefined(typeof(SerializableAttribute), false)
            && !typeof(Delegate).IsAssignableFrom(t) && !(t.Namespace ?? "").StartsWith("System");
    }

    static object CopyValue(object v, Dictionary<object, object> map)
    {
        if (v == null)
            return null;
        if (v is Object)
        {
            object m;
            return map.TryGetValue(v, out m) ? m : v;
        }
        // The copy gets a new, empty event, so listeners set on the original are lost, whereas
        // Unity carries the persistent listeners over to the clone.
        if (v is UnityEventBase)
            return Activator.CreateInstance(v.GetType(), true);
        if (v is Array)
        {
            var a = (Array)v;
            Array n = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
            for (int i = 0; i < a.Length; i++)
                n.SetValue(CopyValue(a.GetValue(i), map), i);
            return n;
        }
        if (v is IList && v.GetType().IsGenericType)
        {
            var n = (IList)Activator.CreateInstance(v.GetType());
            foreach (object x in (IList)v)
                n.Add(CopyValue(x, map));
            return n;
        }
        return v;
    }
}

[AttributeUsage(AttributeTargets.Field)]
public sealed class HideInInspector : Attribute { }
