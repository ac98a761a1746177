/*
 * Projectile weapon. A Use with ammo plays the shot sound, kicks the weapon back, shakes the
 * camera, spawns a bullet set up with this weapon's stats and spends one round. A Use without ammo
 * plays the trigger sound, asks the holder to switch weapons and sets ammo to zero. The kick
 * decays toward zero every frame and is applied as a backward shift of the x offset. Holders other
 * than the player report a fixed ammo of 2, so they never run dry.
 */
using UnityEngine;

public class WeaponBullet : Weapon
{
	#region variables
	public AudioClip triggerSound;

	[Header("Bullet Config")]
	public float bulletSpeed;
	public float maxDistance;
	public float sprayValue;
	public float shootRecoil;
	public int timesToBounce;
	public int timesToPierce;

	public LayerMask pierceLayers;

	[SerializeField]
	private int ammo;
	public int maxAmmo;

	public bool fullAuto;

	public GameObject bulletToShoot;
	protected float shootRecoilValue;
	private float staticWeaponOffsetX;
	private CameraFollow cameraScript;
	private bool isAmmoWeapon;
	#endregion

	public WeaponBullet() : base()
	{
	}

	public int Ammo
	{
		get
		{
			return ammo;
		}
		// Only the upper bound is capped at maxAmmo. Lower values, including negative ones, are
		// stored as given.
		set
		{
			ammo = value;
			if (ammo > maxAmmo)
			{
				ammo = maxAmmo;
			}
		}
	}


	public override void Awake()
	{
		base.Awake();
		// The configured x offset is captured before Update starts rewriting weaponOffset with the
		// recoil.
		staticWeaponOffsetX = weaponOffset.x;
		isAmmoWeapon = GetComponent<ItemInfoAmmo>() != null;
		// Multiplies the bounce count set in the Inspector by level, once at Awake. Level 0 gives
		// no bounces.
		calculateTimesToBounce();
	}


	public override bool CanUse()
	{
		// Full-auto weapons fire whenever the cooldown has run out. The others also need the
		// trigger to have been released, because isFiring stays true while it is held.
		return fullAuto ? cooldownCounter <= 0.0f : cooldownCounter <= 0.0f && !isFiring;
	}

	public override bool hasAmmo()
	{
		return getAmmo() > 0;
	}

	public virtual int getAmmo()
	{
		if (holder.tag == "Player")
		{
			return ammo;
		}
		else
		{
			return 2;
		}
	}

	public void calculateTimesToBounce()
	{
		timesToBounce *= level;
	}

	public int getTimesToBounce()
	{
		return timesToBounce;
	}

	public override void Update()
	{
		base.Update();
		// A lerp factor of 0.7*deltaTime*60 removes about 70% of the kick each frame at 60 fps.
		shootRecoilValue = Mathf.Lerp(shootRecoilValue, 0.0f, 0.7f * Time.deltaTime * 60);
		weaponOffset = new Vector2(staticWeaponOffsetX - shootRecoilValue, weaponOffset.y);
	}

	public override void Use(PFCharacterMovement movementComponent)
	{
		if (hasAmmo())
		{
			playShootSound();
			shootRecoilValue = shootRecoil;
			shakeScreen();
			FireBullet();
			checkAmmoItem();
			ammo--;
		}
		else if (!isFiring || !hasAmmo())
		{
			audioSource.PlayOneShot(triggerSound);
			holder.tryChangeWeapon();
			ammo = 0;
		}
	}

	protected virtual void playShootSound()
	{
		audioSource.PlayOneShot(shootSound);
	}

	private void checkAmmoItem()
	{
		if (isAmmoWeapon && holder.tag == "Player")
		{
			// Saves ammo minus one, because the decrement on the next lines has not happened yet.
			SaveKeys.saveItemAmmo(this, ammo - 1);
		}
	}

	public virtual void FireBullet()
	{
		GameObject spawnedBullet = UnityEngine.Object.Instantiate(bulletToShoot, muzzle.position, muzzle.rotation);
		Bullet bulletScript = spawnedBullet.GetComponent<Bullet>();

		// The layer decides which side the bullet collides with: BulletPlayer for the player,
		// BulletEnemy for everyone else.
		spawnedBullet.gameObject.layer = holder.tag == "Player" ? LayerMask.NameToLayer("BulletPlayer") : LayerMask.NameToLayer("BulletEnemy");

		// Spray tilts the direction. With a sprayValue of 0.1, the local vector (1, ±0.1) points
		// up to about 5.7 degrees off the muzzle axis before it is normalised and scaled to
		// bulletSpeed.
		float recoil = UnityEngine.Random.Range(-sprayValue, sprayValue);
		bulletScript.setInitialVelocity((transform.TransformDirection(new Vector2(1, recoil)).normalized) * bulletSpeed);
		bulletScript.damage = GetDamage();
		bulletScript.timesToBounce = getTimesToBounce();
		bulletScript.pierceLayers = pierceLayers;
		bulletScript.maxDistance = maxDistance;
		bulletScript.timesToPierce = timesToPierce;
	}

    protected virtual void shakeScreen()
    {
		if (!cameraScript)
		{
            // The camera lookup is cached once a search has found it.
            cameraScript = Camera.main.GetComponent<CameraFollow>();
		}
		if (cameraScript)
		{
            cameraScript.shakeCamera(0.12500f, 0.075f);
		}
    }
}
