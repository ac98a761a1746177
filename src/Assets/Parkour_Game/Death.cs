/*
 * Removes an object when its Hitpoints reach zero, when timeToLive runs out, or when Kill is
 * called. OnDeathEvent runs once: it disables collision, rendering and physics, plays the death
 * sound from a separate object, raises DeathEvent, counts the death in the game statistics by tag,
 * and destroys the object. Listeners run before the Destroy call, so they can still read the
 * object.
 */
using UnityEngine;
using System;

public class DeathEventArgs : EventArgs
{
    public GameObject killer;

    public DeathEventArgs(GameObject killer)
    {
        this.killer = killer;
    }
}

public class Death : MonoBehaviour
{

    private Hitpoints hitpointsScript;
    public float timeToLive;
    public AudioClip deathSound;
    private Collider2D coll;
    private Rigidbody2D rb2d;
    private SpriteRenderer sprite;
    /// <summary>
    /// Guards OnDeathEvent so that a hit, the timer and Kill together cannot run it twice.
    /// </summary>
    private bool dead;

    public event EventHandler<DeathEventArgs> DeathEvent;

    protected virtual void OnDeathEvent(GameObject killer)
    {
        if (dead)
        {
            return;
        }
        dead = true;
        // Cancels the lifetime timer when death comes from a hit or from Kill.
        CancelInvoke("OnDeathEvent");

         if(coll)
         {
            coll.enabled = false;
         }

         if(sprite)
         {
            sprite.enabled = false;
         }

         if(rb2d)
         {
            rb2d.isKinematic = true;
         }

         if(deathSound)
         {
            // The sound plays on a new object because this one is destroyed at the end of the
            // method; that object is removed after the clip length.
            GameObject soundObject = new GameObject();

            soundObject.transform.position = transform.position;
            AudioSource audioSource = soundObject.AddComponent<AudioSource>();

            audioSource.spatialBlend = 0.7f;
            audioSource.PlayOneShot(deathSound);

            Destroy(soundObject, deathSound.length);
         }

        if (DeathEvent != null)
        {
            DeathEvent(this, new DeathEventArgs(killer));
        }

        if (gameObject.tag == "Enemy")
        {
            PFGameHandler.instance.statistikObject.EnemiesKilled += 1;
        }
        else if(gameObject.tag == "OilBarrel")
        {
            PFGameHandler.instance.statistikObject.OilBarrelsDestroyed += 1;
        }
        else if(gameObject.tag == "Generator")
        {
            PFGameHandler.instance.statistikObject.GeneratorsDestroyed += 1;
        }
        else if(gameObject.tag == "Hostage")
        {
            PFGameHandler.instance.statistikObject.HostagesFreed += 1;
        }
        else if(gameObject.tag == "Boss")
        {
            PFGameHandler.instance.statistikObject.BossesKilled += 1;
        }
        else if(gameObject.tag == "Crate")
        {
            PFGameHandler.instance.statistikObject.CratesDestroyed += 1;
        }

        Destroy(gameObject);
    }

    /// <summary>
    /// Parameterless form used by Invoke and Kill; the object counts as its own killer.
    /// </summary>
    protected virtual void OnDeathEvent()
    {
        OnDeathEvent(gameObject);
    }

    public void Kill()
    {
        OnDeathEvent();
    }

    void Awake()
    {
        hitpointsScript = GetComponent<Hitpoints>();

        if (hitpointsScript)
        {
            hitpointsScript.HitEvent += OnHit;
        }

        coll = GetComponent<Collider2D>();
        sprite = GetComponent<SpriteRenderer>();
        rb2d = GetComponent<Rigidbody2D>();
    }

    void Start()
    {
        // On first activation, OnEnable has already queued a timer before Start runs; cancelling
        // and requeueing leaves only one.
        CancelInvoke("OnDeathEvent");

        if (timeToLive > 0)
        {
            Invoke("OnDeathEvent", timeToLive);
        }
    }

    public void OnEnable()
    {
        if (hitpointsScript)
        {
            // Awake already subscribed, so removing first keeps a single handler when OnEnable
            // follows it.
            hitpointsScript.HitEvent -= OnHit;
            hitpointsScript.HitEvent += OnHit;
        }

        if (timeToLive > 0)
        {
            Invoke("OnDeathEvent", timeToLive);
        }
    }

    void OnDisable()
    {

        if (hitpointsScript)
        {
            hitpointsScript.HitEvent -= OnHit;
        }

    }

    void OnHit(object source, HitpointsEventArgs args)
    {
        if (args.currentHitpoints <= 0)
        {
            // The damage source that brought hitpoints to zero or below becomes the killer.
            OnDeathEvent(args.source);
        }
    }

}
