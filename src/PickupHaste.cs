/*
 * For time seconds, raises the player's max speed, acceleration and brake force by percent. It
 * then takes back exactly the increase and removes the pickup.
 */
using UnityEngine;

public class PickupHaste : PickupBase {

	public float percent;
	public float time;

	/// <summary>
	/// These first hold the pre-haste values and are then overwritten with the deltas.
	/// </summary>
	float previousmaxSpeed;
	float previousAccelleration;
	float previousBreakforce;

	public override void onActivated ()
	{
		previousmaxSpeed = PFGameHandler.instance.playerMovementComponent.MaxSpeed;
		previousAccelleration = PFGameHandler.instance.playerMovementComponent.Acceleration;
		previousBreakforce = PFGameHandler.instance.playerMovementComponent.BreakForce;
		// With percent 20, a MaxSpeed of 5 becomes 6.
		PFGameHandler.instance.playerMovementComponent.MaxSpeed *= 1 + (percent / 100);
		PFGameHandler.instance.playerMovementComponent.Acceleration *= 1 + (percent / 100);
		PFGameHandler.instance.playerMovementComponent.BreakForce *= 1 + (percent / 100);
		// from here on they hold what this haste added (the setters cap it), and Reset takes only that off again
		previousmaxSpeed = PFGameHandler.instance.playerMovementComponent.MaxSpeed - previousmaxSpeed;
		previousAccelleration = PFGameHandler.instance.playerMovementComponent.Acceleration - previousAccelleration;
		previousBreakforce = PFGameHandler.instance.playerMovementComponent.BreakForce - previousBreakforce;
		// Invoke finds the method by its string name, so renaming Reset breaks this without a
		// compile error.
		Invoke("Reset", time);
	}

	/// <summary>
	/// Subtracting deltas rather than restoring old values keeps changes other pickups made in the
	/// meantime.
	/// </summary>
	void Reset(){
		PFGameHandler.instance.playerMovementComponent.MaxSpeed -= previousmaxSpeed;
		PFGameHandler.instance.playerMovementComponent.Acceleration -= previousAccelleration;
		PFGameHandler.instance.playerMovementComponent.BreakForce -= previousBreakforce;
		Remove ();
	}
}
