/*
 * Moves the object horizontally by a fraction of the player's distance from its start position,
 * for a parallax layer.
 */
using UnityEngine;

public class ParallaxEffect : MonoBehaviour {
    public Transform targetToFollow;
    private Vector2 fixedPosition;
    public float parallaxStrength=0.4f;

	void Start () {
        this.targetToFollow = GameObject.FindGameObjectWithTag("Player").transform;
        fixedPosition = this.transform.position;
    }
	
	void Update () {
        if(!targetToFollow)
        {
            return;
        }
        // With strength 0.4, a player 10 units right of the start point places the object 4 units
        // right of it; y stays fixed.
        float xDiff = targetToFollow.position.x - this.fixedPosition.x;
	    transform.position = new Vector2(this.fixedPosition.x+ xDiff*this.parallaxStrength, fixedPosition.y);
	}
}
