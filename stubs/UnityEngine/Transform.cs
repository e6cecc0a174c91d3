// Stand-in for the Unity engine: Transform and RectTransform (a plain tree; world position is the sum of local positions).
using System.Collections.Generic;

namespace UnityEngine;

public class Transform : Component
{
    internal Transform parentTransform;
    internal readonly List<Transform> children = new List<Transform>();

    public Vector3 localPosition { get; set; }
    public Quaternion localRotation { get; set; } = Quaternion.identity;
    public Vector3 localScale { get; set; } = Vector3.one;

    public Vector3 position
    {
        get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
        set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
    }

    public Quaternion rotation
    {
        get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
        set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
    }

    public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
    public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }

    public Transform parent { get { return parentTransform; } set { SetParent(value, true); } }

    public void SetParent(Transform p) { SetParent(p, true); }

    public void SetParent(Transform p, bool worldPositionStays)
    {
        if (ReferenceEquals(p, null) || p.destroyed)
            p = null;
        for (Transform t = p; t != null; t = t.parentTransform)
        {
            if (t == this)
            {
                Debug.LogError("SetParent: " + name + " can't be its own ancestor");
                return;
            }
        }
        Vector3 pos = position;
        Quaternion rot = rotation;
        Detach();
        parentTransform = p;
        if (p != null)
            p.children.Add(this);
        // Only position and rotation are restored here, while Unity's SetParent with
        // worldPositionStays also changes localScale to keep the world scale.
        if (worldPositionStays)
        {
            position = pos;
            rotation = rot;
        }
        Engine.Refresh(gameObject);
    }

    internal void Detach()
    {
        if (parentTransform != null)
            parentTransform.children.Remove(this);
        parentTransform = null;
    }

    public int childCount => children.Count;
    public Transform GetChild(int index) => children[index];

    public int GetSiblingIndex() => parentTransform != null ? parentTransform.children.IndexOf(this) : Engine.Roots.IndexOf(gameObject);

    public void SetSiblingIndex(int index)
    {
        // A root object keeps its place in this stub, while Unity also reorders root objects in
        // the scene.
        if (parentTransform == null)
            return;
        List<Transform> list = parentTransform.children;
        list.Remove(this);
        list.Insert(Mathf.Clamp(index, 0, list.Count), this);
    }

    public void SetAsLastSibling() { SetSiblingIndex(int.MaxValue); }

    // A direct child by name.
    public Transform Find(string n) => children.Find(c => c.name == n);

    public Transform FindChild(string n) => Find(n);

    internal virtual void CopyFrom(Transform o)
    {
        localPosition = o.localPosition;
        localRotation = o.localRotation;
        localScale = o.localScale;
    }
}

public class RectTransform : Transform
{
    public Vector2 anchorMax { get; set; } = new Vector2(0.5f, 0.5f);
    public Vector2 sizeDelta { get; set; } = new Vector2(100f, 100f);

    internal override void CopyFrom(Transform o)
    {
        base.CopyFrom(o);
        var r = o as RectTransform;
        if (r == null)
            return;
        anchorMax = r.anchorMax;
        sizeDelta = r.sizeDelta;
    }
}
