/*
 * Drives one weapon button and, when it is selected, the shared SelectWeaponList panel.
 * applyButtonValues sets the icon and either a row of level stars or an ammo count, then lets a
 * chain of checks override that label. applySelectedWeapon highlights this button and fills the
 * panel from the item or its current modification. It then passes the item to the shop, stats and
 * loadout parts of the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonSelectWeapon : MonoBehaviour
{
	public static ButtonSelectWeapon lastSelectedButton;



	[Header("Prefabs")]
	public GameObject starPrefab;

	[Header("References")]
	public Image weaponImage;
	public Transform starsIndicator;
	public Text ammoIndicator;
	public ItemInfo linkedInfo;

	public void applyButtonValues(Sprite weaponSprite, ItemInfo info)
	{

		int currentLevel = info.getLevel();
		int maxLevel = info.getMaxLevel();
		// Non-ammo items get zero for both counts, which are only read when the item is an
		// ItemInfoAmmo.
		int currentAmmo = info is ItemInfoAmmo ? ((ItemInfoAmmo)info).getCurrentAmmo() : 0;
		int maxAmmo = info is ItemInfoAmmo ? ((ItemInfoAmmo)info).maxAmmo : 0;

		linkedInfo = info;

		ammoIndicator.gameObject.SetActive(linkedInfo is ItemInfoAmmo);
		starsIndicator.gameObject.SetActive(!(linkedInfo is ItemInfoAmmo));



		transform.GetChild(0).GetComponent<Image>().sprite = weaponSprite;

		setupStars(currentLevel, maxLevel);

		// For example, 3 of 10 rounds shows 3/10.
		if(info is ItemInfoAmmo)
			ammoIndicator.text = currentAmmo + "/" + maxAmmo;


		// The checks below run in order, and each later one overwrites an earlier one's label, so
		// None beats Special, which beats Locked.
		if(!info.isUnlocked())
		{
			ammoIndicator.gameObject.SetActive(true);
			starsIndicator.gameObject.SetActive(false);
			
			ammoIndicator.text = "<color=red>Locked</color>";

			GetComponent<Image>().color = new Color(162f/255f, 137f/255f,84f/255f);
			transform.GetChild(0).GetComponent<Image>().color = Color.black;
		}

		if(info.isSpecialItem && info.getMaxLevel() < 1)
		{
			ammoIndicator.gameObject.SetActive(true);
			starsIndicator.gameObject.SetActive(false);
			ammoIndicator.text = "<color=#A7FF00FF>Special</color>";
		}

        if(info.linkedItem.identifier == "noneIdentifier")
        {
            ammoIndicator.gameObject.SetActive(true);
            starsIndicator.gameObject.SetActive(false);
            ammoIndicator.text = "None";
        }

		// Items at level zero or below are dimmed even when unlocked; the none item is exempt from
		// this check.
		if(currentLevel <= 0 && info.linkedItem.identifier != "noneIdentifier")
		{
			transform.GetChild(0).GetComponent<Image>().color = Color.black;
			GetComponent<Image>().color = new Color(162f/255f, 137f/255f,84f/255f);
		}
        
	}

	void setupStars(int currentLevel, int maxLevel)
	{
		// Creates maxLevel stars under the second child, filled for indices below currentLevel;
		// for example, level 2 of 4 gives filled, filled, empty, empty.
		for(int i = 0; i < maxLevel; i ++)
		{
			GameObject star = Instantiate(starPrefab, transform.GetChild(1));
			star.transform.localScale = Vector3.one;
			star.GetComponent<ShopStar>().setStar(i <= currentLevel-1);
		}
	}

	void hightlightButton()
	{
		if(lastSelectedButton)
		{

			lastSelectedButton.transform.localScale = Vector3.one;
		}

		lastSelectedButton = this;
		transform.localScale = new Vector3(1.07f, 1.07f, 1f);
	}

	public void applySelectedWeapon()
	{
        

		hightlightButton();
		SelectWeaponList weaponList = transform.parent.parent.GetComponent<SelectWeaponList>();
		ItemModifications mods = linkedInfo.GetComponent<ItemModifications>();
		ItemContainer.Modification mod = null;


        // With modifications, the name, description and picture come from the currently loaded
        // modification; otherwise mod stays null and is passed that way to the loadout.
        if (mods)
        {
            mod = mods.loadCurrentModification();
            weaponList.textWeaponName.text = mod.Name;
            weaponList.textWeaponDesc.text = getModDisplayDesc(mod.desc);
            weaponList.imgWeapon.sprite = mod.sprite;
        }
        else
        {
            //Weapon name
            weaponList.textWeaponName.text = linkedInfo.displayName;
            //Weapon description
            weaponList.textWeaponDesc.text = getDisplayDesc();
            //Weapon image
            weaponList.imgWeapon.sprite = weaponImage.sprite;
        }
        //Shop button and price
        weaponList.lastInfo = linkedInfo;
		weaponList.applyShopValues(linkedInfo);

		//Weapon stats
		weaponList.weaponStats.setWeaponStats(linkedInfo);

		//Loadout
		weaponList.applyLoadoutValues(linkedInfo, mod);



	}

	string getDisplayDesc()
	{
		// Locked items show the unlock steps in red instead of the description, whether or not
		// they are special.
		if(!linkedInfo.isUnlocked())
			return "<color=red>To unlock this Item you have to:\n"+linkedInfo.getUnlockText()+"</color>";
		return linkedInfo.isSpecialItem ? "<color=#A7FF00FF>"+linkedInfo.displayDesc+"</color>" : linkedInfo.displayDesc;
	}

    string getModDisplayDesc(string desc)
    {
        if (!linkedInfo.isUnlocked())
            return "<color=red>To unlock this Item you have to:\n" + linkedInfo.getUnlockText() + "</color>";
        return desc;
    }
	

}
