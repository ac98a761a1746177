/*
 * Applies one-off changes to every enemy present at activation. It adds view distance and
 * multiplies shoot cooldown, max speed and current hitpoints, touching only the components each
 * enemy has.
 */
using UnityEngine;

public class PickupChangeEnemyStats : PickupBase {

	public float add_viewDistance;
	public float mult_shootCooldown = 1;
	public float mult_maxSpeed = 1;
	public float mult_hitpoints = 1;

	public override void onActivated ()
	{
		// Enemies spawned later are not found here and keep their stats.
		GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");
		foreach(GameObject enemy in enemies){
			AiFindEnemy aiFindEnemy = enemy.GetComponent<AiFindEnemy>();
			AiShootAtEnemy shootatEnemy = enemy.GetComponent<AiShootAtEnemy>();
			PFCharacterMovement enemyMovement = enemy.GetComponent<PFCharacterMovement>();
			if(aiFindEnemy){aiFindEnemy.targetRadius += add_viewDistance;}
			if(shootatEnemy){shootatEnemy.shootCooldown *= mult_shootCooldown;}
			if(enemyMovement){enemyMovement.MaxSpeed *= mult_maxSpeed;}

			AIStanding standing = enemy.GetComponent<AIStanding>();
			if(standing){
				standing.maxDistanceToPlayer += add_viewDistance;
				// Standing enemies use the view bonus on their max distance to the player and the
				// cooldown multiplier on their raycast check interval.
				standing.rayCastCheckIntervall *= mult_shootCooldown;
			}

			Hitpoints hp = enemy.GetComponent<Hitpoints>();
			if(hp){
				// Only current hitpoints scale, not the maximum.
				hp.hitpoints *= mult_hitpoints;
			}
		}
	}
}
