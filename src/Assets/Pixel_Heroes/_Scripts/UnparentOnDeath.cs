/*
 * When the Death component on the same object raises DeathEvent, detaches each listed Transform so
 * it outlives its parent, stops any particle system on it, and schedules it for destruction if its
 * time is above zero.
 */
using UnityEngine;
using System;

public class UnparentOnDeath : MonoBehaviour {

	private Death death;
	public ObjectToUnparent[] objectsToUnparent;

	[Serializable]
	public struct ObjectToUnparent {
		public Transform objectToUnparent;
		public float timeTillDestroy;
	}

	/// <summary>
	/// Needs a Death component on this object; subscribing here and unsubscribing in OnDisable
	/// keeps a disabled object from getting calls.
	/// </summary>
	private void OnEnable() {

		death = GetComponent<Death> ();
		death.DeathEvent += OnDeath;
	}
	private void OnDisable() {
		death.DeathEvent -= OnDeath;
	}

	private void OnDeath(object source, DeathEventArgs killer) {

		foreach (ObjectToUnparent item in objectsToUnparent) {

			// With a null parent the child keeps its world position.
			item.objectToUnparent.SetParent(null);

			//stop particle system.
			if (item.objectToUnparent.GetComponent<ParticleSystem> () != null)
				item.objectToUnparent.GetComponent<ParticleSystem> ().Stop ();

			//destroy object.
			if (item.timeTillDestroy > 0f)
				Destroy (item.objectToUnparent.gameObject, item.timeTillDestroy);
		}
	}
}
