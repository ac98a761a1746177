// Stand-in for the Unity engine (UnityEngine): plain data holder for LineRenderer (points in world space).
namespace UnityEngine
{
	/// <summary>
	/// Keeps two fixed points; bounds span them with no line width, unlike Unity.
	/// </summary>
	public class LineRenderer : Renderer
	{
		[SerializeField] private Vector3[] positions = new Vector3[] { Vector3.zero, new Vector3(0f, 0f, 1f) };

		public void SetPosition(int index, Vector3 position)
		{
			positions[index] = position;
		}

		internal override bool GetWorldBounds(out Bounds world)
		{
			Vector3 min = positions[0];
			Vector3 max = positions[0];
			foreach (Vector3 position in positions)
			{
				min = new Vector3(Mathf.Min(min.x, position.x), Mathf.Min(min.y, position.y), Mathf.Min(min.z, position.z));
				max = new Vector3(Mathf.Max(max.x, position.x), Mathf.Max(max.y, position.y), Mathf.Max(max.z, position.z));
			}
			world = new Bounds((min + max) * 0.5f, max - min);
			return true;
		}
	}
}
