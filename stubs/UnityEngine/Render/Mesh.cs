// Stand-in for the Unity engine (UnityEngine): plain data holders for Mesh, MeshFilter and MeshRenderer.
namespace UnityEngine
{
	public sealed class Mesh : Object
	{
		private Vector3[] meshVertices = new Vector3[0];

		/// <summary>
		/// Unlike Unity, setting triangles neither checks indices nor updates bounds.
		/// </summary>
		public int[] triangles { get; set; } = new int[0];
		public Vector2[] uv { get; set; } = new Vector2[0];
		public Bounds bounds { get; private set; }

		public Vector3[] vertices
		{
			get { return (Vector3[])meshVertices.Clone(); }
			set
			{
				meshVertices = (Vector3[])value.Clone();
				// Recomputes bounds here; Unity does so on triangles, not vertices.
				RecalculateBounds();
			}
		}

		public void RecalculateBounds()
		{
			if (meshVertices.Length == 0)
			{
				bounds = new Bounds(Vector3.zero, Vector3.zero);
				return;
			}
			Vector3 min = meshVertices[0];
			Vector3 max = meshVertices[0];
			foreach (Vector3 vertex in meshVertices)
			{
				min = new Vector3(Mathf.Min(min.x, vertex.x), Mathf.Min(min.y, vertex.y), Mathf.Min(min.z, vertex.z));
				max = new Vector3(Mathf.Max(max.x, vertex.x), Mathf.Max(max.y, vertex.y), Mathf.Max(max.z, vertex.z));
			}
			bounds = new Bounds((min + max) * 0.5f, max - min);
		}
	}

	public sealed class MeshFilter : Component
	{
		[field: SerializeField] public Mesh mesh { get; set; }
	}

	public class MeshRenderer : Renderer
	{
		internal override bool GetWorldBounds(out Bounds world)
		{
			MeshFilter filter = GetComponent<MeshFilter>();
			if (filter == null || filter.mesh == null)
			{
				return base.GetWorldBounds(out world);
			}
			world = ToWorld(filter.mesh.bounds);
			return true;
		}
	}
}
