/*
 * Makes an object explode when its Death component fires, or when CauseExplosion is called. The
 * explosion shakes the camera, spawns a short-lived animation, and collects every object within
 * radius on the chosen layers. Each one is pushed away with a distance-scaled impulse and damaged.
 * Being hit can light a fire effect, and the object can blink and pulse in size shortly before its
 * time to live runs out.
 */
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(Death))]
public class Explosion : MonoBehaviour
{
    [HideInInspector]
    public Death deathComponent;

    private Hitpoints hpComponent;
    /// <summary>
    /// dmg applies to non-player targets only; players take a difficulty-based amount in Explode.
    /// </summary>
    public float dmg, minKnockBackForce, maxKnockBackForce;
    public float radius = 3f;
    public enum DAMAGE_TO { player, enemy, both };
    /// <summary>
    /// Picks the layer set that Start writes into damageLayers, which replaces any value set in the
    /// Inspector.
    /// </summary>
    public DAMAGE_TO damageTo = DAMAGE_TO.both;

    public bool staticEnvironmentDamage = false;
    public LayerMask damageLayers;

    /// <summary>
    /// When true, any physical collision kills the object through Death, which then explodes it via
    /// OnDeath.
    /// </summary>
    public bool explodeOnCollide = false;
    public bool exploded = false;

    public GameObject explosionAnimation;

    //Screenshake variables
    [Header("Screenshake")]
    public float screenShakePower;
    public float screenShakeDuration;
    public float screenShakePowerDecay;

    [Header("Explosion Blinking")]
    public bool blinkBeforeExplosion;
    public float blinkTimeBefore;
    /// <summary>
    /// Counts down from Death.timeToLive in Update, to decide when blinking starts.
    /// </summary>
    private float timeTillDeath;
    public float blinkSpeed;
    public float blinkSize;
    public Color blinkColor;
    public GameObject fire;
    public Vector3 fireOffset;
    private bool burning = false;

    //Explode when colliding with a collider
    void OnCollisionEnter2D(Collision2D coll)
    {
        if (this.explodeOnCollide)
        {
            this.deathComponent.Kill();
        }
    }

    /// <summary>
    /// Starts the fire particles on the first hit only; burning keeps later hits from restarting
    /// them.
    /// </summary>
    private void OnHit(object source, HitpointsEventArgs args)
    {
        if (!this.burning && this.fire)
        {
            this.fire.GetComponent<ParticleSystem>().Play();
            this.burning = true;
        }
    }

    // Use this for initialization
    void Start()
    {
        this.hpComponent = GetComponent<Hitpoints>();
        if (this.hpComponent)
        {
            this.hpComponent.HitEvent += OnHit;
        }
        if (this.fire)
        {
            this.fire.transform.position = this.transform.position + this.fireOffset;
        }
        // deathComponent is already set because Unity runs OnEnable before Start.
        this.timeTillDeath = this.deathComponent.timeToLive;

        // DynamicCollision is always included; the enum only decides whether the Enemy and Player
        // layers join it.
        if (this.damageTo == DAMAGE_TO.both)
        {
            damageLayers = 1 << LayerMask.NameToLayer("DynamicCollision") | 1 << LayerMask.NameToLayer("Enemy") | 1 << LayerMask.NameToLayer("Player");
        }
        else if (this.damageTo == DAMAGE_TO.player)
        {
            damageLayers = 1 << LayerMask.NameToLayer("DynamicCollision") | 1 << LayerMask.NameToLayer("Player");
        }
        else if (this.damageTo == DAMAGE_TO.enemy)
        {
            damageLayers = 1 << LayerMask.NameToLayer("DynamicCollision") | 1 << LayerMask.NameToLayer("Enemy");
        }

        if (this.staticEnvironmentDamage)
        {
            this.damageLayers = this.damageLayers | 1 << LayerMask.NameToLayer("StaticCollision");
        }
    }

    /// <summary>
    /// Looks up Death here instead of in Start so the subscription is renewed each time the object
    /// is re-enabled, matching the unsubscribe in OnDisable.
    /// </summary>
    void OnEnable()
    {
        this.deathComponent = GetComponent<Death>();
        this.deathComponent.DeathEvent += OnDeath;
    }

    void OnDisable()
    {
        if (this.deathComponent)
        {
            this.deathComponent.DeathEvent -= OnDeath;
        }
    }

    private void OnDeath(object source, DeathEventArgs args)
    {
        Explode();
    }

    /// <summary>
    /// Delays the explosion through Invoke with the method name, so renaming Explode would break
    /// this call at runtime.
    /// </summary>
    public void CauseExplosion(float delay)
    {
        Invoke("Explode", delay);
    }

    public void CauseExplosion()
    {
        Explode();
    }

    void Update()
    {
        timeTillDeath -= Time.deltaTime;

        // Clearing the flag makes sure the blink coroutine is started only once.
        if (blinkBeforeExplosion && timeTillDeath < blinkTimeBefore)
        {
            blinkBeforeExplosion = false;
            StartCoroutine(blink());
        }
    }

    /// <summary>
    /// Alternates every blinkSpeed seconds between normal white at unit scale and blinkColor at
    /// blinkSize scale; it loops until the object is destroyed or disabled.
    /// </summary>
    System.Collections.IEnumerator blink()
    {
        bool col = false;
        SpriteRenderer spr = this.GetComponent<SpriteRenderer>();
        while (true)
        {
            if (col)
            {
                spr.color = Color.white;
                transform.localScale = Vector3.one;
            }
            else
            {
                transform.localScale = Vector3.one * blinkSize;
                spr.color = blinkColor;
            }
            col = !col;
            yield return new WaitForSeconds(blinkSpeed);
        }
    }

    void Explode()
    {
        this.exploded = true;
        //Start screenshake
        PFGameHandler.instance.cameraFollow.shakeCamera(this.screenShakePower, this.screenShakeDuration, this.screenShakePowerDecay);

        // Make an animation
        if (explosionAnimation != null)
        {
            UnityEngine.Object explosion = Instantiate(this.explosionAnimation, this.transform.position, Quaternion.identity);
            Destroy(explosion, 0.33f);
        }

        // OverlapCircleAll returns one hit per collider, so an object with several colliders
        // appears several times; the loop below keeps one entry per GameObject and skips this
        // object.
        Collider2D[] colliders = Physics2D.OverlapCircleAll(transform.position, radius, damageLayers);

        List<GameObject> targets = new List<GameObject>();
        
        //Add colliders to targets list but without duplicates also not itself.
        foreach (Collider2D collider in colliders)
        {
            GameObject go = collider.gameObject;
            if (gameObject != go && !targets.Contains(go))
            {
                targets.Add(go);
            }
        }

        //Set damage to each target
        foreach (GameObject target in targets)
        {
            Rigidbody2D rb2d = target.GetComponent<Rigidbody2D>();
            Hitpoints hp = target.GetComponent<Hitpoints>();

            if (rb2d != null)
            {
                // GetRelativePoint turns the local center of mass into a world point, so the push
                // points from the blast center to the target's mass center.
                Vector2 forceDir = rb2d.GetRelativePoint(rb2d.centerOfMass);
                Vector2 distVector = forceDir - new Vector2(transform.position.x, transform.position.y);
                // With radius 3 and a target 1 unit away, t = (3 - 1) / 3 ≈ 0.67, giving a force
                // two-thirds of the way from min to max. Mathf.Lerp clamps t, so a mass center
                // beyond the radius gets minKnockBackForce.
                float force = Mathf.Lerp(minKnockBackForce, maxKnockBackForce, (radius - distVector.magnitude) / radius);
                rb2d.AddForce(distVector.normalized * force, ForceMode2D.Impulse);
            }

            if (hp != null)
            {
                // Players ignore dmg: difficulty 1 gives 0.5 damage and difficulty 3 gives 0.5 +
                // 0.25 × 2 = 1.0. They are also stunned for 0.5 seconds.
                if (hp.gameObject.tag == "Player")
                {
                    hp.ApplyDamage(0.5f + 0.25f * (PFGameHandler.instance.globalDifficulty - 1f), this.gameObject);

					hp.gameObject.GetComponent<PFCharacterMovement> ().Stun(0.5f);

                }
                else
                {
                    hp.ApplyDamage(this.dmg, this.gameObject);
                }
            }
        }
    }

}
