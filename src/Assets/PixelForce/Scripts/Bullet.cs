/*
 * Drives a fired projectile. The firing weapon sets its velocity and stats right after spawning
 * it. Each frame the bullet tracks the distance it has travelled and destroys itself when it is
 * too slow or has gone too far, and in any case after three seconds. On a collision it either
 * pierces, bounces by reversing its velocity, or ends. Any object it strikes that has Hitpoints
 * takes damage and optional knockback. Explosive bullets are never destroyed by impacts here.
 */
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(BoxCollider2D), typeof(Rigidbody2D), typeof(BulletEffectHandler))]
public class Bullet : MonoBehaviour
{
	#region variables	
	[SerializeField]
	[Tooltip("The amount of damage the bullet makes.")]
	private float _damage;
	[Tooltip("The amount of times this bullet bounces off walls before it gets destroyed")]
	public int timesToBounce;
	[Tooltip("The amount of Knockback the bullet has")]
	public float knockbackAmount;
	[Tooltip("The Layers the bullet pierces through")]
	public LayerMask pierceLayers;
	[Tooltip("The amount of times this bullet pierces through layers before it gets destroyed")]
	public int timesToPierce;

	public bool explosive;

	/// <summary>
	/// Number of pierces so far, compared against timesToPierce.
	/// </summary>
	private int pierceCounter;    

    private Rigidbody2D rb2d;

    private Collider2D colli;
    /// <summary>
    /// Refreshed from the rigidbody every Update, so collision handling can restore or reverse the
    /// velocity from before the impact, which the physics response has already changed.
    /// </summary>
    private Vector2 vel;
    private Vector2 initialVel;

    [HideInInspector]
    public float maxDistance;
    private SpriteRenderer sprite;
    public float distanceTravelled;
    private Vector3 lastPosition;
	#endregion

	public virtual float damage
	{
		get
		{
			return _damage;
		}
		set
		{
			_damage = value;
		}
	}

	public virtual void Awake()
    {
        rb2d = GetComponent<Rigidbody2D>();
        colli = GetComponent<Collider2D>();
        sprite = GetComponent<SpriteRenderer>();
    }

    public virtual void Start()
    {
        lastPosition = transform.position;
        // Start runs after the weapon has assigned damage following Instantiate, so the scale
        // reflects the final damage.
        updateScaleFactor();
        Destroy(gameObject, 3.0f);
    }

    /// <summary>
    /// Call this right after spawning, because initialVel drives the knockback direction and the
    /// sprite flipping.
    /// </summary>
    public void setInitialVelocity(Vector2 velo)
    {
        vel = velo;
        rb2d.velocity = velo;
        initialVel = velo;
    }

	public virtual void Update()
	{
        vel = rb2d.velocity;
        HandleSpriteFlipping();

		// Bullets slower than 5 units per second are removed.
		if (Vector2.Distance(Vector2.zero, vel) < 5.0f)
		{
            Destroy(gameObject);
		}

        // Adds up the path length frame by frame, so distance covered after a bounce also counts
        // toward maxDistance.
        distanceTravelled += Vector3.Distance(transform.position, lastPosition);
        lastPosition = transform.position;
        
        if (distanceTravelled >= maxDistance)
        {
            Destroy(gameObject);
        }
	}

	public virtual void updateScaleFactor()
	{
		// Damage is clamped to the range 2 to 10 and then mapped through a quadratic. For example,
		// d=2 gives a scale of 0.70 and d=10 gives 1.60.
		float d = Mathf.Clamp(damage, 2, 10);
		float scale = d * d * -0.00942857f + d * 0.225643f + 0.286429f;
		gameObject.transform.localScale = new Vector3(scale, scale, scale);
	}

	private void OnCollisionEnter2D(Collision2D coll)
	{
		// A hit pierces only when the other object's layer is in pierceLayers and timesToPierce
		// has not been used up.
		bool pierce = (1 << coll.gameObject.layer & pierceLayers) != 0 && pierceCounter < timesToPierce;
		if (pierce)
		{
			pierceCounter++;

            // Ignoring the pair and restoring the stored velocity cancels the physics response, so
            // the bullet carries on through. The coroutine turns contact back on after 0.1 s.
            Physics2D.IgnoreCollision(colli, coll.collider);
            rb2d.velocity = vel;
            StartCoroutine(EnableCollision(coll.collider));
		}
		else
		{
            PFImpactHandler.instance.handleImpactEffects(coll);

			if (timesToBounce <= 0)
			{
				if (!this.explosive)
				{
                    Destroy(gameObject);
				}
			}
			else
			{
				// A bounce reverses the whole velocity from before the impact, so the bullet
				// travels back along its path.
				rb2d.velocity = -vel;
				timesToBounce--;
			}
		}

        // Damage applies whether or not the bullet pierced. Destroy takes effect only at the end
        // of the frame, so this part still runs after an earlier Destroy call.
        Hitpoints humanHp = coll.gameObject.GetComponent<Hitpoints>();
		if (humanHp)
		{
            humanHp.ApplyDamage(damage, gameObject);
			if (knockbackAmount > 0)
			{
                Rigidbody2D rb = coll.gameObject.GetComponent<Rigidbody2D>();
				if (rb)
				{
                    PFCharacterMovement kinematic = coll.gameObject.GetComponent<PFCharacterMovement>();
					if (kinematic)
					{
						// Knockback needs both a Rigidbody2D and PFCharacterMovement. The target
						// is stunned for 0.5 s, its velocity is zeroed, and it is pushed along the
						// bullet's initial direction.
						kinematic.Stun(0.5f);
                        rb.velocity = new Vector2(0, 0);
						rb.AddForce(knockbackAmount * initialVel.normalized, ForceMode2D.Impulse);
					}
				}
			}
			if (!pierce)
			{
				if (!explosive)
				{
                    Destroy(gameObject);
				}
			}
		}
	}
	private IEnumerator EnableCollision(Collider2D coll)
	{
		yield return new WaitForSeconds(0.1f);
        Physics2D.IgnoreCollision(colli, coll, false);
		yield break;
	}

    private void HandleSpriteFlipping()
    {

        // Flips a sprite axis whenever the current velocity has the opposite sign to the initial
        // velocity on that axis, for example after a bounce. A zero component leaves that axis
        // unflipped.
        if ((vel.x > 0 && initialVel.x < 0) || (vel.x < 0 && initialVel.x > 0))
        {
            sprite.flipX = true;
        }
        else
        {
            sprite.flipX = false;
        }

        if ((vel.y > 0 && initialVel.y < 0) || (vel.y < 0 && initialVel.y > 0))
        {
            sprite.flipY = true;
        }
        else
        {
            sprite.flipY = false;
        }
    }
}
