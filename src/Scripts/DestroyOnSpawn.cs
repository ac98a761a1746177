using UnityEngine;

[ExecuteInEditMode]
public class DestroyOnSpawn : MonoBehaviour {
	// Use this for initialization
	void Start () {
		// ExecuteInEditMode also runs this in the editor, where only DestroyImmediate is allowed.
		DestroyImmediate (gameObject);
	}
}
