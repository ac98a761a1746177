/*
 * While enabled, adds zoomOutAmmount to the game's ZoomAmount, and takes it off again when
 * disabled.
 */
using UnityEngine;

public class WeaponSniper : WeaponBullet
{
	#region variables
	public float zoomOutAmmount;
	#endregion

	public WeaponSniper()
        : base()
	{
	}

	public void OnEnable()
	{
		PFGameHandler.instance.ZoomAmount += zoomOutAmmount;
	}

	public void OnDisable()
	{
		PFGameHandler.instance.ZoomAmount -= zoomOutAmmount;
	}
}
