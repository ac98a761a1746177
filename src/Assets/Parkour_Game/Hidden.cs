/*
 * A hidden collectible. The first Player to touch it adds one to HiddenFound, hides the sprite and
 * plays the clip, and the object is destroyed once the clip has had time to finish.
 */
using UnityEngine;

public class Hidden : MonoBehaviour {

    private AudioSource audioSource; 
    private SpriteRenderer sprite;
    private bool activated = false; 

    void Start () {
        audioSource = GetComponent<AudioSource>();
        sprite = GetComponent<SpriteRenderer>();
    }

    void OnTriggerEnter2D(Collider2D coll)
    {
        if(!activated && coll.gameObject.tag == "Player")
        {
            activated = true;
            PFGameHandler.instance.statistikObject.HiddenFound += 1;
            sprite.enabled = false;
            audioSource.Play();
            Destroy(gameObject, audioSource.clip.length);
        }
    }

}
