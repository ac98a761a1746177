/*
 * When the crate dies outside the arena, it drops loot with probability spawnProbability; 70
 * percent of drops are pickupObject and 30 percent are hpObject.
 */
using UnityEngine;

public class LootCrate : MonoBehaviour 
{
	public GameObject hpObject;
	public GameObject pickupObject;
	public float spawnProbability = 0.03f;


	// Use this for initialization
	void Start ()
    {
		Death deathScript = GetComponent<Death>();
        deathScript.DeathEvent += Death_DeathEvent;
	}

    void Death_DeathEvent(object sender, DeathEventArgs e)
    {
        if(PFGameHandler.instance.isInArena())
        {
            return;
        }

        // Example: a spawnProbability of 0.03 gives a pickup 2.1 percent of the time and health
        // 0.9 percent of the time.
        if (UnityEngine.Random.Range(0f, 1f) < spawnProbability)
        {
            if(UnityEngine.Random.Range(0f, 1f) < 0.7f)
            {
                Instantiate(pickupObject, transform.position, Quaternion.identity);
            }
            else
            {
                Instantiate(hpObject, transform.position, Quaternion.identity);
            }
        }
    }

}
