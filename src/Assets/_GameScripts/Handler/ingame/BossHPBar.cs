/*
 * Shows a boss's hitpoints as a horizontal bar whose width shrinks with remaining health. Awake
 * registers the bar with the game handler and hides its grandparent object. setHitpointsToTrack
 * then binds one Hitpoints component and takes its current hitpoints as the maximum. While a
 * target is bound, Update rescales the width each frame, hit events flash the bar white briefly,
 * and OnEnable and OnDisable add and remove the hit handler.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class BossHPBar: MonoBehaviour {

    public Text textName;

    Hitpoints hitpointsToTrack;

    float width;

    RectTransform thisRect;

    Image img;
    float maxHP;

    void Awake()
    {
        thisRect = GetComponent<RectTransform>();
        width = thisRect.sizeDelta.x;
        img = GetComponent<Image>();
        PFGameHandler.instance.bossHPBar = this;
        disableBar();
    }

    void OnDisable()
    {
        if (hitpointsToTrack)
        {
            hitpointsToTrack.HitEvent -= Hp_HitEvent;
        }
    }

    void OnEnable()
    {
        if (hitpointsToTrack)
        { 
            hitpointsToTrack.HitEvent += Hp_HitEvent;
        }
    }

    public void setBossName(string name)
    {
        textName.text = name;
    }

    /// <summary>
    /// Only the first call binds; later calls are ignored while a target is set, so the maximum
    /// stays the value read at binding time.
    /// </summary>
    public void setHitpointsToTrack(Hitpoints hp)
    {
        if (!hitpointsToTrack)
        {
            hp.HitEvent += Hp_HitEvent;
            hitpointsToTrack = hp;
            maxHP = hp.hitpoints;
        }
    }

    /// <summary>
    /// No flash on the killing hit, and none while this object is inactive, because a coroutine
    /// cannot be started then.
    /// </summary>
    private void Hp_HitEvent(object sender, HitpointsEventArgs e)
    {
        if (gameObject.activeSelf)
        {
            if (e.currentHitpoints > 0)
            {
                StartCoroutine(flashBar());
            }
        }
    }

    /// <summary>
    /// The bar is set back to red after 0.05 seconds, whatever its colour was before the flash.
    /// </summary>
    IEnumerator flashBar()
    {
        img.color = Color.white;
        yield return new WaitForSeconds(0.05f);
        img.color = Color.red;
    }

    public void disableBar()
    {
        transform.parent.parent.gameObject.SetActive(false);
    }

    // Update is called once per frame
    void Update ()
    {
        if (hitpointsToTrack)
        {
            // Example: a 200-unit bar at 30 of 60 hitpoints is drawn 100 wide.
            thisRect.sizeDelta = new Vector2(width * hitpointsToTrack.hitpoints / maxHP, thisRect.sizeDelta.y);
        }
	}
}
