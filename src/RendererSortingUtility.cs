/*
 * Applies a sorting layer and order to this object's renderer, in edit mode too, on Awake, on
 * inspector changes and on each setter call.
 */
using UnityEngine;

[ExecuteInEditMode]
public class RendererSortingUtility : MonoBehaviour {

	[SerializeField] private int sortingOrder;
	[SerializeField] private string sortingLayer = string.Empty;

	void Awake () {
		Set();
	}

	void OnValidate () {
		Set();
	}

	public void SetSortingLayer(string layerName){
		sortingLayer = layerName;
		Set();
	}

	public void SetSortingOrder(int order){
		sortingOrder = order;
		Set();
	}

	/// <summary>
	/// Writes both values together, so either setter also reapplies the other stored value.
	/// </summary>
	void Set () {
		GetComponent<Renderer>().sortingLayerName = sortingLayer;
		GetComponent<Renderer>().sortingOrder = sortingOrder;
	}
}
