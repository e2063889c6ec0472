/*
 * Gives a UILabel its own copy of the bend material and, on each render callback, writes a _Bend
 * vector built from the bend amount and the camera-relative offset.
 */
using UnityEngine;

public class UIBenderController : MonoBehaviour
{
    [SerializeField]
    private float bend;

    [SerializeField]
    private Material bendMaterial;

    private Transform rootTransform;

    private Transform cameraTransform;

    private void Start()
    {
        var label = GetComponent<UILabel>();
        // Instantiate copies the material, so writing _Bend does not change the shared asset.
        label.material = Instantiate(bendMaterial);
        label.onRender += OnRenderMaterial;

        this.rootTransform = label.root.transform;
        this.cameraTransform = label.anchorCamera.transform;
    }

    private void OnRenderMaterial(Material mat)
    {
        if(rootTransform == null || cameraTransform == null)
        {
            return;
        }
        // Divides by the root's x scale: a (200, 100, 0) offset at root scale 0.5 gives (400, 200,
        // 0), so _Bend becomes (bend, 400, 200, 0).
        Vector3 offset = (transform.position - cameraTransform.position) * (1f / rootTransform.localScale.x);
        Vector4 bend = new Vector4(this.bend, offset.x, offset.y, 0.0f);
        mat.SetVector("_Bend", bend);
    }
}
