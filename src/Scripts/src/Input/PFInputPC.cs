/*
 * Keyboard and mouse input: each query checks a fixed key or mouse button alongside the matching
 * Unity input axis, and reports idle values while input is disabled.
 */
using UnityEngine;


public class PFInputPC : PFInput {
	
	public override float getForwardAcceleration(){
		if(isInvalid())
			return 0f;

		return UnityEngine.Input.GetAxisRaw ("Horizontal");
	}

	public override bool jump(){
		if(isInvalid())
			return false;

		return UnityEngine.Input.GetKey(KeyCode.Space) || UnityEngine.Input.GetAxis ("Jump") == 1;
	}

	public override bool shoot(){
		if(isInvalid())
			return false;

		// Held left mouse button or a full Fire1 axis means shooting.
		return UnityEngine.Input.GetMouseButton (0) || UnityEngine.Input.GetAxis ("Fire1") == 1;
	}
	
	public override bool item(){
		if(isInvalid())
			return false;

		return UnityEngine.Input.GetKey (KeyCode.G) || UnityEngine.Input.GetAxis ("Fire2") == 1;
	}

	public override bool switchWeapon(){
		if(isInvalid())
			return false;

		// Fires only on the release frame of the button.
		return UnityEngine.Input.GetButtonUp("SwitchWeapon");
	}
}
