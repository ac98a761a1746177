/*
 * Sets the time scale to newScale after 0.7 seconds and back to 1 at 11 seconds.
 */
using UnityEngine;

public class PickupTimeDialation : PickupBase {
	
	public float newScale;

	public override void onActivated ()
	{
		Invoke("SlowTime", 0.7f);
		Invoke("ResetTime", 11f);
	}

	void ResetTime(){
		Time.timeScale = 1;
	}

	void SlowTime(){
		Time.timeScale = newScale;
	}
}
