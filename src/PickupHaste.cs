using UnityEngine;

public class PickupHaste : PickupBase {

	public float percent;
	public float time;

	float previousmaxSpeed;
	float previousAccelleration;
	float previousBreakforce;

	public override void onActivated ()
	{
		previousmaxSpeed = PFGameHandler.instance.playerMovementComponent.MaxSpeed;
		previousAccelleration = PFGameHandler.instance.playerMovementComponent.Acceleration;
		previousBreakforce = PFGameHandler.instance.playerMovementComponent.BreakForce;
		PFGameHandler.instance.playerMovementComponent.MaxSpeed *= 1 + (percent / 100);
		PFGameHandler.instance.playerMovementComponent.Acceleration *= 1 + (percent / 100);
		PFGameHandler.instance.playerMovementComponent.BreakForce *= 1 + (percent / 100);
		Invoke("Reset", time);
	}

	void Reset(){
		PFGameHandler.instance.playerMovementComponent.MaxSpeed = previousmaxSpeed;
		PFGameHandler.instance.playerMovementComponent.Acceleration = previousAccelleration;
		PFGameHandler.instance.playerMovementComponent.BreakForce = previousBreakforce;
		Remove ();
	}
}
