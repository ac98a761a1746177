/*
 * Spin-up gun. While the trigger is held, Update plays a charge sound and counts chargeTimer up,
 * and Use fires only once the timer reaches timeToCharge, starting a looping shot sound on the
 * first shot. Releasing the trigger resets the timer and plays the stop sound if the gun had been
 * firing. Higher levels tighten the spray.
 */
using UnityEngine;

public class WeaponMinigun : WeaponBullet
{
	#region variables
	private float chargeTimer;
	public AudioClip chargesound;
	public AudioClip shootsound;
	public AudioClip stopsound;
	private bool running;
	private bool charging;
	public float timeToCharge = 0.5f;

	[SerializeField]

	private float minSpray = 0.1f;
	#endregion

	public WeaponMinigun()
        : base()
	{
	}

	public override void Awake()
	{
		base.Awake();
		// Spray moves from the configured value at level 1 to minSpray at level 5. For example,
		// 0.3 and 0.1 at level 3 give 0.2.
		sprayValue = Mathf.Lerp(sprayValue, minSpray, (level - 1.0f) / 4.0f);
	}

	public override void Update()
	{
		base.Update();

		if (!isFiring)
		{
			chargeTimer = 0.0f;

			if (charging)
			{
				audioSource.Stop();
				charging = false;
			}

			if (running)
			{
				audioSource.Stop();
				audioSource.clip = stopsound;
				audioSource.loop = false;
				audioSource.Play();
				running = false;
			}

		}
		else
		{
			if (chargeTimer < timeToCharge)
			{
				if (!charging)
				{
					audioSource.Stop();
					audioSource.clip = chargesound;
					audioSource.loop = false;
					audioSource.Play();
					charging = true;
				}
				chargeTimer += Time.deltaTime;
			}
		}

	}

	public override void Use(PFCharacterMovement movementComponent)
	{
		if (hasAmmo())
		{
			if (chargeTimer >= timeToCharge)
			{
				if (!running)
				{
					audioSource.clip = shootsound;
					audioSource.loop = true;
					audioSource.Play();
					running = true;
				}

				shootRecoilValue = shootRecoil;
				shakeScreen();
				FireBullet();
				Ammo--;
			}
		}
		else if (!isFiring || !hasAmmo())
		{
			audioSource.PlayOneShot(triggerSound);
			holder.tryChangeWeapon();
			Ammo = -1;
		}
	}
}
