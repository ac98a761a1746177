/*
 * Shows the player's remaining breath as a shrinking bar. Start registers the bar with the game
 * handler, caches the player's movement and hitpoints components and hides the bar's grandparent
 * object. While active, Update sets the width to the share of breath left. It hides the bar again
 * once the player is out of water and the underwater timer is at zero or below.
 */
using UnityEngine;
using UnityEngine.UI;

public class BreathBar : MonoBehaviour
{

    float maxBreath, currentBreath;

    float width;

    RectTransform thisRect;
    float maxHP;
    PFCharacterMovement pfmov;
    Hitpoints hitp;
    float notInwaterTimer;
    void Start()
    {
        thisRect = GetComponent<RectTransform>();
        width = thisRect.sizeDelta.x;

        PFGameHandler.instance.playerBreathBar = this;
        pfmov = PFGameHandler.instance.player.GetComponent<PFCharacterMovement>();
        hitp = PFGameHandler.instance.player.GetComponent<Hitpoints>();
        disableBar();
    }

    public void disableBar()
    {
        transform.parent.parent.gameObject.SetActive(false);
    }

	// Update is called once per frame
	void Update ()
    {
        maxBreath = hitp.breathInSeconds;
        currentBreath = maxBreath -pfmov.timeUnderWater;
        // Example: with 10 seconds of breath and 4 spent underwater, the bar is 60% of its full
        // width.
        thisRect.sizeDelta = new Vector2(width * currentBreath / maxBreath, thisRect.sizeDelta.y);
        if(pfmov.physicsState != PFCharacterMovement.PHYS_STATE.PHYS_Water && pfmov.timeUnderWater <= 0)
        {
            disableBar();
        }
	}
}
