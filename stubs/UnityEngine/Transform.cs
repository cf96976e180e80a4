// Stand-in for the Unity engine (not Unity's code): Transform and RectTransform. World position is
// the parent's position plus localPosition (parent rotation and scale are not applied to it).
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public class Transform : Component
{
    internal Transform parentT;
    internal readonly List<Transform> children = new List<Transform>();
    internal Vector3 localPos, scale = new Vector3(1, 1, 1);
    internal Quaternion localRot = Quaternion.identity;

    public Transform parent { get => parentT; set => SetParent(value); }
    public void SetParent(Transform parent) => SetParent(parent, true);
    public void SetParent(Transform parent, bool worldPositionStays)
    {
        if (ReferenceEquals(parent, parentT)) return;
        for (var t = parent; t is not null; t = t.parentT) if (ReferenceEquals(t, this)) return; // no cycles
        Vector3 wp = position; Quaternion wr = rotation;
        parentT?.children.Remove(this);
        parentT = parent;
        if (parent is not null) parent.children.Add(this);
        else { Host.objects.Remove(go); Host.objects.Add(go); }
        if (worldPositionStays) { position = wp; rotation = wr; }
        Host.AwakeTree(go);
    }
    internal Transform root => parentT is null ? this : parentT.root;

    public Vector3 localPosition { get => localPos; set => localPos = value; }
    public Vector3 position
    {
        get => parentT is null ? localPos : parentT.position + localPos;
        set => localPos = parentT is null ? value : value - parentT.position;
    }
    public Quaternion localRotation { get => localRot; set => localRot = value; }
    public Quaternion rotation
    {
        get => parentT is null ? localRot : parentT.rotation * localRot;
        set => localRot = parentT is null ? value : Quaternion.Inverse(parentT.rotation) * value;
    }
    public Vector3 localScale { get => scale; set => scale = value; }
    public void Rotate(Vector3 eulers) => localRot = (localRot * Quaternion.Euler(eulers)).Normalized();

    public int childCount => children.Count;
    public Transform GetChild(int index) => children[index];
    // Child by name (inactive ones too); "a/b" walks down.
    public Transform Find(string n)
    {
        Transform t = this;
        foreach (var part in n.Split('/'))
            if ((t = t.children.FirstOrDefault(c => c.name == part)) is null) return null;
        return t;
    }

    public int GetSiblingIndex() => parentT is not null ? parentT.children.IndexOf(this) : Host.SceneRoots().IndexOf(go);
    public void SetAsFirstSibling() => MoveTo(true);
    public void SetAsLastSibling() => MoveTo(false);
    void MoveTo(bool first)
    {
        var list = parentT is not null ? parentT.children : null;
        if (list is null) { Host.objects.Remove(go); Host.objects.Insert(first ? 0 : Host.objects.Count, go); return; }
        list.Remove(this);
        list.Insert(first ? 0 : list.Count, this);
    }

    internal virtual void CopyFrom(Transform s) { localPos = s.localPos; localRot = s.localRot; scale = s.scale; }
}

// Pivot at the centre, anchors together: rect is (-w/2, -h/2, w, h) from sizeDelta.
public sealed class RectTransform : Transform
{
    Vector2 size = new Vector2(100, 100);
    public Vector2 sizeDelta { get => size; set => size = value; }
    public Rect rect => new Rect(-size.x / 2, -size.y / 2, size.x, size.y);
    /// <summary>
    /// Setting offsetMax below changes only sizeDelta. Unity keeps offsetMin fixed, so with the
    /// centre pivot it also moves anchoredPosition by half the change. For example, raising
    /// offsetMax.x by 10 here grows sizeDelta.x by 10 and also moves the left edge 5 to the left,
    /// where Unity would leave that edge in place.
    /// </summary>
    public Vector2 anchoredPosition
    {
        get => new Vector2(localPos.x, localPos.y);
        set => localPos = new Vector3(value.x, value.y, localPos.z);
    }
    // Setting it adds the change to sizeDelta (the position is left as it is).
    public Vector2 offsetMax { get => anchoredPosition + size / 2; set => size += value - offsetMax; }
    internal override void CopyFrom(Transform s) { base.CopyFrom(s); if (s is RectTransform r) size = r.size; }
}
