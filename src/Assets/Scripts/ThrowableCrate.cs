/*
 * Crate that breaks on its first collision with anything except player bullets. It damages a
 * Player-tagged target, plays its clip, shows an optional short animation and destroys itself.
 */
using UnityEngine;

public class ThrowableCrate : MonoBehaviour
{
    public AudioClip deathClip;
    public GameObject destroyAnimation;
    public float damageAmount = 0.5f;

    void OnCollisionEnter2D(Collision2D coll)
    {
        // Player bullets pass without breaking the crate.
        if (coll.gameObject.layer == LayerMask.NameToLayer("BulletPlayer"))
        {
            return;
        }

        Hitpoints hp = coll.gameObject.GetComponent<Hitpoints>();
        if (hp && hp.tag == "Player")
        {
            // Damage is scaled by global difficulty, e.g. 0.5 × 2 = 1.
            hp.ApplyDamage(damageAmount * PFGameHandler.instance.globalDifficulty, gameObject);
        }
        AudioSource.PlayClipAtPoint(deathClip, transform.position);
        if (destroyAnimation != null)
        {
            GameObject anim = Instantiate(destroyAnimation, transform.position, Quaternion.identity);
            Destroy(anim, 0.33f);
        }
        Destroy(gameObject);
    }
}
