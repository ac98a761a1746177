/*
 * Routes the bullet's damage property to the dmg field of the Explosion component. That component
 * is fetched on first use, so the base scale calculation also reads the explosion damage.
 */
using UnityEngine;

[RequireComponent(typeof(Explosion))]
public class BulletLauncherGrenade : Bullet
{
	#region variables
	private Explosion explosion;
	#endregion

	public override float damage
	{
		get
		{
			if (!explosion)
			{
				explosion = GetComponent<Explosion>();
			}
			return explosion.dmg;
		}
		set
		{
			if (!explosion)
			{
				explosion = GetComponent<Explosion>();
			}
			explosion.dmg = value;
		}
	}
}
