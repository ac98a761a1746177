// Stand-in for the Unity engine (UnityEngine): plain data holder for Animator; parameters are stored, no state machine runs.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animator : Behaviour
	{
		private readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
		private readonly Dictionary<string, float> floats = new Dictionary<string, float>();
		private readonly Dictionary<string, int> ints = new Dictionary<string, int>();
		private readonly Dictionary<string, int> triggerCounts = new Dictionary<string, int>();
		[SerializeField] private string stateName = "";

		[field: SerializeField] public float speed { get; set; } = 1f;

		public static int StringToHash(string name)
		{
			// FNV-1a: the same name always gives the same hash.
			unchecked
			{
				int hash = (int)2166136261;
				foreach (char c in name)
				{
					hash = (hash ^ c) * 16777619;
				}
				return hash;
			}
		}

		public void SetBool(string name, bool value)
		{
			bools[name] = value;
		}

		public bool GetBool(string name)
		{
			bool value;
			bools.TryGetValue(name, out value);
			return value;
		}

		public void SetFloat(string name, float value)
		{
			floats[name] = value;
		}

		public void SetInteger(string name, int value)
		{
			ints[name] = value;
		}

		// A trigger is a bool that stays set until reset (nothing consumes it here).
		public void SetTrigger(string name)
		{
			bools[name] = true;
			triggerCounts[name] = GetTriggerCount(name) + 1;
		}

		public void ResetTrigger(string name)
		{
			bools[name] = false;
		}

		// How often SetTrigger was called with this name.
		public int GetTriggerCount(string name)
		{
			int count;
			triggerCounts.TryGetValue(name, out count);
			return count;
		}

		public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity)
		{
			this.stateName = stateName;
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			return new AnimatorStateInfo(stateName);
		}
	}

	public struct AnimatorStateInfo
	{
		private readonly string stateName;

		internal AnimatorStateInfo(string stateName)
		{
			this.stateName = stateName;
		}

		public int shortNameHash
		{
			get { return Animator.StringToHash(stateName); }
		}

		public bool IsName(string name)
		{
			return name == stateName || name == "Base Layer." + stateName;
		}
	}
}
