/*
 * Tints this object's renderer material with one of two inspector colors, picked by whether the
 * caller passes local or remote.
 */
using UnityEngine;

public class SetRendererColor : MonoBehaviour {
    [SerializeField]
    private Color remoteColor;
    [SerializeField]
    private Color localColor;

    [SerializeField]
    private string colorParamName = "_Color";

    public void SetColor(bool isLocal) {
        GetComponent<Renderer>().material.SetColor(colorParamName,isLocal ? localColor : remoteColor);
    }
}
