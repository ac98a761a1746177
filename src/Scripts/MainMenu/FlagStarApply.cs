/*
 * Binds the first three child images to the inherited star slots on every enable, then fills them
 * from a star count through UIBase.
 */
using UnityEngine;
using UnityEngine.UI;

public class FlagStarApply : UIBase {

	void OnEnable () {
        star1 = transform.GetChild(0).GetComponent<Image>();
        star2 = transform.GetChild(1).GetComponent<Image>();
        star3 = transform.GetChild(2).GetComponent<Image>();
    }

	public void applyStarImages(int stars)
	{
		this.setStarImages(stars);
	}
}
