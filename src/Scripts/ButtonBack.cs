using UnityEngine;
using UnityEngine.Events;

public class ButtonBack : MonoBehaviour {

	public UnityEvent method;
	
	// Update is called once per frame
	void Update () {
		// Polled every frame, so one press of "Cancel" fires the event once.
		if (Input.GetButtonDown ("Cancel")) {
			method.Invoke ();
		}	
	}
}
