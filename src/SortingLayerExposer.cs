/*
 * Applies the Inspector sorting layer name and order to this object's MeshRenderer in Awake, and
 * updateSortingOrder stores a new pair and applies it again; the object needs a MeshRenderer.
 */
using UnityEngine;

public class SortingLayerExposer : MonoBehaviour {

	public string sortingName = "GUI";		// e.g. Player
	public int sortingOrder = 9;

	void Awake () {
		gameObject.GetComponent<MeshRenderer> ().sortingLayerName = sortingName;
		gameObject.GetComponent<MeshRenderer> ().sortingOrder = sortingOrder;
	}
	
	// for gui menu on Start() only
	public void updateSortingOrder(string layerName, int sortOrder) {
		sortingName = layerName;
		sortingOrder = sortOrder;
		gameObject.GetComponent<MeshRenderer> ().sortingLayerName = sortingName;
		gameObject.GetComponent<MeshRenderer> ().sortingOrder = sortingOrder;
	}
}
