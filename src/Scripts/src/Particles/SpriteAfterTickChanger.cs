/*
 * Switches the sprite at fixed physics-step counts counted from when the object starts.
 */
using UnityEngine;

public class SpriteAfterTickChanger : MonoBehaviour {

	public SpriteInfo[] spriteInfo;

	private SpriteRenderer sprRend;

	private int tickTimer = 0;
	void Start(){
		sprRend = GetComponent<SpriteRenderer>();
	}

	public void changeSprite(Sprite newSprite){
		changeSprite (newSprite, 0);
	}

	public void changeSprite(Sprite newSprite, int index){
		// Only entries whose tick has not yet passed will show the new sprite.
		spriteInfo [index].spriteToDisplay = newSprite;
	}

	void FixedUpdate () {
		foreach(SpriteInfo info in spriteInfo){
			// The counter never resets, so each entry shows at most once; when entries share a
			// tick, the later one wins.
			if(tickTimer == info.tickToDisplayAt){
				sprRend.sprite = info.spriteToDisplay;
			}
		}
		tickTimer++;
	}

	[System.Serializable]
	public struct SpriteInfo{
		public Sprite spriteToDisplay;
		public int tickToDisplayAt;
	}
}
