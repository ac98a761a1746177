/*
 * After a delay, sets every listed GameObject active or inactive according to enableObjects, then
 * ends the effect.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIEnableGameobject : UIEffectBase
{
	public GameObject[] objects;
	public bool enableObjects;
	public bool forceOppisiteStateOnStart;
	public float waitForSeconds;


	public void Start()
	{

		// Putting the objects in the opposite state first makes the later switch visible.
		if(forceOppisiteStateOnStart)
			foreach(GameObject g in objects)
				g.SetActive(!enableObjects);
	}


	public override void startEffect()
	{
		StartCoroutine(perform());

	}



	IEnumerator perform()
	{

		yield return new WaitForSeconds(waitForSeconds);

		foreach(GameObject g in objects)
			g.SetActive(enableObjects);
		
		onEffectEnd();
	}
}
