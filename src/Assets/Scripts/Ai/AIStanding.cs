using UnityEngine;
using System.Collections;

/*
 * this script must be added to a rotatable object
 * it gets checked if the object itself should turn to the player
 */

public abstract class AIStanding : MonoBehaviour
{
    /// <summary>
    /// Base for stationary enemies. At a fixed interval it checks for range and line of sight to
    /// the player, then calls doTask.
    /// </summary>
    [Header("Standing Base")]
    public float maxDistanceToPlayer; //maximale Distanz bis ein NPC anfangen soll den Spieler zu verfolgen
    public float minDistanceToPlayer; //minimale Distanz bis ein NPC anfangen soll den Spieler zu verfolgen
    public Vector3 relativeEyePosition;
    public LayerMask rayCastLayers; //mask welche prüft ob der spieler sichtbar ist
    public float rayCastCheckIntervall; //Intervall in welchem ein Gegner Checkt ob er angreifen soll
    public GameObject exclamationMark; //prefab was angezeigt wird wenn ein Angriff initialisiert wird
    public bool turnToPlayer = false; //flip sprite towards player?

    public float animatorTaskLength;

    protected Transform playerTransform; //default null
    protected Animator animator;

    private bool started = false;

    void OnEnable()
    {
        animator = GetComponent<Animator>();
        StartCoroutine(checkForPlayer());
    }

    void OnDisable()
    {
        StopAllCoroutines();
    }

    //führt ein Check auf die Sichtverbindung zum Spieler aus
    IEnumerator checkForPlayer()
    {
        // The jitter and start delay run only once per instance. Without this flag, each re-enable
        // would stretch the interval by up to another 30 percent.
        if (!started)
        {
            started = true;
            // For example, an interval of 1 becomes a value between 1 and 1.3.
            rayCastCheckIntervall += Random.Range(0f, rayCastCheckIntervall * 0.3f);
            yield return new WaitForSeconds(Random.Range(0f, .5f));
        }

        // An interval of zero ends the loop, so the enemy then never checks for the player.
        while (rayCastCheckIntervall != 0)
        {
            yield return new WaitForSeconds(rayCastCheckIntervall);
            checkSeesPlayer();
        }
    }

    //returns global position
    protected Vector3 getEyePosition()
    {
        return transform.TransformPoint(relativeEyePosition);
    }

    //resets the animator task and may reset some variables
    protected virtual void resetAnimatorTask()
    {
        if (animator)
            animator.SetBool("task", false);
    }

    //override this to turn the enemy around
    //so it faces the player. Can be used for better
    //looking enemies
    public virtual void checkSeesPlayer()
    {
        if (PFGameHandler.instance.player)
            playerTransform = PFGameHandler.instance.player.transform;
        else
            return;

        float distToPlayer = (Vector2.Distance(playerTransform.position, transform.position));

        // The player counts only between the two distances. Both bounds are inclusive.
        if (distToPlayer > maxDistanceToPlayer || distToPlayer < minDistanceToPlayer)
            return;

        // The ray starts at the eye but points from the pivot to the player, and its length is the
        // pivot distance. A hit on any rayCastLayers counts as blocked view.
        RaycastHit2D rayCheck = Physics2D.Raycast(getEyePosition(),
                                                  (playerTransform.position - transform.position),
                                                  distToPlayer,
                                                  rayCastLayers);

        if (!rayCheck)
        {
            if (animator)
            {
                animator.SetBool("task", true);
                // Invoke looks the method up by name, so renaming resetAnimatorTask silently stops
                // the reset.
                Invoke("resetAnimatorTask", animatorTaskLength);
            }

            if (turnToPlayer)
            {
                // Setting the scale overwrites any other scale with exactly plus or minus one.
                transform.localScale = (playerTransform.position.x - transform.position.x) > 0
                    ? new Vector3(1f, 1f, 1f)
                    : new Vector3(-1f, 1f, 1f);
            }

            //zeige Angriffsbereitschaft an (unnötig?)
            if (exclamationMark)
                Instantiate(exclamationMark, getEyePosition() + new Vector3(0, .3f, 0), Quaternion.identity);

            doTask();
        }
    }

    /// <summary>
    /// Called only after range and line of sight are confirmed, so playerTransform is set at this
    /// point.
    /// </summary>
    public abstract void doTask();
}
