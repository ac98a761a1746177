/*
 * Keeps the four loadout button images in step with the chosen loadout by polling LoadoutInfos
 * while enabled.
 */
using UnityEngine;
using UnityEngine.UI;
public class LoadoutButtonImages : MonoBehaviour
{
    public Image imgPrimary;
    public Image imgSecondary;
    public Image imgItem;
    public Image imgPerk;

    void OnEnable()
    {
        // Runs immediately and then every 0.3 seconds. OnDisable cancels it, so polling only
        // happens while this component is active.
        InvokeRepeating("UpdateImages",0f,0.3f);
    }

    void OnDisable()
    {
        CancelInvoke("UpdateImages");
    }

	void UpdateImages()
	{
		// Nothing is updated until the loadout singleton exists. An empty slot keeps whatever
		// sprite it showed before.
		if (!LoadoutInfos.instance) { return; }

		if (LoadoutInfos.instance.primaryWeapon){
			imgPrimary.sprite = LoadoutInfos.instance.primaryWeapon.GetComponent<SpriteRenderer>().sprite;
		}
		// When the primary weapon has modifications, the current modification's sprite replaces
		// the plain sprite set just above.
		if (LoadoutInfos.instance.primaryWeapon){
			ItemModifications m = LoadoutInfos.instance.primaryWeapon.GetComponent<ItemModifications>();
			if (m) {
				imgPrimary.sprite = m.loadCurrentModification().sprite;
			}
		}
		if (LoadoutInfos.instance.secondaryWeapon){
			imgSecondary.sprite = LoadoutInfos.instance.secondaryWeapon.GetComponent<SpriteRenderer>().sprite;
		}
		if (LoadoutInfos.instance.item){
			imgItem.sprite = LoadoutInfos.instance.item.GetComponent<SpriteRenderer>().sprite;
		}
		if (LoadoutInfos.instance.perk){
			imgPerk.sprite = LoadoutInfos.instance.perk.GetComponent<SpriteRenderer>().sprite;
        }
    }
}
