// Stand-in for the Unity engine (UnityEngine): plain data holder for ParticleSystem (records Play/Stop/Emit, no particles move).
namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		[SerializeField] private float systemDuration = 5f;
		[SerializeField] private float systemLifetimeLoss;
		[SerializeField] private Burst[] bursts = new Burst[0];

		[field: SerializeField] public float startRotation { get; set; }
		public bool isPlaying { get; private set; }
		public int EmittedCount { get; private set; }

		public float duration
		{
			get { return systemDuration; }
		}

		public EmissionModule emission
		{
			get { return new EmissionModule(this); }
		}

		public CollisionModule collision
		{
			get { return new CollisionModule(this); }
		}

		/// <summary>
		/// Only sets isPlaying; no particles are spawned or simulated, unlike Unity.
		/// </summary>
		public void Play(bool withChildren = true)
		{
			foreach (ParticleSystem system in Systems(withChildren))
			{
				system.isPlaying = true;
			}
		}

		public void Stop(bool withChildren = true)
		{
			foreach (ParticleSystem system in Systems(withChildren))
			{
				system.isPlaying = false;
			}
		}

		/// <summary>
		/// Only adds to EmittedCount, a counter Unity lacks; no particles appear.
		/// </summary>
		public void Emit(int count)
		{
			EmittedCount += count;
		}

		private ParticleSystem[] Systems(bool withChildren)
		{
			return withChildren ? GetComponentsInChildren<ParticleSystem>() : new ParticleSystem[] { this };
		}

		public struct EmissionModule
		{
			private readonly ParticleSystem system;

			internal EmissionModule(ParticleSystem system)
			{
				this.system = system;
			}

			public int burstCount
			{
				get { return system.bursts.Length; }
			}

			public int GetBursts(Burst[] bursts)
			{
				int count = Mathf.Min(bursts.Length, system.bursts.Length);
				for (int i = 0; i < count; i++)
				{
					bursts[i] = system.bursts[i];
				}
				return count;
			}
		}

		public struct CollisionModule
		{
			private readonly ParticleSystem system;

			internal CollisionModule(ParticleSystem system)
			{
				this.system = system;
			}

			public MinMaxCurve lifetimeLoss
			{
				get { return system.systemLifetimeLoss; }
				// Only the constant is kept; the curve and random modes that Unity's MinMaxCurve
				// supports are dropped.
				set { system.systemLifetimeLoss = value.constant; }
			}
		}

		[System.Serializable]
		public struct Burst
		{
			[SerializeField] private short burstMinCount;
			[SerializeField] private short burstMaxCount;

			public short minCount
			{
				get { return burstMinCount; }
			}

			public short maxCount
			{
				get { return burstMaxCount; }
			}
		}

		[System.Serializable]
		public struct MinMaxCurve
		{
			[SerializeField] private float curveConstant;

			public MinMaxCurve(float constant)
			{
				curveConstant = constant;
			}

			public float constant
			{
				get { return curveConstant; }
			}

			public static implicit operator MinMaxCurve(float constant)
			{
				return new MinMaxCurve(constant);
			}
		}
	}
}
