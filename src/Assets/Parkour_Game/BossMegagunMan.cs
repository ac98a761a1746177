/*
 * Runs a boss that fights only while the player is within distanceToBeginAndEnd. Update starts or
 * stops phaseHandling as the player crosses that radius. phaseHandling counts down two timers that
 * launch the shooting and throwing attack coroutines. Each attack first spawns an exclamation
 * mark; shooting flashes the sprite and then fires spray bullets on a fixed interval, while
 * throwing schedules Throw after the throw animation time. The optional boss bar gets the boss's
 * Hitpoints when the fight starts and is hidden when the player leaves or the Death component
 * raises its event.
 */
using UnityEngine;
using System.Collections;

public class BossMegagunMan : MonoBehaviour {

    [Header("General")]
    public string bossName;
    public bool showBossBar;
    public float intervallPhaseShooting;
    public float intervallPhaseThrowing;
    public GameObject exclamationMark;
    public float distanceToBeginAndEnd;
    public GameObject objectToShoot;
    public Sprite spriteShooter1;
    public Sprite spriteShooter2;
    public Transform muzzle;

    [Header("Phase Shooting")]
    public float timePhaseShoot = 3f;
    public float shootIntervall = 0.1f;
    public float sprayValue = 0.1f;
    public float bulletDamage = 0.2f;
    public float timeTillDestroy = 0.5f;

    [Header("Phase Throwing")]
    public float timePhaseThrow;
    public float minThrowStrength;
    public float maxThrowStrength;
    public float throwIntervall;
    public GameObject objectToThrow;
    public Transform spawnPos;

    [Header("ManSprite")]
    public Animator manAnimator;
    public float throwingAnimationTime;

    private SpriteRenderer sprRend;
    private Transform player;
    /// <summary>
    /// True while the fight is running; it keeps Update from restarting or stopping the fight on
    /// every frame the player stays on one side of the radius.
    /// </summary>
    private bool currentlyOn = false;
    private Death deathScript;
    /// <summary>
    /// Only assigned when showBossBar is set, so every bar call below is skipped otherwise.
    /// </summary>
    private BossHPBar bossHPBar;

    void Start () {
        sprRend = GetComponent<SpriteRenderer>();
        player = PFGameHandler.instance.player.transform;
        if (showBossBar)
        {
            bossHPBar = PFGameHandler.instance.bossHPBar;
        }
    }

    void OnEnable() {
        deathScript = GetComponent<Death>();
        deathScript.DeathEvent += DeathScript_DeathEvent;
    }

    void OnDisable() {
        deathScript.DeathEvent -= DeathScript_DeathEvent;
    }

    void DeathScript_DeathEvent(object sender, DeathEventArgs e) {
        if (bossHPBar)
        {
            bossHPBar.disableBar();
        }
    }

    // Update is called once per frame
    void Update () {
        if (player == null) 
        {
            return;
        }

        float distance = Vector3.Distance(player.position, this.transform.position);
        if(distance < distanceToBeginAndEnd && currentlyOn == false)
        {

            if (bossHPBar)
            {
                PFGameHandler.instance.enableBossBar();
                bossHPBar.setHitpointsToTrack(this.GetComponent<Hitpoints>());
                bossHPBar.setBossName(bossName);
            }

            currentlyOn = true;
            // Clears any attack coroutines still running from an earlier fight before the
            // scheduler restarts.
            StopAllCoroutines();
            StartCoroutine(phaseHandling());
        }
        else if (distance >= distanceToBeginAndEnd && currentlyOn == true)
        {

            if (bossHPBar)
            {
                bossHPBar.disableBar();
            }

            currentlyOn = false;
            // Stopping the coroutines skips the cleanup at the end of phaseShoot and phaseThrow,
            // so the animator and audio are reset here by hand. Throw calls already queued with
            // Invoke are not coroutines, so they still run.
            StopAllCoroutines();
            manAnimator.SetInteger("phase", 0);
            GetComponent<AudioSource>().Stop();

        }
    }

    IEnumerator phaseHandling()
    {
        // The first shooting attack starts 2 seconds into the fight; the first throw waits a full
        // intervallPhaseThrowing.
        float shootingPhaseTime = 2f;
        float throwingPhaseTime = intervallPhaseThrowing;

        while (true)
        {
            shootingPhaseTime -= Time.deltaTime;
            throwingPhaseTime -= Time.deltaTime;

            if (shootingPhaseTime < 0)
            {
                // If the next throw would begin within timePhaseShoot plus 0.5 s, it is pushed
                // back one interval. Example: with intervallPhaseThrowing 5 and timePhaseShoot 3,
                // the throw timer is 3 at 2 s, which is below 3.5, so it becomes 8.
                if(throwingPhaseTime < timePhaseShoot + 0.5f)
                {
                    throwingPhaseTime += intervallPhaseThrowing;

                }

                StartCoroutine(phaseShoot());
                shootingPhaseTime = intervallPhaseShooting;
            }

            if (throwingPhaseTime < 0)
            {
                // Same spacing rule in the other direction, using timePhaseThrow.
                if (shootingPhaseTime < timePhaseThrow + 0.5f)
                {
                    shootingPhaseTime += intervallPhaseShooting;
                }

                StartCoroutine(phaseThrow());
                throwingPhaseTime = intervallPhaseThrowing;
            }

            yield return null;
        }
    }

    IEnumerator phaseShoot()
    {
        spawnExclamationMark();

        float time = timePhaseShoot;
        float shootTime = shootIntervall;
        bool spr1 = false;

        // Three red flashes of 0.1 s each and a 1 s pause come before the first shot.
        sprRend.color = Color.red;
        yield return new WaitForSeconds(0.1f);
        sprRend.color = Color.white;
        yield return new WaitForSeconds(0.1f);
        sprRend.color = Color.red;
        yield return new WaitForSeconds(0.1f);
        sprRend.color = Color.white;
        yield return new WaitForSeconds(0.1f);
        sprRend.color = Color.red;
        yield return new WaitForSeconds(0.1f);
        sprRend.color = Color.white;

        yield return new WaitForSeconds(1f);

        manAnimator.SetInteger("phase", 1);
        GetComponent<AudioSource>().Play();

        while (time > 0)
        {
            time -= Time.deltaTime;
            shootTime -= Time.deltaTime;

            // At most one shot fires per frame, and each shot swaps between the two shooter
            // sprites.
            if (shootTime <= 0f)
            {
                spr1 = !spr1;
                Shoot();
                shootTime = shootIntervall;
                sprRend.sprite = (spr1) ? spriteShooter1 : spriteShooter2; 
            }

            yield return null;
        }

        GetComponent<AudioSource>().Stop();
        manAnimator.SetInteger("phase", 0);
    }

    IEnumerator phaseThrow()
    {
        spawnExclamationMark();

        float time = timePhaseThrow;
        // Starting at zero makes the first throw happen on the first frame of the phase.
        float throwTime = 0f;

        while (time > 0)
        {
            time -= Time.deltaTime;
            throwTime -= Time.deltaTime;

            // phase is reset to 0 every frame, so the value 2 is only present on the frame a throw
            // begins.
            manAnimator.SetInteger("phase", 0);

            if (throwTime <= 0f)
            {
                manAnimator.SetInteger("phase", 2);
                // The projectile is spawned throwingAnimationTime later through Invoke, not inside
                // this coroutine.
                Invoke("Throw", throwingAnimationTime);
              
                throwTime = throwIntervall;
            }

            yield return null;
        }

        manAnimator.SetInteger("phase", 0);
    }

    void Throw()
    {
        // Multiplying by localScale.x gives the throw the sign of the boss's horizontal scale.
        // Example: with a range of 3 to 5, scale -1 and a roll of 4, the velocity is (-4, 8),
        // since the vertical part is twice the absolute strength and always upward.
        float strength = Random.Range(minThrowStrength, maxThrowStrength);
        strength *= transform.localScale.x;

        GameObject b = Instantiate(objectToThrow, spawnPos.position, Quaternion.identity);
        Rigidbody2D bRb = b.GetComponent<Rigidbody2D>();
        bRb.velocity = new Vector2(strength * 1f, Mathf.Abs(strength * 2f));
        bRb.AddTorque(3f);
    }

    void spawnExclamationMark()
    {
        // Places the mark 2.5 units up and half a unit to the side, mirrored by localScale.x.
        Instantiate(exclamationMark, transform.position + new Vector3(-0.5f * transform.localScale.x, 2.5f, 0f), Quaternion.identity);
    }

    void Shoot()
    {
        GameObject b = Instantiate(objectToShoot, muzzle.position, muzzle.rotation);
        b.gameObject.layer = LayerMask.NameToLayer("BulletEnemy");

        // This is the random vertical part of a local leftward vector. After normalizing, the
        // speed is always 20, and a spray of 0.1 tilts a shot by at most about 5.7 degrees.
        float spray = Random.Range(-sprayValue, sprayValue);

        b.GetComponent<Rigidbody2D>().velocity = transform.TransformDirection(new Vector3(-1f, spray)).normalized * 20;
        b.GetComponent<Bullet>().damage = bulletDamage;
        b.GetComponent<Bullet>().maxDistance = 15;

        PFGameHandler.instance.cameraFollow.shakeCamera(0.1f, 0.1f);

        // Bullets are removed after timeTillDestroy even if they have hit nothing.
        Destroy(b, timeTillDestroy);
    }

}
