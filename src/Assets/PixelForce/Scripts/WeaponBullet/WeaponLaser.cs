/*
 * Continuous beam weapon, drawn with a LineRenderer and powered by an energy pool instead of ammo.
 * Use starts Fire, which raycasts from the muzzle every frame in the facing direction and draws
 * the beam to the hit point. While something is hit, DamageHitTarget damages it and drains energy
 * once per cooldown. When firing ends, energy regenerates through repeated increaseEnergy calls
 * until it is full. Ending with too little energy sets overheat, which blocks Use until the refill
 * completes.
 */
using System.Collections;
using UnityEngine;

public class WeaponLaser : Weapon
{
	#region variables
	public int energy;

	private LineRenderer line;

	private bool laserRunning;

	public ParticleSystem hitParticles;

	public float distance;

	/// <summary>
	/// Set in Start from the holder's tag. A holder tagged neither Player nor Enemy keeps an empty
	/// mask, so the beam hits nothing.
	/// </summary>
	private LayerMask hitLayers;

	private RaycastHit2D hit;

	public int energyReductionAmount;

	public int energyIncreaseAmount;

	public int energyIncreaseSpeed;

	private bool overheat;

	public AudioClip overheatSound;        
	#endregion

	public WeaponLaser()
        : base()
	{
	}

	public void Start()
	{
		calculateCooldown();
		line = GetComponent<LineRenderer>();
		if (holder.tag == "Player")
		{
			// Player beams hit enemies and collision geometry. Enemy beams hit the player and
			// collision geometry.
			hitLayers = (LayerMask.GetMask("Enemy") | LayerMask.GetMask("StaticCollision") | LayerMask.GetMask("DynamicCollision"));
		}
		else if (holder.tag == "Enemy")
		{
			hitLayers = (LayerMask.GetMask("Player") | LayerMask.GetMask("StaticCollision") | LayerMask.GetMask("DynamicCollision"));
		}

		audioSource.clip = shootSound;
	}

	public override void Update()
	{
		base.Update();

	}

	// Switching weapons while firing deactivates the laser, which stops Fire before its end switches the beam off
	void OnDisable()
	{
		if (line)
		{
			line.enabled = false;
		}
		laserRunning = false;
	}

	/// <summary>
	/// Runs every energyIncreaseSpeed seconds. Overshoot is clamped, so 95 plus 10 gives 100. At
	/// 100 it clears overheat with the equip sound and cancels every pending invoke.
	/// </summary>
	private void increaseEnergy()
	{
		if (energy < 100)
		{
			energy += energyIncreaseAmount;
		}

		if (energy >= 100)
		{
			energy = 100;
			if (overheat)
			{
				overheat = false;
				audioSource.PlayOneShot(equipSound);
			}

			CancelInvoke();
		}
	}

	public override bool hasAmmo()
	{
		// The comparison is strict, so with a reduction of 10 an energy of exactly 10 already
		// counts as empty.
		return energy > energyReductionAmount;
	}

	public override void Use(PFCharacterMovement movementComponent)
	{

		// line.enabled acts as the marker for an active beam, so a second Use while Fire is
		// running does nothing.
		if (!line.enabled && !overheat)
		{
			isFiring = true;
			StartCoroutine("Fire", movementComponent);
		}
	}

	#region Coroutines

	private IEnumerator DamageHitTarget()
	{

		// Loops while the hit stored by Fire still has a collider. Fire refreshes hit every frame.
		while (hit.collider)
		{
			Hitpoints hp = hit.collider.GetComponent<Hitpoints>();

			hp = hit.collider.GetComponent<Hitpoints>();
			if (hp != null)
				hp.ApplyDamage(GetDamage(), gameObject);

			// Energy drains on every tick, whether or not the target has Hitpoints.
			energy -= energyReductionAmount;

			yield return new WaitForSeconds(getCooldown());
		}
	}

	private IEnumerator Fire(PFCharacterMovement movementComponent)
	{
		line.enabled = true;
		audioSource.loop = true;

		bool stop = false;

		while (isFiring && hasAmmo() && !stop)
		{

			// The direction flips to the left when the y component of the mover's local rotation
			// is 1, which is a 180 degree turn about y.
			Ray2D ray = new Ray2D(muzzle.position, Vector2.right * (movementComponent.transform.localRotation.y == 1 ? -1 : 1));

			line.SetPosition(0, new Vector3(ray.origin.x, ray.origin.y, 0));

			hit = Physics2D.Raycast(ray.origin, ray.direction, distance, hitLayers);

			if (hit.collider)
			{
				hitParticles.gameObject.transform.position = new Vector3(hit.point.x, hit.point.y, 0);

				if (!laserRunning)
				{
					StartCoroutine("DamageHitTarget");
					hitParticles.gameObject.SetActive(true);
					hitParticles.Play();
					laserRunning = true;
					audioSource.Play();
				}

				line.SetPosition(1, new Vector3(hit.point.x, hit.point.y, 0));

			}
			else
			{
				if (laserRunning)
				{
					hitParticles.Stop();
					hitParticles.gameObject.SetActive(false);

					laserRunning = false;
					StopCoroutine("DamageHitTarget");
					audioSource.Stop();
					// Losing a target that was being hit ends the burst. While nothing has been
					// hit yet, the beam keeps sweeping.
					stop = true;
				}
				// With no hit, the beam shrinks to zero length at the muzzle.
				line.SetPosition(1, ray.origin);
			}

			yield return null;
		}

		audioSource.Stop();
		audioSource.loop = false;

		// Cancelling first keeps the regeneration schedule from running twice.
		CancelInvoke("increaseEnergy");
		InvokeRepeating("increaseEnergy", 0, energyIncreaseSpeed);
		// Ending with energy at or below the reduction amount sets overheat.
		if (!hasAmmo())
		{
			overheat = true;
			audioSource.PlayOneShot(overheatSound);
		}

		StopCoroutine("DamageHitTarget");
		line.enabled = false;
		hitParticles.gameObject.SetActive(false);
		hitParticles.Stop();
		laserRunning = false;
	}
	#endregion
}
