/*
 * Runs a warehouse round through a single instance. It shows collected cash and pixel coins,
 * counts timeLeft down once a crate spawner sets startTimer, and at zero closes the in-game UI,
 * disables input and plays the end animation. getRandomCrate picks crates by weighted retry.
 * Pickups credit currency and may store an upgrade, which the end sequence raises by one level
 * with a star animation.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;

public class WarehouseHandler : MonoBehaviour {
	

	/// <summary>
	/// Set by the first instance to Start; any later one destroys its own object.
	/// </summary>
	public static WarehouseHandler instance;

	[HideInInspector]
	public bool startTimer = false;

	[Serializable]
    public class CrateList {
        public GameObject crate;
        /// <summary>
        /// Chance from 0 to 1 that a drawn crate is accepted.
        /// </summary>
        public float probability;
		/// <summary>
		/// Name of a saved bool that must be true for this crate to spawn; null or empty means
		/// always unlocked.
		/// </summary>
		public string saveDataString;
		/// <summary>
		/// Spawn cap for this round; CrateList is a class, so decrementing a drawn entry changes
		/// the array itself.
		/// </summary>
		public int maxAmountPerWarehouse = 999;
    }
    [Header("Crates")]
    public CrateList[] crates;

	[Header("References")]
	public Animator animator;
	public Text textCash;
	public Text textPixelCoins;
	public Text textTimeLeft;

	[Header("PixelCoins n Cash")]
	public int collectedCash;
	public int collectedPixelCoins;

	[Header("Upgrade Stuff")]
	public ItemInfo typeOfUpgrade;
	public GameObject upgradeWindow;
	public Image upgradeWeaponImage;
	public GameObject stars;
	public ParticleSystem upgradeStars;

	public float timeLeft = 30;

	bool startedAnimation = false;
	// Use this for initialization
	void Start () {
		if (instance == null) {
			instance = this;
		} else if (instance != this) {
			Destroy (gameObject);
		}

		updateTexts ();
		upgradeWindow.SetActive (false);

		PFGameHandler.instance.levelType = PFGameHandler.LEVELTYPE.LEVEL;
    }

	public GameObject getRandomCrate() {
		// no crate left that could spawn: all used up, locked or with no chance
		if (!Array.Exists (crates, c => c.maxAmountPerWarehouse > 0 && c.probability > 0
			&& (c.saveDataString == null || c.saveDataString.Length == 0 || PFSaveData.instance.getValue<bool> (c.saveDataString))))
			return null;
		// Draws uniformly, then accepts with the crate's probability if unlocked and under its
		// cap, else retries recursively: with four crates, one at 0.25 is taken on a given draw
		// with chance 1/4 × 0.25 = 1/16.
		CrateList box = crates[ UnityEngine.Random.Range(0,crates.Length)];
		bool couldUnlock = true;
		if (box.saveDataString != null && box.saveDataString.Length > 0) {
			couldUnlock = PFSaveData.instance.getValue<bool> (box.saveDataString);
		}

		if (box.maxAmountPerWarehouse <= 0)
			return getRandomCrate();
		
		if (box.probability > UnityEngine.Random.Range (0f, 1f) && couldUnlock){
			box.maxAmountPerWarehouse--;
			return box.crate;
		}
		return getRandomCrate();
	}

	void updateTexts() {
		textCash.text = collectedCash + "$";
		textPixelCoins.text = collectedPixelCoins + "#";

		if (startTimer)
			textTimeLeft.text = getTime ();
	}

	void Update () {
		updateTexts ();

		if (!startTimer)
			return;

		timeLeft -= Time.deltaTime;

		// Starts the low-time animation once, at ten seconds left.
		if (timeLeft <= 10 && !startedAnimation) {
			startedAnimation = true;
			textTimeLeft.gameObject.GetComponent<Animator> ().SetBool ("TimeLeftLow", true);
		}
		
		// Clamping and clearing startTimer make this block run once; Invoke finds
		// startDoneAnimation by its name string 1.3 s later.
		if (timeLeft <= 0) {
			PFGameHandler.instance.closeIngameUI ();
			PFGameHandler.instance.closeGuiRest ();
			timeLeft = 0;
			startTimer = false;
			PFInput.enabled = false;
			Invoke ("startDoneAnimation", 1.3f);
		} 
	}

	//called when timer is finished
	void startDoneAnimation() {
		
		animator.SetBool ("Done", true);
		// A null typeOfUpgrade skips the upgrade window.
		if (typeOfUpgrade) {
			upgradeWindow.SetActive (true);
			upgradeWeaponImage.sprite = typeOfUpgrade.gameObject.GetComponent<SpriteRenderer> ().sprite;
			MainUIHandler.instance.uiHelper.setupStars (stars.transform, typeOfUpgrade.getMaxLevel (), typeOfUpgrade.getLevel ());
			StartCoroutine (upgradeAnim ());
		}

		PFGameHandler.instance.levelType = PFGameHandler.LEVELTYPE.MENU;
	}

	IEnumerator upgradeAnim(){
		

		// The stars first show the old level; after 1.3 s the saved level rises by one and they
		// are redrawn.
		yield return new WaitForSeconds (1.3f);
		SaveKeys.saveItemLevel (typeOfUpgrade.linkedItem, SaveKeys.getItemLevel (typeOfUpgrade.linkedItem) + 1);
		MainUIHandler.instance.uiHelper.setupStars (stars.transform, typeOfUpgrade.getMaxLevel (), typeOfUpgrade.getLevel ());
		upgradeStars.Play ();

		float scale = 2;
		// Aiming at 0.9 lets scale fall below 1 and end the loop, leaving the stars just under
		// full size.
		while (scale > 1) {
			scale = Mathf.Lerp (scale, 0.9f, Time.deltaTime * 5);
			stars.transform.localScale = new Vector3 (scale, scale, 1);
			yield return null;
		}
	}

	public string getTime () {
		TimeSpan time = TimeSpan.FromSeconds (timeLeft);

		// Minutes, seconds and hundredths: 12.345 s shows as 00:12:34.
		string str = string.Format ("{0:D2}:{1:D2}:{2:00}", time.Minutes, time.Seconds, time.Milliseconds / 10);

		// Zero or less always shows all zeros.
		if (timeLeft <= 0)
			return "00:00:00";
		return str;
	}

	public void increaseCash(int value) {
		collectedCash += value;
		// Currency is saved right away as well as added to the round total.
		SaveKeys.addCash (value);
		StartCoroutine (plop (textCash.transform));
	}
	public void increasePixelCoins(int value) {
		collectedPixelCoins += value;
		SaveKeys.addPixelCoins (value);
		StartCoroutine (plop (textPixelCoins.transform));

	}

	/// <summary>
	/// Pops a text: it jumps to scale 1.8, lerps toward 0.4 until below 1, then snaps back to 1.
	/// </summary>
	IEnumerator plop(Transform tr) {
		float scale = 1.8f;
		tr.localScale = Vector3.one * scale;
		while (scale > 1) {
			scale = Mathf.Lerp (scale, 0.4f, Time.deltaTime * 3);
			tr.localScale = Vector3.one * scale;
			yield return null;
		}
		tr.localScale = Vector3.one;
	}
}
