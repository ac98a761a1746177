/*
 * Jitters a set of UI rects around their captured anchored positions for shakeLength seconds,
 * moving all by one shared random offset each frame, then restores them and ends the effect.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIEffectShake : UIEffectBase
{

	public RectTransform[] objectsToShake;
	Vector2[] objectsStartPos;

	public float shakeLength = 0.3f;
	public float shakeStrength = 8f;
	public bool dampenAtEnd;
	
	public void Shake()
	{
		StartCoroutine(Shaking()); 
	}

	public override void startEffect()
	{
		// Shake reads these captured positions, so startEffect must run before it.
		objectsStartPos = new Vector2[objectsToShake.Length];
		for(int i = 0; i < objectsToShake.Length; i ++)
		{
			objectsStartPos[i] = objectsToShake[i].anchoredPosition;
		}

		Shake();

	}
	
	IEnumerator Shaking()
	{
		float timer = shakeLength;
		
		while(timer > 0)
		{
			resetPositions();

			timer -= Time.deltaTime;

			// With dampenAtEnd the radius stays full until the last third, then falls linearly to
			// zero; for example, length 0.3 and timer 0.06 give 0.6 × 8 = 4.8.
			Vector2 tmpOffset = UnityEngine.Random.insideUnitCircle * shakeStrength * (dampenAtEnd ? Mathf.Min((timer/shakeLength)*3,1f) : 1);

			foreach(RectTransform g in objectsToShake)
			{
				g.anchoredPosition += tmpOffset;
			}
			yield return null;
		}

		resetPositions();
		onEffectEnd();
	}

	void resetPositions()
	{
		for(int i = 0; i < objectsToShake.Length; i ++)
		{
			objectsToShake[i].anchoredPosition = objectsStartPos[i];
		}
	}


	bool getRandTrueFalse()
	{
		return Time.frameCount%2 == 0;
	}
}
