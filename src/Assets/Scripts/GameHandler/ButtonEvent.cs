/*
 * Broadcasts a button ID through one static event shared by all instances, either at once, one
 * frame later, or from code via sendID.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class ButtonEvent : MonoBehaviour
{
	public int buttonID;

	public static event ButtonPressed OnButtonPressed;


	   
	public void onPressed()
	{
		// The event is null when nothing has subscribed, so the check prevents an exception.
		if(OnButtonPressed != null)
			OnButtonPressed.Invoke(buttonID);
	}

	public void onPressedNextFrame()
	{
		StartCoroutine(nextFrame());
	}

	IEnumerator nextFrame()
	{
		yield return null;
		onPressed();
	}

	public static void sendID(int id)
	{
		if(OnButtonPressed != null)
			OnButtonPressed.Invoke(id);
	}

	public delegate void ButtonPressed(int id); // delegate

}
