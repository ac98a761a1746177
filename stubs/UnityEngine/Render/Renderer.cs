// Stand-in for the Unity engine (UnityEngine): Renderer, a plain data holder that also tracks visibility to Camera.main.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Renderer : Component
	{
		private static readonly List<Renderer> visibleRenderers = new List<Renderer>();

		[field: SerializeField] public bool enabled { get; set; } = true;
		/// <summary>
		/// Tracks Camera.main alone; Unity counts any camera, including scene-view and shadow
		/// rendering.
		/// </summary>
		public bool isVisible { get; private set; }

		private MaterialPropertyBlock propertyBlock;

		public void GetPropertyBlock(MaterialPropertyBlock dest)
		{
			dest.Clear();
			if (propertyBlock != null)
			{
				dest.CopyFrom(propertyBlock);
			}
		}

		public void SetPropertyBlock(MaterialPropertyBlock properties)
		{
			if (properties == null)
			{
				propertyBlock = null;
				return;
			}
			propertyBlock = new MaterialPropertyBlock();
			propertyBlock.CopyFrom(properties);
		}

		// The box around what is drawn, in world space; false when nothing is drawn (no sprite, no mesh).
		internal virtual bool GetWorldBounds(out Bounds world)
		{
			world = new Bounds(transform.position, Vector3.zero);
			return false;
		}

		internal Bounds ToWorld(Bounds local)
		{
			Vector3 min = local.min;
			Vector3 max = local.max;
			Vector3 worldMin = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
			Vector3 worldMax = new Vector3(float.MinValue, float.MinValue, float.MinValue);
			for (int i = 0; i < 8; i++)
			{
				Vector3 corner = new Vector3((i & 1) == 0 ? min.x : max.x, (i & 2) == 0 ? min.y : max.y, (i & 4) == 0 ? min.z : max.z);
				Vector3 world = transform.TransformPoint(corner);
				worldMin = new Vector3(Mathf.Min(worldMin.x, world.x), Mathf.Min(worldMin.y, world.y), Mathf.Min(worldMin.z, world.z));
				worldMax = new Vector3(Mathf.Max(worldMax.x, world.x), Mathf.Max(worldMax.y, world.y), Mathf.Max(worldMax.z, world.z));
			}
			return new Bounds((worldMin + worldMax) * 0.5f, worldMax - worldMin);
		}

		// Called by the frame loop after LateUpdate: sends OnBecameVisible/OnBecameInvisible on a change.
		internal static void UpdateVisibility()
		{
			Camera camera = Camera.main;
			List<Renderer> nowVisible = new List<Renderer>();
			foreach (Renderer renderer in Object.FindObjectsOfType<Renderer>())
			{
				if (camera != null && renderer.enabled && renderer.gameObject.activeInHierarchy && renderer.IsSeenBy(camera))
				{
					nowVisible.Add(renderer);
				}
			}
			HashSet<Renderer> seen = new HashSet<Renderer>(nowVisible);
			foreach (Renderer renderer in visibleRenderers.ToArray())
			{
				if (!seen.Contains(renderer))
				{
					visibleRenderers.Remove(renderer);
					renderer.isVisible = false;
					if (renderer != null)
					{
						EngineHost.SendPhysicsMessage(renderer.gameObject, "OnBecameInvisible", null);
					}
				}
			}
			foreach (Renderer renderer in nowVisible)
			{
				if (!renderer.isVisible)
				{
					visibleRenderers.Add(renderer);
					renderer.isVisible = true;
					EngineHost.SendPhysicsMessage(renderer.gameObject, "OnBecameVisible", null);
				}
			}
		}

		private bool IsSeenBy(Camera camera)
		{
			Bounds world;
			if (!GetWorldBounds(out world))
			{
				return false;
			}
			// Checks two corners at the box's mid depth against the viewport's x and y only, with
			// no near, far or behind-camera test as in Unity's culling.
			Vector3 a = camera.WorldToViewportPoint(new Vector3(world.min.x, world.min.y, world.center.z));
			Vector3 b = camera.WorldToViewportPoint(new Vector3(world.max.x, world.max.y, world.center.z));
			return Mathf.Min(a.x, b.x) <= 1f && Mathf.Max(a.x, b.x) >= 0f
				&& Mathf.Min(a.y, b.y) <= 1f && Mathf.Max(a.y, b.y) >= 0f;
		}
	}
}
