/*
 * Feeds player input from the PFInput singleton into the character controller queries. Horizontal
 * movement reads zero while canMove is false and, as a side effect, turns the character whenever
 * input points against its facing.
 */
using UnityEngine;

public class PFPlayerController : PFCharacterController
{

	public override float updateHorizontalMovement() {
		if (canMove) {
			float input = PFInput.getInstance().getForwardAcceleration();
			// Zero input never changes facing; only input opposite the current facing flips it.
			if(isLeft && input > 0 || !isLeft && input < 0 ){
				isLeft = !isLeft;
			}
			return input;
		}
		return 0;
	}
	
	public override bool wantsJump() {
        return PFInput.getInstance().jump();
	}
	
	public override bool shouldShoot() {
		return PFInput.getInstance().shoot();
	}

	public override bool wantUseItem() {
		return PFInput.getInstance().item();
	}
	
	public override bool wantSwitchWeapon() {
		return PFInput.getInstance().switchWeapon();
	}
}
