/*
 * A projectile weapon with no behaviour beyond WeaponBullet, usable as its own component type.
 */
using UnityEngine;

public class WeaponSpecial : WeaponBullet
{
	public WeaponSpecial()
        : base()
	{
	}
}
