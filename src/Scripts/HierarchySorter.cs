/*
 * Groups the scene's root objects under one child per category, as an editor helper.
 * CreateSubcategories must run first, because SortObjects parents objects to each category's
 * correspondingCategory.
 */
using UnityEngine;

// this class is ON USE ONLY when it is supposed to group all objects inside a scene
[ExecuteInEditMode]
public class HierarchySorter : MonoBehaviour {

	[System.Serializable]
	public struct Categories {
		public string name;
		public string[] tags;
		public LayerMask layers;
		[HideInInspector]
		public Transform correspondingCategory;
	}

	public Categories[] categories;

	// Use this for initialization
	void Start () {
	
	}

	public void CreateSubcategories(){
		for (int i = 0; i < categories.Length; i++) {
			// correspondingCategory is assigned only when the child is created in this call; an
			// existing child leaves it as it was.
			if (transform.FindChild(categories[i].name) == null) {
				GameObject c = new GameObject();
				c.name = categories [i].name;
				c.transform.parent = transform;
				c.transform.localPosition = Vector3.zero;
				categories [i].correspondingCategory = c.transform;
			}
		}
	}

	public void SortObjects(){
		GameObject[] objects = (GameObject[])FindObjectsOfType (typeof(GameObject));

		foreach (GameObject obj in objects) {
			// Only root objects are moved, and the sorter itself is skipped.
			if (obj.transform.parent != null || obj == gameObject)
				continue;
			// Categories are checked in array order, and the first match by layer or tag wins.
			foreach (Categories c in categories) {
				if (IsInLayerMask (obj, c.layers) || HasTag (obj, c.tags)) {
					obj.transform.parent = c.correspondingCategory;
					break;
				}
			}
		}
	}

	bool HasTag(GameObject obj, string[] tags){
		foreach (string tag in tags) {
			if (tag == obj.tag) {
				return true;
			}
		}
		return false;
	}

	bool IsInLayerMask (GameObject obj, LayerMask layerMask){
		// Converts the layer number to its mask bit, so layer 8 becomes 256 and matches a mask
		// that includes that bit.
		int layer = 1 << obj.layer;
		if((layerMask.value & layer) > 0) {
			return true;
		}
		return false;
	}
}
