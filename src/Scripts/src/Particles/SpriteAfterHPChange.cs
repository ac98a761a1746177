/*
 * While visible, swaps this object's sprite according to its current hitpoints using a configured
 * list of thresholds.
 */
using UnityEngine;

public class SpriteAfterHPChange : MonoBehaviour {

	public SpriteInfo[] spriteInfos;

	private Hitpoints hitpoints;

	private bool visible;

	void Start () {
		hitpoints = GetComponent<Hitpoints> ();
	}

	public void OnBecameVisible(){
		visible = true;
	}
	
	public void OnBecameInvisible(){
		visible = false;
	}
	
	void Update () {
		if(hitpoints && visible){
			foreach(SpriteInfo info in spriteInfos){
				// The first entry in array order whose threshold exceeds current health wins, so
				// with thresholds 30 and 70 health 20 picks the first and health 50 the second; at
				// or above every threshold the sprite is left unchanged.
				if(info.healthLessThan > hitpoints.hitpoints){
					GetComponent<SpriteRenderer>().sprite = info.sprite;
					break;
				}
			}
		}
	}

	[System.Serializable]
	public struct SpriteInfo{
		public Sprite sprite;
		public float healthLessThan;
	}
}
