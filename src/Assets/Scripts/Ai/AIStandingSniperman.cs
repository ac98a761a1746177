/*
 * Aims and fires a delayed bullet at the player, but only within maxShootAngle of the way it
 * faces. It shows facing by rotating 180° around Y instead of using a negative x scale, so
 * transform.right always points where it looks. Its checkSeesPlayer matches the base except for
 * that rotation. doTask aims weaponAnchor and schedules FireBullet after waitBeforeShooting.
 */
using UnityEngine;

public class AIStandingSniperman : AIStanding
{
    public GameObject bulletToShoot;

    public Transform weaponAnchor;
    public Transform weaponFront;

    public GameObject richtigesExclamationMark;

    public AudioClip sniperSound;
    private AudioSource audioS;

    [Header("Sniperman Specific")]
    public float maxShootAngle = 40;
    public float bulletDamage = 1;
    public float waitBeforeShooting = .4f;

    void Start()
    {
        Vector3 scale = transform.localScale;
        // A flip set up as negative x scale is turned into a 180° Y rotation, so the angle test in
        // doTask, which uses transform.right, holds from the start.
        if(scale.x < 0)
        {
            scale.x *= -1;
            transform.localScale = scale;
            transform.Rotate(0, 180, 0, Space.Self);
        }
        audioS = GetComponent<AudioSource>();
    }

    public override void doTask()
    {
        // Aims 0.5 units above the player's pivot.
        Vector3 playerPos = PFGameHandler.instance.player.transform.position + new Vector3(0f, 0.5f, 0f);

        Vector3 direction = playerPos - weaponAnchor.position;
        // Vector2.Angle gives the unsigned angle in degrees, 0 to 180, between facing and aim. A
        // player straight ahead gives 0, one directly behind gives 180.
        float angle = Vector2.Angle(transform.right, direction);
        if(angle < -180)
        {
            angle += 360;
        }
        angle = Mathf.Abs(angle);

        if(angle > maxShootAngle)
        {
            // This rotation equals the object's own, so the weapon goes back to pointing straight
            // ahead and nothing is fired.
            weaponAnchor.transform.rotation = Quaternion.LookRotation(transform.forward, transform.up);
            return;
        }

        Instantiate(richtigesExclamationMark, getEyePosition() + new Vector3(0, .3f, 0), Quaternion.identity);

        weaponAnchor.transform.rotation = Quaternion.LookRotation(direction, transform.up);
        // LookRotation points the anchor's local forward axis at the player. The -90° turn about Y
        // swings its local right axis onto the player instead, and FireBullet shoots along
        // weaponFront.right.
        weaponAnchor.transform.Rotate(0f, -90f, 0f, Space.Self);

        // Invoke delays the shot, so the bullet leaves in whatever direction weaponFront points
        // when it fires.
        Invoke("FireBullet", waitBeforeShooting);
    }

    void FireBullet()
    {
        audioS.PlayOneShot(sniperSound);
        GameObject bullet = Instantiate(bulletToShoot, weaponFront.position, weaponFront.rotation);
        Bullet b = bullet.GetComponent<Bullet>();

        // The BulletEnemy layer is what AiFindEnemy's hit handler tests against BulletPlayer, so
        // this bullet is kept apart from player shots.
        bullet.gameObject.layer = LayerMask.NameToLayer("BulletEnemy");
        b.setInitialVelocity(weaponFront.transform.right.normalized * 15);
        b.damage = bulletDamage;
        b.timesToBounce = 0;
        // The bullet's range equals the farthest distance at which the sniper checks for the
        // player.
        b.maxDistance = maxDistanceToPlayer;
        b.timesToPierce = 0;
    }

    public override void checkSeesPlayer()
    {
        if (PFGameHandler.instance.player)
            playerTransform = PFGameHandler.instance.player.transform;
        else
            return;

        float distToPlayer = (Vector2.Distance(playerTransform.position, transform.position));

        if (distToPlayer > maxDistanceToPlayer || distToPlayer < minDistanceToPlayer)
            return;

        RaycastHit2D rayCheck = Physics2D.Raycast(getEyePosition(),
                                                  (playerTransform.position - transform.position),
                                                  distToPlayer,
                                                  rayCastLayers);

        if (!rayCheck)
        {
            if (animator)
            {
                animator.SetBool("task", true);
                Invoke("resetAnimatorTask", animatorTaskLength);
            }

            if (turnToPlayer)
            {
                //rotate the spriteObject towards the player
                Vector3 rotVector = transform.rotation.eulerAngles;
                // Y rotation 180 faces left when the player is left of the sniper, and 0 faces
                // right.
                rotVector.y = (playerTransform.position.x < transform.position.x) ? 180f : 0f;

                transform.rotation = Quaternion.Euler(rotVector);
            }

            //zeige Angriffsbereitschaft an (unnötig?)
            if (exclamationMark)
                Instantiate(exclamationMark, getEyePosition() + new Vector3(0, .3f, 0), Quaternion.identity);

            doTask();
        }
    }
}
