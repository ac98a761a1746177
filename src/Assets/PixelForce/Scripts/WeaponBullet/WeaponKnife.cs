/*
 * Melee weapon with endless ammo. On each strike it tilts to -90 degrees, then restores its facing
 * after the cooldown or after 0.2 s, whichever is shorter.
 */
using UnityEngine;

public class WeaponKnife : WeaponInfiniteAmmo
{
	public WeaponKnife()
        : base()
	{
	}

	public override void FireBullet()
	{
		base.FireBullet();

		if (holder.isLeft)
		{
			transform.localRotation = Quaternion.Euler(0, 0, -90);
		}
		else
		{
			transform.localRotation = Quaternion.Euler(0, 0, -90);
		}

		Invoke("Reset", getCooldown() < 0.2f ? getCooldown() : 0.2f);
	}

	private void Reset()
	{
		if (holder.isLeft)
		{
			// Reset sets world angles: y of 180 when the holder faces left, 0 otherwise.
			transform.eulerAngles = new Vector3(0, 180, 0);
		}
		else
		{
			transform.eulerAngles = new Vector3(0, 0, 0);
		}
	}
}
