/*
 * Sets a named trigger on an assigned Animator and does nothing when none is assigned.
 */
using UnityEngine;

public class AnimatorReference : MonoBehaviour
{
    public Animator animator;

    public void triggerAnimator(string str)
    {
        if (this.animator)
        {
            this.animator.SetTrigger(str);
        }
    }
}
