/*
 * Spawns a random crate from WarehouseHandler near this position every spawnIntervall seconds,
 * plus a random deviation, while warehouse time remains. Each spawn sets the warehouse countdown
 * running, pushes the crate with an impulse and, unless power saving is on, shows a particle
 * effect for five seconds.
 */
using UnityEngine;

public class SpawnBoxPosition : MonoBehaviour {

	public float spawnIntervall;
	public float spawnIntervallDeviation;
	public GameObject particleSystemToSpawn;

	private float timer;
	private float deviation;

	void Start() {
		// Starting at 70% of the interval makes the first crate appear after 30% of it.
		timer += spawnIntervall * 0.7f;
	}

	void Update() {
		timer += Time.deltaTime;

		if (timer >= spawnIntervall+ deviation && WarehouseHandler.instance.timeLeft > 0) {
			WarehouseHandler.instance.startTimer = true;
			timer = 0;

			Vector3 pos = new Vector3 (Random.Range (-4f, 4f), Random.Range (0f, 2f), 0);
			GameObject crate = WarehouseHandler.instance.getRandomCrate ();
			// With no spawnable crate nothing appears, and the timer has already restarted.
			if (!crate)
				return;
			Instantiate ( crate , transform.position + pos, Quaternion.identity).GetComponent<Rigidbody2D> ().AddForce (new Vector2 (Random.Range (-60f, 60f), 50), ForceMode2D.Impulse);

            if (!PFGameHandler.instance.powersaveMode) {
                Destroy(Instantiate (particleSystemToSpawn, transform.position + pos, Quaternion.identity), 5);
            }
            deviation = Random.Range(-spawnIntervallDeviation, spawnIntervallDeviation);
		}
	}
}
