/*
 * Uses the saved pixel coin count as the player's ammo. Start copies it into Ammo, and getAmmo
 * reads it directly. Each player Use made while coins remain spends one coin.
 */
using UnityEngine;

public class WeaponPixelblaster : WeaponBullet
{
	public WeaponPixelblaster()
        : base()
	{
	}

	void Start()
	{
		calculateCooldown();
		Ammo = SaveKeys.getPixelCoins();
	}

	public override int getAmmo()
	{
		if (holder.tag == "Player")
		{
			return SaveKeys.getPixelCoins();
		}
		else
		{
			return 2;
		}
	}

	public override void Use(PFCharacterMovement movementComponent)
	{
		base.Use(movementComponent);

		if (holder.tag == "Player" && hasAmmo())
		{
			SaveKeys.addPixelCoins(-1);
		}
	}

}
