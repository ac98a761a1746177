/*
 * Proximity mine. The first Player collider that enters its trigger plays a sound, switches to the
 * active sprite and schedules Fuse after fuseTime seconds. Fuse kills the object through its Death
 * component.
 */
using UnityEngine;

[RequireComponent(typeof(Explosion))]
public class Mine : MonoBehaviour {

    public float fuseTime = 2f;
    public Sprite activeSprite;
    public AudioClip activationSound;
    private bool active;
    private SpriteRenderer spRenderer;

    bool isActive {
        get {
            return active;
        }
        set {
            active = value;
            if (active)
            {
                Fuse();
            }
        }
    }

    private void Start()
    {
        spRenderer = GetComponent<SpriteRenderer>();
    }

    public void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag != "Player")
            return;
        // Already armed, so a second touch during the fuse schedules no second Fuse.
        if (active)
            return;
        GetComponent<AudioSource>().PlayOneShot(activationSound);
        // Sets the field directly, so the isActive setter's immediate Fuse call does not run and
        // the delay is kept.
        active = true;
        spRenderer.sprite = activeSprite;
        this.Invoke("Fuse", fuseTime);
    }

    // explode object
    void Fuse()
    {
        GetComponent<Death>().Kill();
    }
}
