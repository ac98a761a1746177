/*
 * When this object is destroyed during a level, spawns each listed object at this object's 2D
 * position plus its offset and copies this object's rotation. OnApplicationQuit sets a flag so
 * that destruction while quitting spawns nothing.
 */
using UnityEngine;


public class SpawnOnDestroy : MonoBehaviour {


	public SpawnInfo[] spawnInfos;
	
	[System.Serializable]
	public struct SpawnInfo{
		public GameObject objToSpawn;
		public Vector2 relativeObjPos;       
	}

	//internal
	[HideInInspector]
	public bool isApplicationQuitting;

	private void OnApplicationQuit()
	{        
		isApplicationQuitting = true;
	}
	
	void OnDestroy()
	{
		if (PFGameHandler.instance.isInLevel () == true && isApplicationQuitting == false) {
			for(int i = 0; i < spawnInfos.Length; i++){
				GameObject buffer = Instantiate <GameObject>(spawnInfos[i].objToSpawn);
				// The positions are added as Vector2, so the spawned object's z becomes 0. The
				// offset is not rotated with the object.
				buffer.transform.position = spawnInfos[i].relativeObjPos + new Vector2(transform.position.x, transform.position.y);
				buffer.transform.rotation = transform.rotation;
			}
		}
	}

}
