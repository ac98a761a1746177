/*
 * Holds four loadout stat ratings, each kept between 0 and 5 in the Inspector.
 */
using UnityEngine;

public class UIItemStats : MonoBehaviour {

    [Range(0, 5)]
    public int loadoutDamageValue;

    [Range(0, 5)]
	public int loadoutSpeedValue;

    [Range(0, 5)]
	public int loadoutAccuracyValue;

    [Range(0, 5)]
    public int loadoutAmmoValue;
}
