/*
 * When its Death component fires, spawns each configured prefab a random number of times at the
 * box, each with a random rotation and a random impulse. The box destroys itself once warehouse
 * time has run out.
 */
using UnityEngine;
using System;

public class LootBox : MonoBehaviour {

	private Death death;

    public ObjectSpawn[] objecstsToSpawn;
	public float explosionStrength = 1;

	[Serializable]
	public struct ObjectSpawn {
		public GameObject objectToSpawn;
		public int amount;
		public int deviation;
	}

	// Use this for initialization
	void OnEnable () {
		death = GetComponent<Death> ();
		death.DeathEvent += OnDeath; 
	}

	void OnDisable() {
		death.DeathEvent -= OnDeath;
	}

	void Update() {
		if (WarehouseHandler.instance.timeLeft <= 0) {
			Destroy(gameObject);
		}
	}

	void OnDeath( object sorce, DeathEventArgs killer) {
		if (WarehouseHandler.instance.timeLeft <= 0)
			return;
		


		foreach (ObjectSpawn item in objecstsToSpawn) {
			
			// The integer Random.Range excludes its max, hence deviation + 1: amount 5 with
			// deviation 2 gives 3 to 7, and Max keeps at least one.
			int amount = Mathf.Max (1, item.amount + UnityEngine.Random.Range (-item.deviation, item.deviation + 1));

			for (int i = 0; i < amount; i++) {
				GameObject spawnedObject = Instantiate (item.objectToSpawn, transform.position, Quaternion.Euler (0, 0, UnityEngine.Random.Range (0f, 360f)));
				// Each spawned prefab needs a Rigidbody2D; only the vertical part of the impulse
				// is multiplied by explosionStrength.
				spawnedObject.GetComponent<Rigidbody2D> ().AddForce (new Vector2 (UnityEngine.Random.Range (-2f, 2f), UnityEngine.Random.Range (0f, 2f) * explosionStrength), ForceMode2D.Impulse);
			}
		}
	}
}
