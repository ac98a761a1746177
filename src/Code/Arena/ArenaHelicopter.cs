/*
 * Collects mobs queued by Arena and, when releaseEnemies is called, drops them one by one from its
 * own position with a random sideways launch. Each mob gets the same random halving and extraHP
 * bonus as ground spawns and is hooked to Arena.OnEnemyDeath.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ArenaHelicopter : MonoBehaviour {

	private List<GameObject> mobQueue;
	private Arena arena;
	public float maxSpawnTime = 2f;

	void Start () {
		mobQueue = new List<GameObject>();
		gameObject.SetActive(false);
	}

	public void addToQueue(GameObject g, Arena arena_) {
		mobQueue.Add(g);
		arena = arena_;
	}

	public void releaseEnemies() {
		StartCoroutine(enemiesRelease());
	}

	void deactivateHeli() {
		gameObject.SetActive(false);
	}

	IEnumerator enemiesRelease() {
		// The count is captured before the loop so all drops share maxSpawnTime: 4 mobs over 2
		// seconds leave 0.5 seconds between drops.
		float amount = mobQueue.Count;
		while(mobQueue.Count > 0) {
			GameObject tmp = Instantiate(mobQueue[0], transform.position, Quaternion.identity);
			Hitpoints hp = tmp.GetComponent<Hitpoints>();
			if(PFSaveData.instance.getValue<int>("arenaEnemies") * 5f> Random.Range(0, 100f)) {
				hp.hitpoints /= 2f;
			}
			hp.maxHitpoints += arena.extraHP;
			hp.hitpoints += arena.extraHP;
			tmp.GetComponent<Rigidbody2D>().velocity = new Vector2(Random.Range(-15f, 15f), 7f);
			tmp.GetComponent<Death>().DeathEvent += arena.OnEnemyDeath;
			mobQueue.RemoveAt(0);
			yield return new WaitForSeconds(maxSpawnTime / amount);
		}
	}
}
