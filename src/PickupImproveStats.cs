/*
 * Applies permanent stat changes on activation: weapon cooldown, range and spray, a global damage
 * modifier, movement and jump multipliers, max hitpoints, healing, and cash or pixel coin grants.
 * Multiplier defaults of 1 and additive defaults of 0 make unset fields no-ops.
 */
using UnityEngine;

public class PickupImproveStats : PickupBase {
	
	public float add_weaponDmg;
	[Header ("Weapon")]
	public float multip_weaponCooldown = 1;
	public float add_bulletDist;

	public float mult_spray = 1;

	[Header ("Player Move Stuff")]
	public float multip_playerMovespeed = 1;
	public float multip_playerJumpheight = 1;

	[Header ("Hitpoints")]
	public float add_maxHitPoints = 0;
	public float heal_hitpoints = 0;

	[Header ("Financial")]
	public int add_cash;
	public int add_pixelcoins;

	
	public override void onActivated ()
	{
		Weapon weaponPrim = PFGameHandler.instance.player.getPrimaryWeapon ();
		Weapon weaponSec = PFGameHandler.instance.player.getSecondaryWeapon ();
		PFCharacterMovement playerMovement = PFGameHandler.instance.playerMovementComponent;
		Hitpoints playerHP = PFGameHandler.instance.playerHP;

		// Both weapons are used without null checks, so the player must hold a primary and a
		// secondary weapon.
		weaponPrim.cooldown *= multip_weaponCooldown;
		weaponSec.cooldown *= multip_weaponCooldown;

		// Range and spray apply only to bullet weapons.
		if(weaponPrim is WeaponBullet){
			((WeaponBullet)weaponPrim).maxDistance += add_bulletDist;
			((WeaponBullet)weaponPrim).sprayValue *= mult_spray;
		}
		if(weaponSec is WeaponBullet){
			((WeaponBullet)weaponSec).maxDistance += add_bulletDist;
			((WeaponBullet)weaponSec).sprayValue *= mult_spray;
		}

		PFGameHandler.instance.PLAYERDAMAGE_MODIFIER += add_weaponDmg;
		// multip_playerMovespeed also scales acceleration, air movement and brake force, not just
		// max speed.
		playerMovement.Acceleration *= multip_playerMovespeed;
		playerMovement.AirMovementFactor *= multip_playerMovespeed;
		playerMovement.BreakForce *= multip_playerMovespeed;
		playerMovement.MaxSpeed *= multip_playerMovespeed;
		playerMovement.JumpStrength *= multip_playerJumpheight;

		if (add_maxHitPoints != 0){
			// Max hitpoints never drop below 1. Only a positive change also adds to current
			// hitpoints: +20 max raises hitpoints by 20, while -20 leaves them as they are.
			playerHP.maxHitpoints = Mathf.Max(1, playerHP.maxHitpoints + add_maxHitPoints);
			playerHP.hitpoints += Mathf.Max(0, add_maxHitPoints);

			// Refreshes the health bar, found by object name.
			GameObject.Find ("HealthBar").GetComponent<HealthBarHandler> ().UpdateHp ();
		}

		if(heal_hitpoints != 0){
			PFGameHandler.instance.playerHP.ApplyHeal(heal_hitpoints, gameObject);
		}

		if(add_cash != 0){
			SaveKeys.addCash(add_cash);
		}

		if(add_pixelcoins != 0){
			PluginAnalytics.PixelCoinsPickup(add_pixelcoins);

			SaveKeys.addPixelCoins(add_pixelcoins);
		}
			

	}

}
