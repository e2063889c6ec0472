using UnityEngine;

/// <summary>
/// One unit model inside the titan's unit bundle: which unit it shows (modelID is the unit ID),
/// its mesh, its clips and an optional attached visual. A swallowed unit's model shrinks;
/// ResetScale puts back the scale it was made with.
/// </summary>
public class ModelInfo : MonoBehaviour
{
    public int modelID;
    public Renderer mesh;
    public Animation animation;
    public GenericUnitVisual genericUnitVisual;
    /// <summary>
    /// Scale of the model when it stands in a menu rather than on a lane.
    /// </summary>
    public float menuScaleFactor = 1f;

    private Vector3 initialScale = Vector3.one;

    void Awake()
    {
        initialScale = transform.localScale;
    }

    /// <summary>
    /// Readies the model for a menu camera: every renderer below it draws with the given shader.
    /// </summary>
    public void InitForUI(Shader shader)
    {
        foreach (Renderer renderer in GetComponentsInChildren<Renderer>(true))
        {
            foreach (Material material in renderer.materials)
            {
                material.shader = shader;
            }
        }
    }

    public void ResetScale()
    {
        Go.killAllTweensWithTarget(transform);
        transform.localScale = initialScale;
    }

    public void ResetScaleWithEasing()
    {
        Go.killAllTweensWithTarget(transform);
        Go.to(transform, 0.3f, new GoTweenConfig().scale(initialScale).setEaseType(GoEaseType.BackOut));
    }
}
