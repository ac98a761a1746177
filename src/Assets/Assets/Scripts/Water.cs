/*
 * Handles things entering and leaving water. The player entering shows the breath bar and records
 * the fall in the statistics. A fast downward entry plays a splash sound and spawns particles. On
 * a top surface piece, a player leaving upward gets a fixed upward speed.
 */
using UnityEngine;

public class Water : MonoBehaviour {

	public AudioClip splashSound;
	public GameObject waterParticles;

    public bool isTop;

	private float lastSound;

	void OnTriggerEnter2D (Collider2D other) {
		
        // Show Breath Bar
        if (other.tag == "Player")
        {
            // Goes two parents up from the breath bar to activate its container.
            PFGameHandler.instance.playerBreathBar.transform.parent.parent.gameObject.SetActive(true);
            PFGameHandler.instance.statistikObject.FellInWater = true;
        }

        // Play Splash Sound
		if (other.GetComponent<Rigidbody2D> ().velocity.y > (-3.0f)) {
			return;
		}

		// Limits splash sounds to one per 0.2 s per water object; particles are not limited.
		if (Time.time > lastSound + 0.2f) {
			AudioSource.PlayClipAtPoint (this.splashSound, other.transform.position);
            lastSound = Time.time;
        }

        // Instanciate waterParticles
        if (this.waterParticles)
        {
            GameObject tempObj = Instantiate(this.waterParticles, other.transform.position, this.waterParticles.transform.rotation);
            Destroy(tempObj, 2f);
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if(this.isTop && other.tag == "Player")
        {
            // Players leaving while moving down keep their velocity; only upward exits through the
            // surface get the 7.5 vertical speed.
            if (other.GetComponent<Rigidbody2D>().velocity.y < 0)
            {
                return;
            }
            Rigidbody2D rb2d = other.GetComponent<Rigidbody2D>();
            if (rb2d)
            {
                rb2d.velocity = new Vector2(rb2d.velocity.x, 7.5f);
            }
        }
    }

}
