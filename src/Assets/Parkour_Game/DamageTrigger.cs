/*
 * Deals its inherited damage to anything with Hitpoints that enters its trigger.
 */
using UnityEngine;

public class DamageTrigger : Bullet
{
    void OnTriggerEnter2D(Collider2D coll)
    {
        Hitpoints hp = coll.gameObject.GetComponent<Hitpoints>();
        if(hp != null)
        {
            hp.ApplyDamage(damage, gameObject);
        }
    }
}
