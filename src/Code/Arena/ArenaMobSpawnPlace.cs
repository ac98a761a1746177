/*
 * Spawns one arena mob at a random point within ±maximumOffset of this transform, hooks its death
 * to Arena, and can attach a parachute as a child. It also applies the health changes.
 */
using UnityEngine;

public class ArenaMobSpawnPlace : MonoBehaviour {

	public Vector2 maximumOffset;

	public void spawnMob(GameObject g, Arena arena, GameObject parachute, float extraHP) {
		GameObject tmp = Instantiate(g, transform.position + new Vector3(Random.Range(-maximumOffset.x, maximumOffset.x), Random.Range(-maximumOffset.y, maximumOffset.y), 0), Quaternion.identity);
		tmp.GetComponent<Death>().DeathEvent += arena.OnEnemyDeath;
		
		if(parachute) {
			Object.Instantiate(parachute, tmp.transform, false);
		}
		Hitpoints hp = tmp.GetComponent<Hitpoints>();
		// Current hitpoints are halved with a chance of 5% per arenaEnemies level, so level 4
		// gives 20%; extraHP is then added to both values.
		if(PFSaveData.instance.getValue<int>("arenaEnemies") * 5f > Random.Range(0, 100f)) {
			hp.hitpoints /= 2f;
		}
		hp.maxHitpoints += extraHP;
		hp.hitpoints += extraHP;
	}
}
