using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Draws a mesh in place of the quad of the RawImage beside it (a twirl or a trail with a scrolling
/// shader): the mesh's triangles, with its uv and its uv2 (the scroll speed). The triangles are read
/// from the mesh once and kept; PrepareForRefresh lets the next rebuild read them again.
/// </summary>
[RequireComponent(typeof(RawImage))]
public class MeshUIComponent : BaseMeshEffect
{
    public Mesh sourceMesh;

    /// <summary>
    /// What the RawImage shows instead on a low-end device, where the mesh is not drawn.
    /// </summary>
    public Texture lowEndTexture;

    public bool constantScrollSpeed;

    private List<UIVertex> vertices;

    public void SetSourceMesh(Mesh mesh)
    {
        sourceMesh = mesh;
    }

    public void PrepareForRefresh()
    {
        vertices = null;
    }

    public override void ModifyMesh(VertexHelper vh)
    {
        if (!IsActive() || sourceMesh == null)
            return;

        if (vertices == null)
        {
            Vector3[] positions = sourceMesh.vertices;
            Vector2[] uv = sourceMesh.uv;
            Vector2[] uv2 = sourceMesh.uv2;
            vertices = new List<UIVertex>();
            foreach (int i in sourceMesh.triangles)
            {
                vertices.Add(new UIVertex
                {
                    position = positions[i],
                    color = graphic.color,
                    uv0 = i < uv.Length ? uv[i] : Vector2.zero,
                    uv1 = i < uv2.Length ? uv2[i] : Vector2.zero
                });
            }
        }

        vh.Clear();
        vh.AddUIVertexTriangleStream(vertices);
    }
}
