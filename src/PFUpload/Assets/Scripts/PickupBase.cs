/*
 * Base for collectible pickups. Each one bobs up and down around its start height and activates
 * when a Player collider first enters its trigger. Activation optionally plays the sound, runs
 * onActivated, hides the sprite and registers the pickup with PickupHandler. isValid rolls a
 * random chance against getProbability, and isUnlocked uses the optional UnlockRequirement.
 */
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public abstract class PickupBase : MonoBehaviour
{

    private Vector2 startPos;
    private bool activated = false;

    public string displayName;
    public string description;
    public float probability;
    public bool allowMultiple;
    public AudioClip sound;

    UnlockRequirement unlockReq;
    AudioSource src;

    public abstract void onActivated();

    public virtual string getDisplayName()
    {
        return displayName;
    }

    public virtual string getDescription()
    {
        return description;
    }

    public virtual float getProbability()
    {
        return probability;
    }

    protected virtual void Remove()
    {
        // Only removes the pickup from the handler's set; the activated flag stays set.
        PFGameHandler.instance.pickupHandler.activePickups.Remove(this);
    }

    public virtual bool isValid()
    {
        // The roll includes 1, so a probability of 1 or more always passes and 0.25 passes about a
        // quarter of the time.
        return UnityEngine.Random.Range(0f, 1f) <= getProbability();
    }

    public virtual void Start()
    {
        startPos = transform.position;
        this.unlockReq = GetComponent<UnlockRequirement>();
        this.src = GetComponent<AudioSource>();
    }

    public virtual void Update()
    {
        // Keeps x and swings y by ±0.2 around the start height, one cycle taking about 2.5 s.
        transform.position = new Vector2(transform.position.x, startPos.y + Mathf.Cos(Time.timeSinceLevelLoad * 2.5f) * 0.2f);
    }

    public virtual bool isActivated()
    {
        return activated;
    }

    public virtual bool isUnlocked()
    {
        if (unlockReq)
            return unlockReq.isUnlocked();
        return true;
    }

    public void OnTriggerEnter2D(Collider2D collision)
    {
        // The activated guard stops the same pickup from registering twice.
        if (collision.tag.Equals("Player") && !activated)
        {
            activatePickup(true);
        }
    }

    public void activatePickup(bool effects)
    {
        // With effects false, both the sound and the handler's onPickupTaken event are skipped.
        if (effects)
            this.src.PlayOneShot(this.sound);
        this.onActivated();
        this.activated = true;
        this.GetComponent<SpriteRenderer>().enabled = false;
        PFGameHandler.instance.pickupHandler.addActivePickup(this, effects);
    }
}
