/*
 * When the object is destroyed during play, spawns a copy of each configured particle system at
 * the object's position plus an offset mirrored by its horizontal scale. Nothing spawns while
 * quitting, in a menu, in power-save mode or while the shared static flag is off; every Start sets
 * that flag back to true.
 */
using UnityEngine;

public class SpawnParticleOnDestroy : MonoBehaviour {
	public Vector3 offset;
	public ParticleSystem[] particles;

	public static bool shouldSpawnParticlesOnDeath=true;

	[HideInInspector]
	public bool isApplicationQuitting = false;
	
	void OnApplicationQuit() {
		isApplicationQuitting = true;
	}
	
	void Start(){
		shouldSpawnParticlesOnDeath = true;
	}

	public void OnDestroy(){
		if(!isApplicationQuitting && !PFGameHandler.instance.isInMenu() && shouldSpawnParticlesOnDeath){
			if(PFGameHandler.instance.powersaveMode)
				return;
			// Scaling only x by localScale.x mirrors the offset for objects flipped by negative
			// scale.
			offset = new Vector3(offset.x*transform.localScale.x,offset.y,offset.z);
			foreach(ParticleSystem particl in particles){
                        
				ParticleSystem clone = Instantiate(particl);
				clone.transform.position = transform.position + offset;

				// When frames are slow or the game is in the arena, particles lose their whole
				// lifetime on their first collision.
				if(Time.deltaTime > 0.3 || PFGameHandler.instance.isInArena()){
					var collisionModule = clone.collision;
					collisionModule.lifetimeLoss = 100;
				}

				clone.Play ();
				// Each clone removes itself once its system duration has elapsed.
				Destroy(clone.gameObject,clone.duration);
			}
		}
	}
}
