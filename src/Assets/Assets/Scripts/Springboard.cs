/*
 * Tracks one player standing on the springboard and, when they leave the trigger, sets their
 * vertical velocity to strength and updates the animator.
 */
using UnityEngine;

public class Springboard : MonoBehaviour
{

    public float strength;

    Animator animator;

    private GameObject user;
    private float colliderCooldown;

    void Start()
    {
        this.animator = GetComponent<Animator>();
    }

    void Update()
    {
        // The cooldown stops decreasing once it is negative, so it stays at or below zero between
        // launches.
        if (colliderCooldown >= 0f)
        {
            colliderCooldown -= Time.deltaTime;
        }
    }

    void OnTriggerEnter2D(Collider2D coll)
    {
        if (!user && coll.gameObject.tag == "Player")
        { // if its the player
            animator.SetBool("playerIsOn", true);
            user = coll.gameObject;
        }
    }

    void OnTriggerExit2D(Collider2D coll)
    {
        // The 0.1 s cooldown stops a quick second exit from launching again; exits during it leave
        // user set until a later exit.
        if (coll.gameObject == user && colliderCooldown <= 0)
        {
            colliderCooldown = 0.1f;
            animator.SetBool("playerIsOn", false);
            coll.attachedRigidbody.velocity = new Vector2(coll.attachedRigidbody.velocity.x, strength);
            user = null;
        }
    }
}
