using UnityEngine;

public class UnparentOnStart : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
        // The object moves to the scene root and keeps its world position, but no longer follows
        // its former parent.
        transform.SetParent(null);
	}
}
