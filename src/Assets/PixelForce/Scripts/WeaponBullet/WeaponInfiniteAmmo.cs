/*
 * Reports a fixed ammo count of 20 for every holder, so the base hasAmmo check passes.
 */
using UnityEngine;

public class WeaponInfiniteAmmo : WeaponBullet
{
	public WeaponInfiniteAmmo()
        : base()
	{
	}

	public override int getAmmo()
	{
		return 20;
	}
}
