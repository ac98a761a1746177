/*
 * Grenade item with a charge meter. Use starts AngleMaker, which runs while the player holds the
 * use input and moves the meter back and forth, shown as the bar's X scale. On release it spawns
 * the grenade at the parent, sets its damage and throws it with an impulse that grows with the
 * meter, plus the player's velocity.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ItemThrowable : ItemDamage
{
    private int direction;
    private bool running;
    public float throwForce;
    public GameObject grenadeObject;

    // Use this for initialization
    void Start()
    {
        calculateCooldown();
    }

    public override void Use(PFCharacterMovement movementComponent)
    {
        findBar();
        // running stops a second meter coroutine from starting while one is active.
        if (!running && barFG)
        {
            StartCoroutine("AngleMaker");
        }
    }

    public IEnumerator AngleMaker()
    {
        barFG.parent.gameObject.SetActive(true);
        running = true;
        bool up = true;
        float i = 0f;
        while (PFGameHandler.instance.player.wantUseItem())
        {
            barFG.localScale = new Vector3(i / 100f, 1f, 1);
            // The meter climbs by 4 to 100, falls back to 0 and climbs again; it only takes
            // multiples of 4, so the check against 0 does match.
            if (i < 100 && up)
            {
                i += 4;
            }
            else
            {
                up = false;
                i -= 4;
            }
            if (i == 0)
            {
                up = true;
            }
            yield return new WaitForSeconds(0.01f);
        }
        // With no parent, no grenade is spawned and no amount is spent.
        if (this.transform.parent != null)
        {
            direction = transform.rotation.eulerAngles.y >= 180 ? -1 : 1;
            GameObject bullet = Instantiate(grenadeObject, transform.parent.position, transform.parent.rotation);
            Explosion exp = bullet.GetComponent<Explosion>();
            exp.dmg = getDamage();
            exp.damageTo = Explosion.DAMAGE_TO.enemy;
            // At meter 0 the vertical impulse is 10·20/80 = 2.5 and the horizontal factor is
            // 20/150; at 100 they become 15 and 0.8·throwForce.
            bullet.GetComponent<Rigidbody2D>().AddForce(new Vector2(direction * throwForce * (i + 20) / 150, 10 * (i + 20) / 80) + PFGameHandler.instance.player.GetComponent<Rigidbody2D>().velocity, ForceMode2D.Impulse);
            amount--;
            bullet.GetComponent<Rigidbody2D>().AddTorque(0.1f, ForceMode2D.Impulse);
        }
        // Clears running and hides the bar so the next Use can start a new charge.
        running = false;
        barFG.parent.gameObject.SetActive(false);
    }
}
