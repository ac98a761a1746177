using UnityEngine;
using System.Collections;

[RequireComponent(typeof(AiFindEnemy))]
public class AiShootAtEnemy : AiComponents
{
    public float relativeEyePosition = 0.5f;
    public float shootCooldown; //gibt an wie lange die KI warten soll zwischen shots
    [Tooltip("Legt fest ob die AI nur links und rechts oder im 360 Grad winkel raycasten soll(z.b für sentry guns)")]
    public bool shoot360; //gibt an ob die KI in alle Richtungen schießen kann

    /// <summary>
    /// lastShot starts at 0, so the first burst can begin once notShootDuration has passed since
    /// start.
    /// </summary>
    private float lastShot; //als letztes wurde aktuell auf diese Zeit geshootet

    private AiFindEnemy findEnemyScript; //Script welches die KIs Ziele findet
    private Vector2 shootDirection; //Richtung in welche die KI schießt

    public float shootDuration; //wie lange soll die KI schießen
    public float notShootDuration; //wie lange soll die KI warten bis sie wieder schießen kann
    public float exclamationCooldown; //wie lange soll die KI warten bevor sie anfängt zu schießen
    [HideInInspector]
    public bool isShooting; //gibt an ob die KI gerade am schießen ist
    public GameObject exclamationMark;

    public void Awake()
    {
        findEnemyScript = GetComponent<AiFindEnemy>();
    }

    public override void UpdateAi()
    {
        if (findEnemyScript.target != null)
        {
            if (shoot360)
            {
                shootDirection = findEnemyScript.target.transform.position - gameObject.transform.position;
            }
            else
            {
                if (findEnemyScript.ai.left)
                {
                    shootDirection = Vector3.left;
                }
                else
                {
                    shootDirection = Vector3.right;
                }
            }

            // While a burst is pending or running, no new one is started.
            if (((int)Time.time * 50 % 10 != 0 || isShooting))
                return;

            RaycastHit2D hit;
            // The ray starts relativeEyePosition above the pivot and reaches as far as the
            // finder's search radius.
            if ((hit = Physics2D.Raycast(new Vector2(gameObject.transform.position.x, gameObject.transform.position.y + relativeEyePosition), new Vector2(shootDirection.x, shootDirection.y), findEnemyScript.targetRadius, findEnemyScript.targetRayCastLayers)))
            {
                if (Time.time >= lastShot + notShootDuration && hit.collider.gameObject.tag == "Player")
                {
                    // Both flags are set before the delay, so wandering and approaching stop
                    // during the warning as well as the burst.
                    isShooting = true;
                    findEnemyScript.ai.isShooting = true;
                    Instantiate(exclamationMark, transform.position + new Vector3(0, 1.5f, 0), Quaternion.identity);
                    // StartShooting is invoked by name, so renaming it silently disables shooting.
                    Invoke("StartShooting", exclamationCooldown);
                }
            }
            else
            {
                findEnemyScript.ai.controller.DontShoot();
            }
        }
    }

    /// <summary>
    /// Shoots, then waits, until shootDuration has passed. Duration 1 with cooldown 0.25 fires at
    /// 0, 0.25, 0.5 and 0.75, which is four shots.
    /// </summary>
    IEnumerator ShootCoroutine()
    {
        float startTime = Time.time;
        while (Time.time < startTime + shootDuration)
        {
            findEnemyScript.ai.controller.Shoot();
            yield return new WaitForSeconds(shootCooldown);
        }
        StopShooting();
    }

    private void StartShooting()
    {
        StartCoroutine(ShootCoroutine());
    }

    private void StopShooting()
    {
        // The pause is counted from the end of the burst, not its start.
        lastShot = Time.time;
        findEnemyScript.ai.controller.DontShoot();
        findEnemyScript.ai.isShooting = false;
        isShooting = false;
    }
}
