/*
 * Base for pickups: after a 0.3 second grace period, touching a collider tagged Player destroys
 * the item and runs the subclass's onPickup.
 */
using UnityEngine;

public abstract class LootItem : MonoBehaviour {

	void OnTriggerEnter2D(Collider2D coll) {
		if (coll.tag == "Player" && invincibilityTime <= 0) {
			Destroy(gameObject);
			onPickup ();
		}
	}

	public abstract void onPickup ();

    private float invincibilityTime = 0.3f;

    public virtual void Update() {
        invincibilityTime -= Time.deltaTime;
    }
}
