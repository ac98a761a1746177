/*
 * Destroys this object on any collision unless isDisabled is set, first playing an optional sound
 * and the impact effects.
 */
using UnityEngine;

public class DestroyOnCollide : MonoBehaviour
{
    public AudioClip sound;
    public bool isDisabled = false;

    void OnCollisionEnter2D(Collision2D coll)
    {
        if (!isDisabled)
        {

            if (sound)
            {
                AudioSource.PlayClipAtPoint(sound, transform.position);
            }

            PFImpactHandler.instance.handleImpactEffects(coll);
            Destroy(gameObject);
        }
    }

}
