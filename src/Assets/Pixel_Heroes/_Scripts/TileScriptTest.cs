/*
 * Builds a mesh from the assigned sprite's own vertices, triangles and UVs and draws it through
 * the MeshRenderer, in the editor as well as in play mode. OnEnable copies the sprite texture into
 * a MaterialPropertyBlock as _MainTex and then calls updateMesh, which subclasses override. When
 * canTile is set, the UVs grow with the object's world scale instead of staying 0 to 1.
 */
using UnityEngine;
using System;

[ExecuteInEditMode]
[RequireComponent(typeof(MeshRenderer), typeof(MeshFilter))]
public class TileScriptTest : MonoBehaviour {

	public int id;
	public Sprite sprite;
	protected MeshRenderer spRenderer;
	protected Mesh mesh;
	protected MaterialPropertyBlock block;
	public bool canTile = true;

	private void OnEnable() {
		spRenderer = GetComponent<MeshRenderer> ();

		block = new MaterialPropertyBlock ();
		spRenderer.GetPropertyBlock (block);

		setProperties (block);

		spRenderer.SetPropertyBlock (block);

		updateMesh ();
	}

	protected void setProperties(MaterialPropertyBlock block) {
		block.SetTexture ("_MainTex", sprite.texture);
	}


	
	protected virtual void updateMesh() {

		// Each rebuild replaces the previous mesh, so the old one is destroyed first; the new one
		// is flagged not to be saved in the scene.
		if (mesh)
			DestroyImmediate (mesh);
		mesh = new Mesh ();
		mesh.hideFlags = HideFlags.DontSaveInEditor;
		Vector3[] verts = Array.ConvertAll( sprite.vertices, item => { return new Vector3(item.x, item.y, 0); } );
		int[] tris = Array.ConvertAll( sprite.triangles, item => { return (int)item; });

		Vector2[] uvs = sprite.uv;

		if (canTile) {
			// Multiplies (u, v, 1, 1) by the lossy scale, so on an object scaled 3 by 2 a UV of
			// (1, 1) becomes (3, 2).
			Matrix4x4 scale = Matrix4x4.Scale (transform.lossyScale);
			for (int i = 0; i < uvs.Length; i++) {
				uvs [i] = scale * new Vector4 (uvs [i].x, uvs [i].y, 1, 1);
			}
		}

		mesh.vertices = verts;
		mesh.triangles = tris;
		mesh.uv = uvs;

		GetComponent<MeshFilter> ().mesh = mesh;
	}

}
