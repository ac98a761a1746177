/*
 * Adds ammo to the player's primary bullet weapon based on its identifier. For the pixelblaster
 * identifier it instead gives 350 cash and changes the shown description.
 */
using UnityEngine;

public class PickupAmmoRefill : PickupBase {

	public int amount;
	public int cbowAmount;
	public int flameThrowerAmount;

	public override void onActivated ()
	{
		// A primary weapon that is not a bullet weapon gets nothing.
		if(PFGameHandler.instance.player.getPrimaryWeapon() is WeaponBullet){
			WeaponBullet gun = (WeaponBullet)PFGameHandler.instance.player.getPrimaryWeapon();
			if(gun.identifier == "cbow"){
				gun.Ammo += cbowAmount;
			}else if(gun.identifier == "flamethrower"){
				gun.Ammo += flameThrowerAmount;
			}else if(gun.identifier == "pixelblaster"){
				description = "You gain 350$!";
				SaveKeys.addCash(350);
			}else{
				gun.Ammo += amount;
			}
		}
	}
}
