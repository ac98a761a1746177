/*
 * Obsolete singleton controlling two loadout overlays. The first instance stays, later copies
 * destroy their object, and the info overlay starts hidden.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Obsolete]
public class LoadoutHandler : MonoBehaviour {

	public static LoadoutHandler instance;

	public GameObject infoOverlay;
	public GameObject charOverlay;
	public Image currentCharacterImage;

	void Start () {
		createInstance();
		infoOverlay.SetActive(false);
	}

	void createInstance()
	{
		if (instance == null)
		{
			instance = this;
		}else if (instance != this)
		{
			Destroy(this.gameObject);
		}
	}

	[System.Obsolete]
	public void	openLoadoutOverlay(Button button)
	{
		GetComponent<ButtonBack>().enabled = false;
		// Turning the overlay off and on again makes its OnEnable logic run again, even if it was
		// already open.
		infoOverlay.SetActive(false);
		infoOverlay.SetActive(true);
	}

	[System.Obsolete]
	public void openCharacterOverlay()
	{
		charOverlay.SetActive(false);
		charOverlay.SetActive(true);
	}
}
