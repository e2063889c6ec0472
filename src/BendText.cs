using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Bends a text along an arc, as on a curved banner: a letter in the middle is raised by bend, the
/// ends not at all. The text's half width is measured on the first rebuild and kept, so a new text
/// needs PrepareForRefresh to be measured again.
/// </summary>
[RequireComponent(typeof(Text))]
public class BendText : BaseMeshEffect
{
    [SerializeField]
    private float bend;

    private float halfWidth;

    public void PrepareForRefresh()
    {
        halfWidth = 0;
    }

    public override void ModifyMesh(VertexHelper vh)
    {
        if (!IsActive() || vh.currentVertCount == 0)
            return;

        UIVertex vertex = new UIVertex();
        if (halfWidth <= 0)
        {
            for (int i = 0; i < vh.currentVertCount; i++)
            {
                vh.PopulateUIVertex(ref vertex, i);
                halfWidth = Mathf.Max(halfWidth, Mathf.Abs(vertex.position.x));
            }
            if (halfWidth <= 0)
                return;
        }

        for (int i = 0; i < vh.currentVertCount; i++)
        {
            vh.PopulateUIVertex(ref vertex, i);
            float t = vertex.position.x / halfWidth;
            vertex.position.y += bend * (1 - t * t);
            vh.SetUIVertex(vertex, i);
        }
    }
}
