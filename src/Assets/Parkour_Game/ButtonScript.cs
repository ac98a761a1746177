/*
 * A one-time pressure button. The first Player to enter its trigger plays the press animation and
 * sound and calls activate on the receiver found on each target.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class ButtonScript : MonoBehaviour
{

    public GameObject[] targets;

    private Animator anim;
    private ButtonReceiver[] receivers;
    private bool activated;

    public AudioClip sound;
    private AudioSource audioSource;

    // Use this for initialization
    void Start()
    {
        anim = GetComponent<Animator>();
        audioSource = GetComponent<AudioSource>();

        receivers = new ButtonReceiver[targets.Length];
        for(int i = 0; i < targets.Length; i++)
        {
            // Only the first ButtonReceiver of each target is used; targets without one leave a
            // null entry that is skipped.
            receivers[i] = targets[i].GetComponent<ButtonReceiver>();
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (!activated && other.tag == "Player")
        {
            // Set before anything else so the button fires only once.
            activated = true;   
            anim.SetBool("buttonWasPressed", true);
            audioSource.PlayOneShot(sound);


            foreach (ButtonReceiver receiver in receivers)
            {
                if(receiver)
                    receiver.activate();
            }
        }
    }

}
