/*
 * Tracks an object's hitpoints and raises HitEvent and HealEvent so that components such as Death
 * can react. ApplyDamage and both damage-over-time coroutines go through OnHitEvent, which applies
 * armor for the player, honours a one-hit immunity, and skips barbed wire for immune objects.
 * Update starts breath damage while the movement component reports more underwater time than
 * breathInSeconds.
 */
using UnityEngine;
using System.Collections;
using System;

public class HitpointsEventArgs : EventArgs
{
    public GameObject source;
    public float currentHitpoints;

    public HitpointsEventArgs(float currentHitpoints, GameObject damageSource)
    {
        this.source = damageSource;
        this.currentHitpoints = currentHitpoints;
    }
}

public class Hitpoints : MonoBehaviour
{
	
	public float hitpoints;
    [HideInInspector]
    public bool nextHitImmune = false;
	public float maxHitpoints;
	public float breathInSeconds;
    public bool barbedWireImmune = false;
    private float armor;
	
	private AudioSource audioSource;
	public AudioClip hitSound;
	public ParticleSystem healParticles;
	
	private bool BREATHCOROUTINERUNNING;
	private bool POISONCOROUTINERUNNING;
    private PFCharacterMovement movementComponent;

    public event EventHandler<HitpointsEventArgs> HitEvent;
	public event EventHandler<HitpointsEventArgs> HealEvent;

    void Awake()
    {
		// The starting hitpoints become the maximum, replacing any maxHitpoints value set in the
		// inspector.
		maxHitpoints = hitpoints;
		audioSource = GetComponent<AudioSource>();
        movementComponent = GetComponent<PFCharacterMovement>();

        if(tag == "Player")
        {
            // Only the player gets armor; every other object keeps 0.
            armor = GetComponent<PlayerLevels>().resistance;
        }

    }

	public void Update()
    {
        if (movementComponent)
        {
            if (movementComponent.timeUnderWater > breathInSeconds)
            {
                if (!BREATHCOROUTINERUNNING)
                {
                    StartCoroutine("takeBreathDamage");
                }
            }
            else
            {
                BREATHCOROUTINERUNNING = false;
                // Once underwater time is back within the limit, the breath coroutine is stopped
                // by name, which is why it is started by name.
                StopCoroutine("takeBreathDamage");
            }
        }
    }

	
	protected virtual void OnHitEvent(float amount, GameObject damageSource)
	{
        // An immune object ignores such sources entirely and raises no HitEvent.
        if (damageSource.name.StartsWith("barbedwire") && barbedWireImmune)
        {
            return;
        }

		if (!nextHitImmune)
		{
            if (tag == "Player")
            {
                // Each armor point removes 2 percent of the damage. Example: with armor 10 and an
                // amount of 5, the loss is 5 × 80 × 0.01 = 4.
                hitpoints -= amount * (100 - (armor * 2)) * 0.01f;
            }
            else
            {
                hitpoints -= amount;
            }
			
			if(audioSource != null)
			{
				audioSource.PlayOneShot(hitSound, 1.0f);
			}
			
		}
		else
		{
			// The immunity absorbs exactly one hit; HitEvent still fires with the hitpoints
			// unchanged.
			nextHitImmune = false;
		}
		
		if (HitEvent != null)
        {
            HitEvent(this, new HitpointsEventArgs(hitpoints, damageSource));
        }
	}

	protected virtual void OnHealEvent(float amount, GameObject healSource)
	{
		
		// Healing is capped at maxHitpoints. Example: 8 of 10 healed by 5 gives 10.
		if(hitpoints + amount <= maxHitpoints)
		{
			 hitpoints += amount;
		}
		else
		{
			hitpoints = maxHitpoints;
		}
		
		if(healParticles)
		{
			GameObject particleObject = Instantiate(healParticles.gameObject, transform.position, Quaternion.identity);
			Destroy(particleObject.gameObject, 5.0f);
		}
		
		if (HealEvent != null)
		{
			HealEvent(this, new HitpointsEventArgs(hitpoints, healSource));
		}
	}

     public void ApplyDamage(float amount, GameObject damageSource)
     {
        OnHitEvent(amount, damageSource);

        if (gameObject.tag == "Player")
        {
            // Records the amount as passed in, before armor or immunity.
            PFGameHandler.instance.statistikObject.damageTaken += amount;
        }
     }


     public void ApplyHeal(float amount, GameObject healSource)
     {
        OnHealEvent(amount, healSource);
     }


	IEnumerator takeBreathDamage()
	{
		// Set on the coroutine's first step, which runs inside StartCoroutine, so Update sees it
		// on the same frame. Damage is 1 at once and then 1 each second.
		BREATHCOROUTINERUNNING = true;
		while(true)
		{
            ApplyDamage(1f, gameObject);
			yield return new WaitForSeconds(1.0f);
		}
	}
	
	public void applyPoison(float poisonDamage, float intervall)
	{
		// Only one poison coroutine runs per object; later calls are ignored, whatever their
		// damage or interval.
		if(!POISONCOROUTINERUNNING)
		{
			StartCoroutine(takePoisonDamage(poisonDamage, intervall));
		}
	}
	
	IEnumerator takePoisonDamage(float poisonDamage, float intervall)
	{
		POISONCOROUTINERUNNING = true;
		while(true)
		{
            ApplyDamage(poisonDamage, gameObject);
			yield return new WaitForSeconds(intervall);
		}
	}
}
