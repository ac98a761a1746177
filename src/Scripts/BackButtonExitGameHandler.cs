/*
 * Saves data and quits the application when Escape is released while this object's Animator is in
 * its Idle state.
 */
using UnityEngine;

public class BackButtonExitGameHandler : MonoBehaviour
{

    Animator animator;
    int idleState = Animator.StringToHash("Idle");

    public void OnEnable()
    {
        this.animator = GetComponent<Animator>();
    }

    public void Update()
    {
        // Escape is only acted on in Idle, so a release during a transition or another state is
        // ignored.
        if (this.animator.GetCurrentAnimatorStateInfo(0).shortNameHash == idleState &&
            Input.GetKeyUp(KeyCode.Escape))
        {
            PFSaveData.instance.writeDataToDisk();
            Application.Quit();
        }
    }
}
