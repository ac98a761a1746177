using UnityEngine;

public class BarrierTextureAusmacher : MonoBehaviour {
	// Use this for initialization
	void Start () {
		// Hides only the mesh; the object and its colliders stay active.
		GetComponent<MeshRenderer> ().enabled = false;
	}
}
