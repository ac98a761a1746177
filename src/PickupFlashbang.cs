/*
 * Blinds all current enemies for 15 seconds. It saves each one's view range under its name, sets
 * that range to zero, then restores the saved value on enemies still present. AiFindEnemy uses
 * targetRadius; otherwise AIStanding uses maxDistanceToPlayer.
 */
using UnityEngine;
using System.Collections.Generic;

public class PickupFlashbang : PickupBase {

	Dictionary<string, float> lastEnemyViewDistance;
	
	public override void onActivated ()
	{
		lastEnemyViewDistance = new Dictionary<string, float>();
		GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");
		foreach(GameObject enemy in enemies){
			AiFindEnemy ai = enemy.GetComponent<AiFindEnemy>();
			AIStanding aiS = enemy.GetComponent<AIStanding>();
			// Enemies with the same name share one entry, so a later one overwrites an earlier
			// one's saved range.
			if(lastEnemyViewDistance.ContainsKey(enemy.name)){
				if(ai){
					lastEnemyViewDistance[enemy.name] = ai.targetRadius;
				}
				else if(aiS){
					lastEnemyViewDistance[enemy.name] = aiS.maxDistanceToPlayer;
				}
			}else{

				if(ai){
					lastEnemyViewDistance.Add(enemy.name, ai.targetRadius);
				}
				else if(aiS){
					lastEnemyViewDistance.Add(enemy.name, aiS.maxDistanceToPlayer);
				}
			}

			if(ai){
				ai.targetRadius = 0;
			}
			else if(aiS){
				aiS.maxDistanceToPlayer = 0;
			}
			// This call is inside the loop, so resetValues is scheduled once per enemy; each run
			// restores the same stored values.
			Invoke("resetValues", 15);
		}			



	}

	private void resetValues(){
		GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");
		foreach(GameObject enemy in enemies){
			AiFindEnemy ai = enemy.GetComponent<AiFindEnemy>();
			AIStanding aiS = enemy.GetComponent<AIStanding>();
			// Enemies spawned after the flash have no entry and are skipped.
			if(!lastEnemyViewDistance.ContainsKey(enemy.name)){
				continue;
			}

			if(ai){
				ai.targetRadius = lastEnemyViewDistance[enemy.name];
			}
			else if(aiS){
				aiS.maxDistanceToPlayer = lastEnemyViewDistance[enemy.name];
			}
		}			
	}
}
