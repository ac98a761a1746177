// Stand-in for the Unity engine (UnityEngine): a circle collider; its radius grows with the larger of the x and y scale.
namespace UnityEngine
{
	public class CircleCollider2D : Collider2D
	{
		[SerializeField]
		private float m_Radius = 0.5f;

		internal override float WorldRadius
		{
			get
			{
				Vector3 scale = transform.lossyScale;
				return Mathf.Abs(m_Radius) * Mathf.Max(Mathf.Abs(scale.x), Mathf.Abs(scale.y));
			}
		}

		internal override Vector2 WorldHalfSize
		{
			get
			{
				float r = WorldRadius;
				return new Vector2(r, r);
			}
		}
	}
}
