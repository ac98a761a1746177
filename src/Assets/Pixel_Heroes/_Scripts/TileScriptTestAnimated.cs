/*
 * Turns the tiled sprite mesh into a horizontal sprite-sheet animation, where the sprite holds
 * amountFrames frames side by side. In play mode a coroutine advances currentFrame every
 * updateInterval seconds and rebuilds the mesh so that one frame is shown.
 */
using UnityEngine;
using System.Collections;
using System;

[RequireComponent(typeof(MeshRenderer), typeof(MeshFilter))]
[ExecuteInEditMode]
public class TileScriptTestAnimated : TileScriptTest {

	public float updateInterval;
	public int amountFrames;
	public int currentFrame;

	private void Start()
	{
		if (Application.isPlaying)
			StartCoroutine (updateAnim());
	}

	private IEnumerator updateAnim() {
		while (true) {
			yield return new WaitForSeconds (updateInterval);
			// Wraps back to 0 after the last frame; an amountFrames of zero throws here.
			currentFrame = ++currentFrame % amountFrames;
			updateMesh ();
		}
	}

	protected override void updateMesh() {
		if (mesh)
			DestroyImmediate (mesh);
		mesh = new Mesh ();
		mesh.hideFlags = HideFlags.DontSaveInEditor;

		// Divided by the x scale because the UVs are multiplied by that scale afterwards: with 4
		// frames and scale 2 this is 0.125, and frame 1 then starts at (0 + 0.125) × 2 = 0.25.
		float widthPerFrame = 1f/amountFrames / this.transform.lossyScale.x;

		// Vertex x is divided by the frame count so the quad is one frame wide.
		Vector3[] verts = Array.ConvertAll( sprite.vertices, item => { return new Vector3(item.x/amountFrames, item.y, 0); } );
		int[] tris = Array.ConvertAll( sprite.triangles, item => { return (int)item; });

		Vector2[] uvs = sprite.uv;

		if (canTile) {
			Matrix4x4 scale = Matrix4x4.Scale (transform.lossyScale);
			for (int i = 0; i < uvs.Length; i++) {
				uvs [i] = scale * new Vector4 (uvs [i].x/amountFrames + currentFrame*widthPerFrame, uvs [i].y, 1, 1);
			}
		}

		mesh.vertices = verts;
		mesh.triangles = tris;
		mesh.uv = uvs;

		GetComponent<MeshFilter> ().mesh = mesh;
	}
}
