/*
 * Kills this object through its Death component when a button activates it.
 */
using UnityEngine;

public class ReceiverKill : ButtonReceiver
{
    private Death deathComponent;

	// Use this for initialization
	void Start () 
    {
        deathComponent = GetComponent<Death>();
	}

    public override void activate()
    {
        deathComponent.Kill();
    }
}
