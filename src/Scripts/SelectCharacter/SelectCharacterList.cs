/*
 * On each enable, clears its children, creates a button per character item, and selects the one
 * matching the saved character ID.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class SelectCharacterList : MonoBehaviour
{
	[Header("Prefabs")]
	public GameObject buttonPrefab;

	[Header("References")]
	public Text characterName;
	public Text characterDescription;
	public Image characterImage;
	public Image selectCharacterButtonImage;
    public Image selectCharacterButtonImageArena;
    public Button selectCharacter;



	GameObject[] itemList;

	void OnEnable()
	{
		initButtons();
	}

	void initButtons()
	{
		destroyAllChildren();

		itemList = MainUIHandler.instance.itemContainer.filterItemsByCategory(ItemInfo.CATEGORY.CHARACTER, false);
        int selectedCharID = SaveKeys.getCurrentCharacterID();
        foreach(GameObject item in itemList)
		{
			GameObject g = Instantiate(buttonPrefab, transform);
			g.transform.localScale = Vector3.one;

			ButtonSelectCharacter bw = g.GetComponent<ButtonSelectCharacter>();
			bw.GetComponent<ButtonSelectCharacter>().applyButtonValues(item.GetComponent<SpriteRenderer>().sprite, item.GetComponent<UIItemCharacter>());

            // If several items share the saved ID the last one wins; if none matches, no button is
            // selected and the panel is left as it was.
            if (item.GetComponent<UIItemCharacter>().characterID == selectedCharID)
                bw.applySelectedCharacter();
		}
	}

	void destroyAllChildren()
	{
		List<GameObject> list = new List<GameObject>();
		foreach(Transform child in transform)
			list.Add(child.gameObject);
		// Destroy takes effect at the end of the frame, so old buttons sit beside the new ones
		// until then.
		list.ForEach(child => Destroy(child));
	}
}
