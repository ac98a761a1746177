/*
 * Floating text that rises one unit per second and loses alpha at one per second, so it fades out
 * in about a second.
 */
using UnityEngine;

public class HoverText : MonoBehaviour {
	public Color color;
	public string text;
	private TextMesh[] meshes;

	public void Start(){
		int c = 0;
		meshes = new TextMesh[5];
		foreach (Transform t in transform) {
			TextMesh m = t.gameObject.GetComponent<TextMesh> ();
			if (m) {
				m.text = text;
				meshes [c] = m;
				// Only the first TextMesh child gets the chosen color; the others keep their own
				// color and just fade.
				if (c == 0) {
					m.color = color;
				}
				c++;
			}
		}
	}

	public void Update(){
		transform.position = new Vector3 (transform.position.x, transform.position.y + 1.0f * Time.deltaTime, transform.position.z);
		for (int i = 0; i < 5; i++) {
			meshes [i].color = new Color(meshes[i].color.r, meshes[i].color.g, meshes[i].color.b, meshes[i].color.a - 1.0f*Time.deltaTime);
		}
	}
}
