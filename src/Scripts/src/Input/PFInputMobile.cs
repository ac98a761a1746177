/*
 * Input for touch devices that also accepts axis input: each query combines the on-screen buttons
 * recorded in PFInput with Unity's input axes, and every query returns idle values while input is
 * disabled.
 */
using UnityEngine;

public class PFInputMobile : PFInput {

	public override float getForwardAcceleration(){
		if(isInvalid())
			return 0f;
		float acceleration=0;
		//2 different types of input, key and axes
		acceleration = UnityEngine.Input.GetAxisRaw ("Horizontal");
		acceleration += PFInput.getButtonState("buttonRight")?1:0;
		acceleration += PFInput.getButtonState("buttonLeft")?-1:0;
		return acceleration;
	}

	public override bool jump(){
		if(isInvalid())
			return false;
		// The Jump axis counts only when it reads exactly 1.
		return PFInput.getButtonState("buttonJump") || UnityEngine.Input.GetAxis ("Jump") == 1;
	}

	public override bool shoot(){
		if(isInvalid())
			return false;
		return PFInput.getButtonState("buttonShoot") || UnityEngine.Input.GetAxis ("Fire1") == 1;
	}

	public override bool item(){
		if(isInvalid())
			return false;
		return PFInput.getButtonState("buttonItem") ||  UnityEngine.Input.GetAxis ("Fire2") == 1;
	}
	
	public override bool switchWeapon(){
		if(isInvalid())
			return false;
		// True only on the frame the button is released.
		return  UnityEngine.Input.GetButtonUp("SwitchWeapon");
	}

}
