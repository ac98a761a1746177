// Stand-in for the Unity engine (UnityEngine): Camera, an orthographic view over the whole screen (no perspective).
namespace UnityEngine
{
	public sealed class Camera : Behaviour
	{
		[field: SerializeField]
		public bool orthographic { get; set; } = true;
		[field: SerializeField]
		public float orthographicSize { get; set; } = 5f;
		[field: SerializeField]
		public Color backgroundColor { get; set; } = new Color(0.19f, 0.3f, 0.47f, 0f);
		[field: SerializeField]
		public int cullingMask { get; set; } = -1;
		[field: SerializeField]
		public float depth { get; set; }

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
		public int pixelWidth { get { return Screen.width; } }
		public int pixelHeight { get { return Screen.height; } }

		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			Vector3 offset = new Vector3((position.x * 2f - 1f) * orthographicSize * aspect, (position.y * 2f - 1f) * orthographicSize, position.z);
			return transform.position + transform.rotation * offset;
		}

		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 offset = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			return new Vector3((offset.x / (orthographicSize * aspect) + 1f) * 0.5f, (offset.y / orthographicSize + 1f) * 0.5f, offset.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			return ViewportToWorldPoint(new Vector3(position.x / pixelWidth, position.y / pixelHeight, position.z));
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 viewport = WorldToViewportPoint(position);
			return new Vector3(viewport.x * pixelWidth, viewport.y * pixelHeight, viewport.z);
		}
	}
}
