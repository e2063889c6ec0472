/*
 * At Start, writes one inspector color into a named color property of this object's renderer
 * material.
 */
using UnityEngine;

public class SetUnitShaderParamOnStart : MonoBehaviour {
    [SerializeField]
    private string paramName;
    [SerializeField]
    private Color color = Color.white;

    private void Start() {
        GetComponent<Renderer>().material.SetColor(paramName, color);
    }
}
