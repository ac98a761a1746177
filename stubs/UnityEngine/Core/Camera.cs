// Stand-in for the Unity engine (UnityEngine): Camera, an orthographic view over the whole screen (no perspective).
namespace UnityEngine
{
	public sealed class Camera : Behaviour
	{
		[field: SerializeField]
		public bool orthographic { get; set; } = true;
		[field: SerializeField]
		public float orthographicSize { get; set; } = 5f;

		// The first enabled camera on an active object tagged "MainCamera".
		public static Camera main
		{
			get
			{
				foreach (Camera camera in FindObjectsOfType<Camera>())
				{
					if (camera.enabled && camera.CompareTag("MainCamera"))
						return camera;
				}
				return null;
			}
		}

		public float aspect { get { return (float)Screen.width / Screen.height; } }

		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 offset = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			return new Vector3((offset.x / (orthographicSize * aspect) + 1f) * 0.5f, (offset.y / orthographicSize + 1f) * 0.5f, offset.z);
		}
	}
}
