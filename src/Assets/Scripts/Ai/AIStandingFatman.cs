/*
 * Fires the primary weapon in timed bursts and turns around between them, on a loop that does not
 * depend on the base class's sight check, because doTask is empty. The coroutine started in Start
 * fires while the player is within shootDistance, then waits, flips the sprite horizontally, shows
 * the exclamation mark, and waits again before the next burst.
 */
using UnityEngine;
using System.Collections;

public class AIStandingFatman : AIStanding
{
    public Weapon primarySlot;
    public Transform weaponAnchor;
    public float shootInterval;
    public float shootDistance = 8;
    public float shootTime;

    private PFCharacterController pfCharContr;

    void Start ()
    {
        pfCharContr = GetComponent<PFCharacterController>();
        StartCoroutine(fatty());
    }

    IEnumerator fatty()
    {
        // The player transform is read only once, when the coroutine starts.
        Transform player = PFGameHandler.instance.player.transform;
        float shootCounter = 0;

        while (true)
        {
            while (shootCounter < shootTime)
            {
                // The counter grows on every pass, fired or not, so out-of-range passes use up the
                // burst at once without waiting. With shootTime 3 and shootInterval 1 there are at
                // most three shots, one second apart.
                shootCounter += shootInterval;
                if (player && Vector2.Distance(player.position, transform.position) < shootDistance)
                {
                    pfCharContr.getPrimaryWeapon().Interact(null);
                    yield return new WaitForSeconds(shootInterval);
                }
            }

            yield return new WaitForSeconds(0.85f);
            shootCounter = 0;
            // Negating x mirrors the sprite, and y and z are set back to 1.
            transform.localScale = new Vector3(transform.localScale.x * -1, 1, 1);
            Instantiate(exclamationMark, getEyePosition() + new Vector3(0, .3f, 0), Quaternion.identity);
            yield return new WaitForSeconds(0.85f);
        }
    }

    public override void doTask()
    {
    }
}
