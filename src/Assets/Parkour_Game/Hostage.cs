/*
 * A hostage that paces back and forth while on screen. When Escape is called, it leaves its parent
 * and runs off for escapeTime seconds before its Death removes it.
 */
using UnityEngine;
using System.Collections;

public class Hostage : MonoBehaviour
{
    public Death deathComponent;
    public PFNpcController controller;
    public float escapeDirection;
    public float escapeTime;

    public bool shouldStray; 
    public int strayStartDirection;
    private int direction;
    private bool visible;

    // Use this for initialization
    void Start()
    {
        controller = GetComponent<PFNpcController>();
        deathComponent = GetComponent<Death>();
        deathComponent.timeToLive = escapeTime;

        direction = strayStartDirection;
        shouldStray = true;
        // The loop only runs while the hostage is visible; OnBecameVisible restarts it.
        StartCoroutine("WalkArround");
    }

    void OnBecameVisible()
    {
        visible = true;
        StopCoroutine("WalkArround");
        StartCoroutine("WalkArround");
    }

    void OnBecameInvisible()
    {
        visible = false;
    }

    public void Escape()
    {
        // Unparenting keeps the hostage from being destroyed with the cage.
        transform.parent = null;
        shouldStray = false;
        deathComponent.enabled = true;
        controller.moveForSeconds(escapeDirection, escapeTime);
    }

    IEnumerator WalkArround()
    {
        while (shouldStray && visible)
        {
            controller.moveForSeconds(direction, 0.2f);
            direction = -direction;
            // Each step moves for 0.2 s, flips direction, and waits 1 to 4 seconds.
            yield return new WaitForSeconds(Random.Range(1f, 4f));
        }
    }
}
