/*
 * Widens character spacing on a UI text mesh. Each glyph's quad is shifted right by _textSpacing
 * times the glyph's position in the mesh, so the first glyph stays put.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

[AddComponentMenu("UI/Effects/TextSpacing")]
public class TextSpacing : BaseMeshEffect
{
    public float _textSpacing=1;

    public override void ModifyMesh(VertexHelper vh)
    {
        if (!IsActive() || vh.currentVertCount == 0)
        { return; }
        List<UIVertex> verts = new List<UIVertex>();
        vh.GetUIVertexStream(verts);
        //修改点信息 
        int count = vh.currentIndexCount;
      
        UIVertex vertex;
        // The stream holds six vertices per glyph, while the helper stores four per quad. Stream
        // slots 0, 1, 2 and 4 map to quad vertices 0, 1, 2 and 3. Example: i = 10 is glyph 1, slot
        // 4, and is written to vertex 1*4+3 = 7.
        for (int i = 6; i < count; i++)
        {
            vertex = verts[i];
            vertex.position += new Vector3(_textSpacing * (i / 6), 0);//字距 这个可根据需求进行 修改 
            verts[i] = vertex;

            if (i % 6 <= 2)//设置构成四边形的前三个点的信息
            {
                vh.SetUIVertex(vertex, i / 6 * 4 + i % 6);
            }
            if (i % 6 == 4)//设置每一行	构成三角形的最后一个点的信息
            {
                vh.SetUIVertex(vertex, i / 6 * 4 + i % 6 - 1);
            }
        }
    }
}
