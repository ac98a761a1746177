/*
 * Whenever the Hitpoints on this object raise HitEvent, spawns each configured effect at this
 * object's position plus its offset. It subscribes in OnEnable and unsubscribes in OnDisable, so a
 * disabled object spawns nothing.
 */
using UnityEngine;

[RequireComponent(typeof(Hitpoints))]
public class SpawnEffectOnHitEvent : MonoBehaviour {

	public Spawns[] spawnEffects;

	private Hitpoints hp;

	[System.Serializable]
	public struct Spawns{
		public GameObject objectToSpawn;
		public Vector3 spawnOffset;
		public Vector3 eulerRotation;
		public float destroyAfter;
	}

	void OnEnable(){
		hp = GetComponent<Hitpoints> ();
		hp.HitEvent += hitEvent;
	}
	
	void hitEvent (object sender, HitpointsEventArgs e)
	{
		foreach(Spawns spawn in this.spawnEffects){
			GameObject spawnedObject = GameObject.Instantiate(spawn.objectToSpawn, this.transform.position + spawn.spawnOffset, Quaternion.Euler(spawn.eulerRotation));

			ParticleSystem particleSystem = spawnedObject.GetComponent<ParticleSystem>();

			// During a long frame (deltaTime over 0.3 s) or in the arena, a lifetime loss of 100
			// removes particles on their first collision. This reads a ParticleSystem from every
			// spawned object.
			if(Time.deltaTime > 0.3 || PFGameHandler.instance.isInArena())
			{
				ParticleSystem.CollisionModule collisionModule = particleSystem.collision;
				collisionModule.lifetimeLoss = 100;
			}

			// A destroyAfter of zero or less leaves the effect in the scene.
			if(spawn.destroyAfter > 0)
			{
				GameObject.Destroy(spawnedObject,spawn.destroyAfter) ;
			}
		}
	}

	void OnDisable () {
		hp.HitEvent -= hitEvent;
	}
}
