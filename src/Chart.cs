/*
 * Draws a fixed yellow quadrilateral on top of the rectangle Unity UI already builds for this
 * graphic, by adding four extra vertices to its mesh.
 */
using UnityEngine;
using UnityEngine.UI;

public class Chart : MaskableGraphic
{
    protected override void OnPopulateMesh(VertexHelper vh)
    {
        // The base call fills the mesh with the graphic's normal rect quad, so the yellow shape is
        // added to it rather than replacing it.
        base.OnPopulateMesh(vh);
        UIVertex[] vertex = new UIVertex[4];
        vertex[0].position = new Vector3(0, 0);
        vertex[0].color = Color.yellow;
        vertex[0].uv0 = new Vector2(0, 0);

        vertex[1].position = new Vector3(0, 10);
        vertex[1].color = Color.yellow;
        vertex[1].uv0 = new Vector2(0, 0);

        vertex[2].position = new Vector3(20, 20);
        vertex[2].color = Color.yellow;
        vertex[2].uv0 = new Vector2(0, 0);

        vertex[3].position = new Vector3(20, 0);
        vertex[3].color = Color.yellow;
        vertex[3].uv0 = new Vector2(0, 0);
        // AddUIVertexQuad joins the vertices as triangles 0-1-2 and 2-3-0, so the four points must
        // run around the shape in order. Their positions are fixed local units and do not follow
        // the rect's size.
        vh.AddUIVertexQuad(vertex);
    }

}
