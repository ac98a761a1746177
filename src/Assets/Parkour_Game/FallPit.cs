/*
 * A floor piece that gives way under the player. A Player collision starts a countdown, after
 * which the tile's sprite is swapped or its mesh hidden, particles play, and the box collider is
 * disabled so objects fall through.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(BoxCollider2D))]
public class FallPit : MonoBehaviour
{
    public float activationDelay = 0.3f; 
    public Sprite activatedSprite;
    public ParticleSystem particle_System;
    public BoxCollider2D boxCollider;

    void OnCollisionEnter2D(Collision2D coll)
    {
        if(coll.gameObject.tag == "Player")
        {
            // Each collision starts its own countdown.
            StartCoroutine(countdown());
        }
    }

    void disableCollider()
    {
        if (activatedSprite)
        {
            // Try find TileScriptTest and change Sprite
            GetComponent<TileScriptTest>().sprite = activatedSprite;
        }
        else
        {
            GetComponent<MeshRenderer>().enabled = false;   
        }

        if(particle_System)
        {
            particle_System.Play();
            Destroy(particle_System, particle_System.duration);
        }

        boxCollider.enabled = false; 
    }

    IEnumerator countdown()
    {
        yield return new WaitForSeconds(activationDelay);
        disableCollider();
    }
}
