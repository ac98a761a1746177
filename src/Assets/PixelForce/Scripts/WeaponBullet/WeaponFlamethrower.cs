/*
 * Keeps a looping sound and flame particles going while the trigger is held. The first Use starts
 * a coroutine that plays the flames until isFiring turns false, then stops both the flames and the
 * sound. Each call still fires bullets through the base Use.
 */
using System.Collections;
using UnityEngine;

public class WeaponFlamethrower : WeaponBullet
{
	#region variables
	public ParticleSystem flames;

	private bool running;
	#endregion

	public override void Use(PFCharacterMovement movementComponent)
	{
		base.Use(movementComponent);

		if (!running)
		{
			StartCoroutine("Flames", movementComponent);
		}
	}

	public override void PlayerStart()
	{
		base.PlayerStart();
		// Looping is set here so that the shot sound, started once, lasts for the whole burst.
		audioSource.loop = true;
	}

	protected override void playShootSound()
	{
		// Starts the sound only at the beginning of a burst, so repeated shots do not restart it.
		if (!running)
		{
			audioSource.Play();
		}
	}

	#region Couroutines

	private IEnumerator Flames(PFCharacterMovement movementComponent)
	{
		while (isFiring)
		{
			if (!running)
			{
				flames.Play();
			}

			running = true;
			yield return null;
		}

		running = false;
		flames.Stop();
		audioSource.Stop();
	}

	#endregion
}
