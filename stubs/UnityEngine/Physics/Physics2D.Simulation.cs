// Stand-in for the Unity engine (UnityEngine): the physics step of Physics2D: moves bodies, pushes dynamic bodies out of solid colliders, sends the trigger and collision messages.
using System.Collections.Generic;

namespace UnityEngine
{
	public partial class Physics2D
	{
		// Gap a sweep or push-out leaves unresolved (against rounding).
		private const float Slop = 0.0001f;
		// Solid shapes closer than this stay in contact (as Unity's default contact offset).
		private const float ContactOffset = 0.01f;

		private static Dictionary<ColliderPair, Contact> s_Contacts = new Dictionary<ColliderPair, Contact>();

		// One physics step, called by the frame loop after FixedUpdate.
		internal static void Simulate(float dt)
		{
			Dictionary<Rigidbody2D, BodyStep> steps = new Dictionary<Rigidbody2D, BodyStep>();
			List<BodyStep> bodies = new List<BodyStep>();
			foreach (Rigidbody2D body in Object.FindObjectsOfType<Rigidbody2D>())
			{
				if (!body.simulated)
					continue;
				BodyStep step = new BodyStep(body);
				steps[body] = step;
				bodies.Add(step);
			}
			List<Shape> shapes = new List<Shape>();
			foreach (Collider2D collider in Object.FindObjectsOfType<Collider2D>())
			{
				if (!collider.enabled)
					continue;
				Rigidbody2D body = collider.attachedRigidbody;
				BodyStep step = null;
				if (body != null && !steps.TryGetValue(body, out step))
					continue;
				Shape shape = new Shape(collider, body);
				shapes.Add(shape);
				if (step != null)
					step.shapes.Add(shape);
			}

			foreach (BodyStep step in bodies)
			{
				step.body.IntegrateVelocity(dt);
				step.velocityBefore = step.body.velocity;
				step.move = step.body.TakeStepMove(dt);
				if (step.body.bodyType == RigidbodyType2D.Static)
					step.move = Vector2.zero;
				step.FindNearby(shapes);
			}
			foreach (BodyStep step in bodies)
			{
				if (step.body.bodyType == RigidbodyType2D.Kinematic)
				{
					step.Shift(0, step.move.x);
					step.Shift(1, step.move.y);
				}
			}
			foreach (BodyStep step in bodies)
			{
				if (step.body.bodyType != RigidbodyType2D.Dynamic)
					continue;
				Sweep(step, 1, step.move.y, steps);
				Sweep(step, 0, step.move.x, steps);
			}
			for (int iteration = 0; iteration < 2; iteration++)
			{
				foreach (BodyStep step in bodies)
				{
					if (step.body.bodyType == RigidbodyType2D.Dynamic)
						PushOut(step, steps);
				}
			}
			foreach (BodyStep step in bodies)
				step.Apply(dt);

			SendMessages(FindContacts(bodies, steps));
		}

		// Forgets the contacts and the ignored collider pairs (EngineHost.Reset).
		internal static void ResetState()
		{
			s_Contacts.Clear();
			s_IgnoredPairs.Clear();
		}

		// Moves a dynamic body along one axis, stopping at the first solid collider in the way.
		private static void Sweep(BodyStep step, int axis, float move, Dictionary<Rigidbody2D, BodyStep> steps)
		{
			if (move == 0f)
				return;
			float allowed = move;
			Shape blocker = null;
			foreach (Shape shape in step.shapes)
			{
				if (shape.trigger)
					continue;
				float shapeMin = Get(shape.min, axis), shapeMax = Get(shape.max, axis);
				foreach (Shape other in step.nearby)
				{
					if (other.trigger || other.body == step.body)
						continue;
					float across = Mathf.Min(Get(shape.max, 1 - axis), Get(other.max, 1 - axis)) - Mathf.Max(Get(shape.min, 1 - axis), Get(other.min, 1 - axis));
					if (across <= Slop)
						continue;
					float limit;
					if (move < 0f)
					{
						if (shapeMin < Get(other.max, axis) - Slop)
							continue;
						limit = Get(other.max, axis) - shapeMin;
						if (limit <= allowed || !MayCollide(shape, other))
							continue;
					}
					else
					{
						if (shapeMax > Get(other.min, axis) + Slop)
							continue;
						limit = Get(other.min, axis) - shapeMax;
						if (limit >= allowed || !MayCollide(shape, other))
							continue;
					}
					allowed = limit;
					blocker = other;
				}
			}
			step.Shift(axis, allowed);
			if (blocker != null)
				StopAgainst(step, blocker, steps, axis, Mathf.Sign(move));
		}

		// Pushes a dynamic body's solid shapes out of the solid shapes they overlap, along the axis of least penetration.
		private static void PushOut(BodyStep step, Dictionary<Rigidbody2D, BodyStep> steps)
		{
			foreach (Shape shape in step.shapes)
			{
				if (shape.trigger)
					continue;
				foreach (Shape other in step.nearby)
				{
					if (other.trigger || other.body == step.body)
						continue;
					Vector2 shapeMin = shape.min, shapeMax = shape.max, otherMin = other.min, otherMax = other.max;
					if (Mathf.Min(shapeMax.x, otherMax.x) - Mathf.Max(shapeMin.x, otherMin.x) <= Slop)
						continue;
					if (Mathf.Min(shapeMax.y, otherMax.y) - Mathf.Max(shapeMin.y, otherMin.y) <= Slop)
						continue;
					if (!MayCollide(shape, other))
						continue;
					BodyStep otherStep = null;
					if (other.body != null)
						steps.TryGetValue(other.body, out otherStep);
					int bestAxis = -1;
					float bestMove = 0f;
					for (int axis = 0; axis < 2; axis++)
					{
						if (!step.body.CanMoveOnAxis(axis) && (otherStep == null || !other.body.CanMoveOnAxis(axis)))
							continue;
						float down = Get(otherMin, axis) - Get(shapeMax, axis);
						float up = Get(otherMax, axis) - Get(shapeMin, axis);
						float move = -down < up ? down : up;
						if (bestAxis < 0 || Mathf.Abs(move) < Mathf.Abs(bestMove))
						{
							bestAxis = axis;
							bestMove = move;
						}
					}
					if (bestAxis < 0)
						continue;
					bool selfMoves = step.body.CanMoveOnAxis(bestAxis);
					bool otherMoves = otherStep != null && other.body.CanMoveOnAxis(bestAxis);
					float share = 1f;
					if (!selfMoves)
						share = 0f;
					else if (otherMoves)
						share = other.body.mass / (step.body.mass + other.body.mass);
					step.Shift(bestAxis, bestMove * share);
					if (otherMoves)
						otherStep.Shift(bestAxis, -bestMove * (1f - share));
					StopAgainst(step, other, steps, bestAxis, -Mathf.Sign(bestMove));
				}
			}
		}

		// After a hit along an axis (moving toward the other by direction): the bodies stop approaching each other.
		// Two dynamic bodies keep their common momentum; against anything else the dynamic body takes the other's speed.
		private static void StopAgainst(BodyStep step, Shape other, Dictionary<Rigidbody2D, BodyStep> steps, int axis, float direction)
		{
			Rigidbody2D body = step.body;
			Rigidbody2D otherBody = other.body;
			float velocity = Get(body.velocity, axis);
			float otherVelocity = otherBody != null && otherBody.bodyType != RigidbodyType2D.Static ? Get(otherBody.velocity, axis) : 0f;
			if ((velocity - otherVelocity) * direction <= 0f)
				return;
			bool selfMoves = body.CanMoveOnAxis(axis);
			if (otherBody != null && otherBody.CanMoveOnAxis(axis) && steps.ContainsKey(otherBody))
			{
				float common = selfMoves ? (body.mass * velocity + otherBody.mass * otherVelocity) / (body.mass + otherBody.mass) : velocity;
				if (selfMoves)
					body.velocity = Set(body.velocity, axis, common);
				otherBody.velocity = Set(otherBody.velocity, axis, common);
			}
			else if (selfMoves)
			{
				body.velocity = Set(body.velocity, axis, otherVelocity);
			}
		}

		// The pairs of shapes in contact after the step; at least one of each pair has a Rigidbody2D.
		private static Dictionary<ColliderPair, Contact> FindContacts(List<BodyStep> bodies, Dictionary<Rigidbody2D, BodyStep> steps)
		{
			Dictionary<ColliderPair, Contact> contacts = new Dictionary<ColliderPair, Contact>();
			foreach (BodyStep step in bodies)
			{
				foreach (Shape shape in step.shapes)
				{
					foreach (Shape other in step.nearby)
					{
						bool trigger = shape.trigger || other.trigger;
						if (trigger)
						{
							if (!Overlaps(shape, other, QueryTolerance) && !SweptOverlaps(shape, other) && !SweptOverlaps(other, shape))
								continue;
						}
						else
						{
							if (!IsDynamic(shape.body) && !IsDynamic(other.body))
								continue;
							if (!Overlaps(shape, other, ContactOffset))
								continue;
						}
						ColliderPair pair = new ColliderPair(shape.collider, other.collider);
						if (contacts.ContainsKey(pair) || !MayCollide(shape, other))
							continue;
						contacts[pair] = new Contact(shape, other, trigger, VelocityBefore(shape, steps), VelocityBefore(other, steps));
					}
				}
			}
			return contacts;
		}

		// Whether a shape that moved further than its own size this step passed over the other (so fast bodies do not skip triggers).
		private static bool SweptOverlaps(Shape moving, Shape other)
		{
			if (moving.body == null)
				return false;
			Vector2 moved = Abs(moving.center - moving.startCenter);
			if (moved.x <= moving.half.x && moved.y <= moving.half.y)
				return false;
			Vector2 start = moving.startCenter, end = moving.center, half = moving.half;
			Vector2 otherMin = other.min, otherMax = other.max;
			return Mathf.Min(start.x, end.x) - half.x <= otherMax.x && otherMin.x <= Mathf.Max(start.x, end.x) + half.x
				&& Mathf.Min(start.y, end.y) - half.y <= otherMax.y && otherMin.y <= Mathf.Max(start.y, end.y) + half.y;
		}

		private static void SendMessages(Dictionary<ColliderPair, Contact> contacts)
		{
			List<Contact> exits = new List<Contact>();
			List<Contact> enters = new List<Contact>();
			List<Contact> stays = new List<Contact>();
			foreach (KeyValuePair<ColliderPair, Contact> entry in contacts)
			{
				Contact before;
				if (s_Contacts.TryGetValue(entry.Key, out before) && before.trigger == entry.Value.trigger)
				{
					stays.Add(entry.Value);
				}
				else
				{
					if (before != null)
						exits.Add(before);
					enters.Add(entry.Value);
				}
			}
			foreach (KeyValuePair<ColliderPair, Contact> entry in s_Contacts)
			{
				if (!contacts.ContainsKey(entry.Key))
					exits.Add(entry.Value);
			}
			s_Contacts = contacts;
			foreach (Contact contact in enters)
				contact.Send("Enter");
			foreach (Contact contact in stays)
				contact.Send("Stay");
			foreach (Contact contact in exits)
				contact.Send("Exit");
		}

		private static Vector2 VelocityBefore(Shape shape, Dictionary<Rigidbody2D, BodyStep> steps)
		{
			BodyStep step;
			if (shape.body != null && steps.TryGetValue(shape.body, out step))
				return step.velocityBefore;
			return Vector2.zero;
		}

		private static bool IsDynamic(Rigidbody2D body)
		{
			return body != null && body.bodyType == RigidbodyType2D.Dynamic;
		}

		private static float Get(Vector2 v, int axis)
		{
			return axis == 0 ? v.x : v.y;
		}

		private static Vector2 Set(Vector2 v, int axis, float value)
		{
			return axis == 0 ? new Vector2(value, v.y) : new Vector2(v.x, value);
		}

		// A body during one step: its shapes, the shapes near enough to touch them, and how far it has moved so far.
		private class BodyStep
		{
			// How far beyond its path a body looks for shapes it may touch in this step.
			private const float Margin = 1f;

			public Rigidbody2D body;
			public List<Shape> shapes = new List<Shape>();
			public List<Shape> nearby = new List<Shape>();
			public Vector2 move;
			public Vector2 moved;
			public Vector2 velocityBefore;

			public BodyStep(Rigidbody2D body)
			{
				this.body = body;
			}

			// The other bodies' and colliders' shapes within the box around this body's path.
			public void FindNearby(List<Shape> all)
			{
				if (shapes.Count == 0)
					return;
				Vector2 min = shapes[0].min, max = shapes[0].max;
				foreach (Shape shape in shapes)
				{
					min = new Vector2(Mathf.Min(min.x, shape.min.x), Mathf.Min(min.y, shape.min.y));
					max = new Vector2(Mathf.Max(max.x, shape.max.x), Mathf.Max(max.y, shape.max.y));
				}
				float reachX = Mathf.Abs(move.x) + Margin, reachY = Mathf.Abs(move.y) + Margin;
				foreach (Shape other in all)
				{
					if (other.body == body)
						continue;
					if (other.min.x <= max.x + reachX && min.x - reachX <= other.max.x && other.min.y <= max.y + reachY && min.y - reachY <= other.max.y)
						nearby.Add(other);
				}
			}

			public void Shift(int axis, float distance)
			{
				if (distance == 0f)
					return;
				Vector2 delta = Set(Vector2.zero, axis, distance);
				moved += delta;
				foreach (Shape shape in shapes)
					shape.Shift(delta);
			}

			// Writes the step's movement and turning to the Transform.
			public void Apply(float dt)
			{
				if (moved != Vector2.zero)
				{
					Vector3 position = body.transform.position;
					body.transform.position = new Vector3(position.x + moved.x, position.y + moved.y, position.z);
				}
				if (body.bodyType != RigidbodyType2D.Static && body.angularVelocity != 0f)
					body.rotation += body.angularVelocity * dt;
			}
		}

		// Two shapes touching after a step; normal points from b to a, point lies on b's surface.
		private class Contact
		{
			public Shape a;
			public Shape b;
			public bool trigger;
			public Vector2 velocityA;
			public Vector2 velocityB;
			public Vector2 point;
			public Vector2 normal;

			public Contact(Shape a, Shape b, bool trigger, Vector2 velocityA, Vector2 velocityB)
			{
				this.a = a;
				this.b = b;
				this.trigger = trigger;
				this.velocityA = velocityA;
				this.velocityB = velocityB;
				FindPointAndNormal();
			}

			private void FindPointAndNormal()
			{
				if (b.IsCircle)
				{
					normal = Direction(a.center - b.center);
					point = b.center + normal * b.radius;
					return;
				}
				if (a.IsCircle)
				{
					point = ClosestPointOnBox(b, a.center);
					normal = Direction(a.center - point);
					return;
				}
				Vector2 aMin = a.min, aMax = a.max, bMin = b.min, bMax = b.max;
				float loX = Mathf.Max(aMin.x, bMin.x), hiX = Mathf.Min(aMax.x, bMax.x);
				float loY = Mathf.Max(aMin.y, bMin.y), hiY = Mathf.Min(aMax.y, bMax.y);
				if (hiX - loX < hiY - loY)
				{
					normal = new Vector2(a.center.x >= b.center.x ? 1f : -1f, 0f);
					point = new Vector2(normal.x > 0f ? bMax.x : bMin.x, (loY + hiY) * 0.5f);
				}
				else
				{
					normal = new Vector2(0f, a.center.y >= b.center.y ? 1f : -1f);
					point = new Vector2((loX + hiX) * 0.5f, normal.y > 0f ? bMax.y : bMin.y);
				}
			}

			private static Vector2 Direction(Vector2 v)
			{
				return v.sqrMagnitude > 0f ? v.normalized : Vector2.up;
			}

			// Sends OnTrigger<phase>2D or OnCollision<phase>2D to both sides.
			public void Send(string phase)
			{
				string message = (trigger ? "OnTrigger" : "OnCollision") + phase + "2D";
				bool exit = phase == "Exit";
				SendTo(a, message, trigger ? (object)b.collider : MakeCollision(a, b, normal, velocityB - velocityA, exit));
				SendTo(b, message, trigger ? (object)a.collider : MakeCollision(b, a, -normal, velocityA - velocityB, exit));
			}

			private Collision2D MakeCollision(Shape self, Shape other, Vector2 normalToSelf, Vector2 relativeVelocity, bool exit)
			{
				ContactPoint2D[] points = exit ? new ContactPoint2D[0] : new ContactPoint2D[] { new ContactPoint2D(point, normalToSelf, other.collider, self.collider) };
				return new Collision2D(other.collider, self.collider, other.body, relativeVelocity, points);
			}

			// To the collider's object and, when the collider sits on a child, to the body's object too.
			private static void SendTo(Shape self, string message, object argument)
			{
				if (self.collider == null)
					return;
				GameObject target = self.collider.gameObject;
				EngineHost.SendPhysicsMessage(target, message, argument);
				if (self.body != null && self.body.gameObject != target)
					EngineHost.SendPhysicsMessage(self.body.gameObject, message, argument);
			}
		}
	}
}
