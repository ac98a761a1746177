// Stand-in for the Unity engine (UnityEngine): 2D physics settings and queries (rays, areas, circles) over axis-aligned collider shapes.
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public partial class Physics2D
	{
		/// <summary>
		/// Keeps 2D physics settings and answers ray, area and circle queries: each query builds a
		/// Shape for every enabled collider on a layer in the mask. Triggers are dropped when
		/// queries may not hit them, and so are colliders whose body is not simulated. Each
		/// collider is treated as an axis-aligned box or a circle. Unity instead uses the
		/// collider's true outline, including rotation, so rotated or polygon colliders can give
		/// different hits here. The ignored pairs and the layer matrix are shared with the physics
		/// step through MayCollide.
		/// </summary>
		public const int IgnoreRaycastLayer = 1 << 2;
		public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;
		public const int AllLayers = ~0;

		// Shapes closer than this count as touching in the overlap queries.
		private const float QueryTolerance = 0.0001f;

		private static Vector2 s_Gravity = new Vector2(0f, -9.81f);
		private static bool s_QueriesHitTriggers = true;
		private static bool s_QueriesStartInColliders = true;
		private static HashSet<ColliderPair> s_IgnoredPairs = new HashSet<ColliderPair>();
		private static int[] s_LayerCollisionMasks = NewLayerCollisionMasks();

		public static Vector2 gravity
		{
			get { return s_Gravity; }
			set { s_Gravity = value; }
		}

		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			List<RaycastHit2D> hits = CastRay(origin, direction, distance, layerMask);
			return hits.Count > 0 ? hits[0] : new RaycastHit2D();
		}

		public static Collider2D OverlapArea(Vector2 pointA, Vector2 pointB, int layerMask = DefaultRaycastLayers)
		{
			return FirstOverlap(Shape.Box((pointA + pointB) * 0.5f, Abs(pointB - pointA) * 0.5f), layerMask);
		}

		public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask = DefaultRaycastLayers)
		{
			return AllOverlaps(Shape.Circle(point, radius), layerMask);
		}

		// Contacts between the two colliders are skipped (queries still find both).
		public static void IgnoreCollision(Collider2D collider1, Collider2D collider2, bool ignore = true)
		{
			if (collider1 == null || collider2 == null)
				return;
			ColliderPair pair = new ColliderPair(collider1, collider2);
			if (ignore)
				s_IgnoredPairs.Add(pair);
			else
				s_IgnoredPairs.Remove(pair);
		}

		// The layer collision matrix of the project settings.
		public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
		{
			if (ignore)
			{
				s_LayerCollisionMasks[layer1] &= ~(1 << layer2);
				s_LayerCollisionMasks[layer2] &= ~(1 << layer1);
			}
			else
			{
				s_LayerCollisionMasks[layer1] |= 1 << layer2;
				s_LayerCollisionMasks[layer2] |= 1 << layer1;
			}
		}

		private static int[] NewLayerCollisionMasks()
		{
			int[] masks = new int[32];
			for (int i = 0; i < masks.Length; i++)
				masks[i] = AllLayers;
			return masks;
		}

		// True when contacts between the two shapes are not switched off by IgnoreCollision or the layer matrix.
		private static bool MayCollide(Shape a, Shape b)
		{
			if ((s_LayerCollisionMasks[a.layer] & (1 << b.layer)) == 0)
				return false;
			return s_IgnoredPairs.Count == 0 || !s_IgnoredPairs.Contains(new ColliderPair(a.collider, b.collider));
		}

		// The shapes of the enabled colliders on active objects in the layer mask that pass the test.
		private static List<Shape> QueryShapes(int layerMask, System.Predicate<Shape> test)
		{
			List<Shape> found = new List<Shape>();
			foreach (Collider2D collider in Object.FindObjectsOfType<Collider2D>())
			{
				if (!collider.enabled || (layerMask & (1 << collider.gameObject.layer)) == 0)
					continue;
				if (collider.isTrigger && !s_QueriesHitTriggers)
					continue;
				Shape shape = new Shape(collider, null);
				if (!test(shape))
					continue;
				Rigidbody2D body = collider.attachedRigidbody;
				if (body != null && !body.simulated)
					continue;
				found.Add(shape);
			}
			return found;
		}

		private static Collider2D FirstOverlap(Shape area, int layerMask)
		{
			List<Shape> found = QueryShapes(layerMask, shape => Overlaps(area, shape, QueryTolerance));
			return found.Count > 0 ? found[0].collider : null;
		}

		private static Collider2D[] AllOverlaps(Shape area, int layerMask)
		{
			List<Shape> found = QueryShapes(layerMask, shape => Overlaps(area, shape, QueryTolerance));
			Collider2D[] colliders = new Collider2D[found.Count];
			for (int i = 0; i < found.Count; i++)
				colliders[i] = found[i].collider;
			return colliders;
		}

		// Hits sorted by distance, nearest first.
		private static List<RaycastHit2D> CastRay(Vector2 origin, Vector2 direction, float distance, int layerMask)
		{
			List<RaycastHit2D> hits = new List<RaycastHit2D>();
			if (direction.sqrMagnitude == 0f)
				return hits;
			if (distance < 0f)
				distance = float.PositiveInfinity;
			Vector2 dir = direction.normalized;
			foreach (Shape shape in QueryShapes(layerMask, shape => RayHits(shape, origin, dir, distance, out _, out _)))
			{
				float t;
				Vector2 normal;
				RayHits(shape, origin, dir, distance, out t, out normal);
				RaycastHit2D hit = new RaycastHit2D(shape.collider, origin + dir * t, normal, t);
				int index = hits.Count;
				while (index > 0 && hits[index - 1].distance > t)
					index--;
				hits.Insert(index, hit);
			}
			return hits;
		}

		private static bool RayHits(Shape shape, Vector2 origin, Vector2 dir, float distance, out float t, out Vector2 normal)
		{
			t = 0f;
			normal = -dir;
			if (Overlaps(Shape.Box(origin, Vector2.zero), shape, 0f))
				return s_QueriesStartInColliders;
			if (shape.IsCircle)
			{
				Vector2 m = origin - shape.center;
				float b = Vector2.Dot(m, dir);
				float c = Vector2.Dot(m, m) - shape.radius * shape.radius;
				float discriminant = b * b - c;
				if (b > 0f || discriminant < 0f)
					return false;
				t = -b - Mathf.Sqrt(discriminant);
				if (t > distance)
					return false;
				normal = (origin + dir * t - shape.center).normalized;
				return true;
			}
			float enter = 0f;
			float exit = distance;
			Vector2 min = shape.min;
			Vector2 max = shape.max;
			for (int axis = 0; axis < 2; axis++)
			{
				float o = axis == 0 ? origin.x : origin.y;
				float d = axis == 0 ? dir.x : dir.y;
				float lo = axis == 0 ? min.x : min.y;
				float hi = axis == 0 ? max.x : max.y;
				if (Mathf.Abs(d) < 1e-9f)
				{
					if (o < lo || o > hi)
						return false;
					continue;
				}
				float t1 = (lo - o) / d;
				float t2 = (hi - o) / d;
				if (t1 > t2)
				{
					float swap = t1;
					t1 = t2;
					t2 = swap;
				}
				if (t1 > enter)
				{
					enter = t1;
					normal = axis == 0 ? new Vector2(-Mathf.Sign(d), 0f) : new Vector2(0f, -Mathf.Sign(d));
				}
				exit = Mathf.Min(exit, t2);
				if (enter > exit)
					return false;
			}
			t = enter;
			return true;
		}

		// Whether two shapes overlap or are closer than the tolerance.
		private static bool Overlaps(Shape a, Shape b, float tolerance)
		{
			if (!a.IsCircle && !b.IsCircle)
			{
				Vector2 aMin = a.min, aMax = a.max, bMin = b.min, bMax = b.max;
				return aMin.x <= bMax.x + tolerance && bMin.x <= aMax.x + tolerance
					&& aMin.y <= bMax.y + tolerance && bMin.y <= aMax.y + tolerance;
			}
			if (a.IsCircle && b.IsCircle)
			{
				float reach = a.radius + b.radius + tolerance;
				return (a.center - b.center).sqrMagnitude <= reach * reach;
			}
			Shape box = a.IsCircle ? b : a;
			Shape circle = a.IsCircle ? a : b;
			Vector2 closest = ClosestPointOnBox(box, circle.center);
			float circleReach = circle.radius + tolerance;
			return (closest - circle.center).sqrMagnitude <= circleReach * circleReach;
		}

		private static Vector2 ClosestPointOnBox(Shape box, Vector2 point)
		{
			Vector2 min = box.min;
			Vector2 max = box.max;
			return new Vector2(Mathf.Clamp(point.x, min.x, max.x), Mathf.Clamp(point.y, min.y, max.y));
		}

		private static Vector2 Abs(Vector2 v)
		{
			return new Vector2(Mathf.Abs(v.x), Mathf.Abs(v.y));
		}

		// A collider's shape in world units, taken once per query or physics step.
		private class Shape
		{
			public Collider2D collider;
			public Rigidbody2D body;
			public int layer;
			public bool trigger;
			public Vector2 center;
			public Vector2 startCenter;
			public Vector2 half;
			public Vector2 min;
			public Vector2 max;
			// Below zero for a box.
			public float radius = -1f;

			public Shape(Vector2 center, Vector2 half, float radius)
			{
				this.center = center;
				this.half = half;
				this.radius = radius;
				startCenter = center;
				min = center - half;
				max = center + half;
			}

			public Shape(Collider2D collider, Rigidbody2D body)
				: this(collider.WorldCenter, collider.WorldHalfSize, collider.WorldRadius)
			{
				this.collider = collider;
				this.body = body;
				layer = collider.gameObject.layer;
				trigger = collider.isTrigger;
			}

			public bool IsCircle { get { return radius >= 0f; } }

			public void Shift(Vector2 delta)
			{
				center += delta;
				min += delta;
				max += delta;
			}

			public static Shape Box(Vector2 center, Vector2 half)
			{
				return new Shape(center, half, -1f);
			}

			public static Shape Circle(Vector2 center, float radius)
			{
				radius = Mathf.Abs(radius);
				return new Shape(center, new Vector2(radius, radius), radius);
			}
		}

		// Two colliders in a fixed order, compared by reference.
		private struct ColliderPair : System.IEquatable<ColliderPair>
		{
			public readonly Collider2D first;
			public readonly Collider2D second;

			public ColliderPair(Collider2D a, Collider2D b)
			{
				bool swap = a.GetInstanceID() > b.GetInstanceID();
				first = swap ? b : a;
				second = swap ? a : b;
			}

			public bool Equals(ColliderPair other)
			{
				return ReferenceEquals(first, other.first) && ReferenceEquals(second, other.second);
			}

			public override bool Equals(object obj)
			{
				return obj is ColliderPair && Equals((ColliderPair)obj);
			}

			public override int GetHashCode()
			{
				return RuntimeHelpers.GetHashCode(first) * 397 ^ RuntimeHelpers.GetHashCode(second);
			}
		}
	}
}
