// Stand-in for the Unity engine (not Unity's code): uGUI (graphics, mesh building, buttons, layout
// groups). Nothing is drawn; state stays in serialized fields so Instantiate copies it.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.UI;

public struct UIVertex
{
    public Vector3 position;
    public Color color;
    public Vector2 uv0;
}

// Vertices and triangle indices, as uGUI's.
public class VertexHelper
{
    readonly List<UIVertex> verts = new List<UIVertex>();
    readonly List<int> indices = new List<int>();
    public int currentVertCount => verts.Count;
    public int currentIndexCount => indices.Count;
    public void Clear() { verts.Clear(); indices.Clear(); }
    public void AddVert(UIVertex v) => verts.Add(v);
    public void AddTriangle(int idx0, int idx1, int idx2) { indices.Add(idx0); indices.Add(idx1); indices.Add(idx2); }
    public void AddUIVertexQuad(UIVertex[] verts)
    {
        int s = currentVertCount;
        for (int i = 0; i < 4; i++) AddVert(verts[i]);
        AddTriangle(s, s + 1, s + 2);
        AddTriangle(s + 2, s + 3, s);
    }
    // One vertex per index, in index order.
    public void GetUIVertexStream(List<UIVertex> stream) { stream.Clear(); foreach (int i in indices) stream.Add(verts[i]); }
    public void PopulateUIVertex(ref UIVertex vertex, int i) => vertex = verts[i];
    public void SetUIVertex(UIVertex vertex, int i) => verts[i] = vertex;
}

public abstract class UIBehaviour : MonoBehaviour
{
    public virtual bool IsActive() => enabled && gameObject.activeInHierarchy;
}

public abstract class Graphic : UIBehaviour
{
    [SerializeField] Color m_Color = Color.white;
    [SerializeField] Material m_Material;
    public virtual Color color { get => m_Color; set => m_Color = value; }
    public virtual Material material { get => m_Material; set => m_Material = value; }
    public RectTransform rectTransform => (RectTransform)transform;
    // The mesh built by the last Canvas.ForceUpdateCanvases (null before).
    public VertexHelper populatedMesh { get; private set; }
    // As uGUI's: clears the mesh and fills the rect with one quad in the graphic's color.
    protected virtual void OnPopulateMesh(VertexHelper vh)
    {
        vh.Clear();
        Rect r = rectTransform.rect;
        var q = new UIVertex[4];
        // uv0 stays zero on all four vertices in this stub. uGUI's base quad gives them the corner
        // UVs (0,0), (0,1), (1,1) and (1,0).
        q[0].position = new Vector3(r.x, r.y);
        q[1].position = new Vector3(r.x, r.y + r.height);
        q[2].position = new Vector3(r.x + r.width, r.y + r.height);
        q[3].position = new Vector3(r.x + r.width, r.y);
        for (int k = 0; k < 4; k++) q[k].color = color;
        vh.AddUIVertexQuad(q);
    }
    internal void Rebuild()
    {
        var vh = new VertexHelper();
        try
        {
            OnPopulateMesh(vh);
            foreach (var e in GetComponents<BaseMeshEffect>()) if (e.enabled) e.ModifyMesh(vh);
        }
        catch (Exception e) { Host.Report(e, GetType().Name + ".OnPopulateMesh"); }
        populatedMesh = vh;
    }
}

public abstract class MaskableGraphic : Graphic { }

public class Text : MaskableGraphic
{
    [SerializeField] string m_Text = "";
    [SerializeField] int m_FontSize = 14;
    public virtual string text { get => m_Text; set => m_Text = value ?? ""; }
    public int fontSize { get => m_FontSize; set => m_FontSize = value; }
    // One quad per character: character i spans x i*fontSize..(i+1)*fontSize, y 0..fontSize.
    protected override void OnPopulateMesh(VertexHelper vh)
    {
        vh.Clear();
        float f = m_FontSize;
        for (int i = 0; i < m_Text.Length; i++)
        {
            var q = new UIVertex[4];
            q[0].position = new Vector3(i * f, 0);
            q[1].position = new Vector3(i * f, f);
            q[2].position = new Vector3((i + 1) * f, f);
            q[3].position = new Vector3((i + 1) * f, 0);
            for (int k = 0; k < 4; k++) q[k].color = color;
            vh.AddUIVertexQuad(q);
        }
    }
}

/// <summary>
/// Image builds the same single quad whatever its sprite. Unity's Image builds its mesh from the
/// sprite and the image type.
/// </summary>
public class Image : MaskableGraphic
{
    [SerializeField] Sprite m_Sprite;
    public Sprite sprite { get => m_Sprite; set => m_Sprite = value; }
}

public class Selectable : UIBehaviour
{
    [SerializeField] bool m_Interactable = true;
    public bool interactable { get => m_Interactable; set => m_Interactable = value; }
}

public class Button : Selectable
{
    [Serializable] public class ButtonClickedEvent : UnityEvent { }
    [SerializeField] ButtonClickedEvent m_OnClick = new ButtonClickedEvent();
    public ButtonClickedEvent onClick { get => m_OnClick; set => m_OnClick = value; }
}

public abstract class BaseMeshEffect : UIBehaviour
{
    public abstract void ModifyMesh(VertexHelper vh);
}

public abstract class LayoutGroup : UIBehaviour { }
public class GridLayoutGroup : LayoutGroup
{
    [SerializeField] Vector2 m_Spacing;
    public Vector2 spacing { get => m_Spacing; set => m_Spacing = value; }
}
public abstract class HorizontalOrVerticalLayoutGroup : LayoutGroup
{
    [SerializeField] float m_Spacing;
    public float spacing { get => m_Spacing; set => m_Spacing = value; }
}
public class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup { }
