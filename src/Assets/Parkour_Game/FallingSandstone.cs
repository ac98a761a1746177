/*
 * A stone that falls once something in activationLayers is within 5 units below it, and damages
 * the player it lands on.
 */
using UnityEngine;

public class FallingSandstone : MonoBehaviour
{
    public float damage;
    public LayerMask activationLayers;
    public AudioClip activationSound;

    private bool active = false;
	private DestroyOnCollide destroyOnCollide;

    // Use this for initialization
    void OnEnable()
    {
		destroyOnCollide = gameObject.GetComponent<DestroyOnCollide>();
		// While the stone rests, collisions must not destroy it; DestroyOnCollide is turned back
		// on when it starts falling.
		destroyOnCollide.isDisabled = true;
    }

    // Update is called once per frame
    void Update()
    {
		Vector2 direction = Vector2.down;

		if(Physics2D.Raycast(transform.position, direction, 5f, activationLayers) && !active)
        {
			if(activationSound)
			{
                GetComponent<AudioSource>().PlayOneShot(activationSound);
			}
			
            active = true;
            // Making the body dynamic lets gravity drop the stone.
            GetComponent<Rigidbody2D>().isKinematic = false;    
			destroyOnCollide.isDisabled = false;
        }
    }

    void OnCollisionEnter2D(Collision2D coll)
    { 
        if(active && coll.gameObject.tag == "Player")
        {
            coll.gameObject.GetComponent<Hitpoints>().ApplyDamage(damage, gameObject);
        }
    }
}
