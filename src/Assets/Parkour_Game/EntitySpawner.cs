/*
 * Spawns amountToSpawn copies of objectToSpawn here, one every timeIntervall seconds, with the
 * first after one full interval. amountToSpawn counts down to zero as it goes.
 */
using UnityEngine;
using System.Collections;

public class EntitySpawner : MonoBehaviour 
{

	public GameObject objectToSpawn;
	public float timeIntervall;
	public int amountToSpawn;

	// Use this for initialization
	void Start () 
    {
        StartCoroutine(spawnEnemies());
	}

	IEnumerator spawnEnemies()
	{
		while(amountToSpawn > 0)
		{
			yield return new WaitForSeconds(timeIntervall); 
			Instantiate(objectToSpawn, transform.position, Quaternion.identity);
			amountToSpawn--;	
		}
	}

}
