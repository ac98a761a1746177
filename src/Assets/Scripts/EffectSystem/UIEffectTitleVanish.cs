/*
 * Shrinks a rect linearly from full size to zero after a start delay, optionally deactivates its
 * GameObject, then ends the effect.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIEffectTitleVanish : UIEffectBase
{

    public float vanishSpeed = 1.0f;
    public float waitSecondsStart = 1.0f;
	public bool disableAfterEffect;
    RectTransform rect;

    public override void startEffect()
    {

        rect = GetComponent<RectTransform>();
        rect.localScale = new Vector3(1, 1, 1);
        StartCoroutine(perform());

    }



    IEnumerator perform()
    {

        yield return new WaitForSeconds(waitSecondsStart);
        float scale = 1;
        rect.localScale = new Vector3(scale, scale, 1);
        while (scale > 0f)
        {


            scale -= vanishSpeed * Time.deltaTime;
            rect.localScale = new Vector3(scale, scale, 1);
            yield return null;
        }

        // A final step can push the scale below zero, so it is set to exactly zero before the
        // optional deactivation.
        rect.localScale = Vector3.zero;
		if(disableAfterEffect)
			this.gameObject.SetActive(false);
        onEffectEnd();
    }

}
