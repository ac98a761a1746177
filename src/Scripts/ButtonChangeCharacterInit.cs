/*
 * On enable, finds the character item whose ID matches the saved current character ID. It shows
 * that character's sprite in charImg and sets it as the game's current selected character.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonChangeCharacterInit : MonoBehaviour
{
    public Image charImg;

    void OnEnable()
    {
        int ccID = SaveKeys.getCurrentCharacterID();
        GameObject[] items = MainUIHandler.instance.itemContainer.filterItemsByCategory(ItemInfo.CATEGORY.CHARACTER, false);

        // If no item matches, neither the image nor the selection changes; if several match, the
        // last one wins.
        foreach (GameObject go in items)
        {
            UIItemCharacter uichar = go.GetComponent<UIItemCharacter>();
            if (uichar.characterID == ccID)
            {
                charImg.sprite = uichar.linkedCharacter.GetComponent<SpriteRenderer>().sprite;
                PFGameHandler.instance.currentSelectedCharacter = uichar.linkedCharacter;
            }
        }

    }
}
