/*
 * Menu singleton that exposes the ItemContainer and UIHelper on its object, starts the tutorial
 * animation on first launch, and initializes unlock requirements for the container's items. It
 * also spawns short-lived popups under the LevelSelect object.
 */
using UnityEngine;

public class MainUIHandler : MonoBehaviour {

	public static MainUIHandler instance;

	[HideInInspector] public UIHelper uiHelper;
	[HideInInspector] public ItemContainer itemContainer;

    public bool HACK_GANZ_VIEL_GELD;

    public Animator worldmapAnimator;

    public Popup popup;

    public void showPopup(float time, string message)
    {
        // Requires an object named "LevelSelect". The popup is parented with its world position
        // kept, then has its scale and position reset.
        var go = Instantiate(this.popup.gameObject, GameObject.Find("LevelSelect").transform, true);
        go.transform.localScale = Vector3.one;
        go.GetComponent<RectTransform>().anchoredPosition = new Vector3(0, -60, 0);
        go.GetComponent<Popup>().showPopup(time, message);

    }

    void Start()
	{
		// Marked persistent before the duplicate check. A duplicate then destroys its object and
		// returns before any initialization.
		DontDestroyOnLoad(this);
		if (instance == null)
		{
			instance = this;
		}else if (instance != this)
		{
			Destroy(this.gameObject);
			return;
		}

		itemContainer = GetComponent<ItemContainer>();
		uiHelper = GetComponent<UIHelper> ();

        // Wenn es der erste Start ist, öffnet sich das Tutorial
        if (!PFSaveData.instance.getValue<bool>("firstTimeOpen"))
        {
            this.worldmapAnimator.SetTrigger("TriggerTutorial");
        }


        //init unlockrequs
        foreach (var item in itemContainer.items)
        {
            UnlockRequirement unlockRequirement = item.GetComponent<UnlockRequirement>();
            if (unlockRequirement)
            {
                unlockRequirement.initializeUnlockReqs();
            }
        }
	}
}
