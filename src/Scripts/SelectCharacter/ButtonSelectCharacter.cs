/*
 * Drives one character button: applyButtonValues links it to a character and shows its sprite, and
 * applySelectedCharacter highlights it and fills the parent SelectCharacterList's detail panel.
 * Selection also sets the current character on PFGameHandler and asks the grandparent
 * UILevelCharacter to refresh levels.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonSelectCharacter : MonoBehaviour
{

    /// <summary>
    /// Shared by all instances, so the previous button can be shrunk back to normal size when
    /// another is picked.
    /// </summary>
    public static ButtonSelectCharacter lastSelectedButton;
    UIItemCharacter linkedCharInfo;




    public void applyButtonValues(Sprite charSprite, UIItemCharacter uiChar)
    {
        linkedCharInfo = uiChar;
        transform.GetChild(0).GetComponent<Image>().sprite = charSprite;
        // Locked characters show as a black silhouette.
        transform.GetChild(0).GetComponent<Image>().color = uiChar.isUnlocked() ? Color.white : Color.black;

    }

    void hightlightButton()
    {
        if (lastSelectedButton)
        {

            lastSelectedButton.transform.localScale = Vector3.one;
        }

        lastSelectedButton = this;
        transform.localScale = new Vector3(1.07f, 1.07f, 1f);
    }

    public void applySelectedCharacter()
    {
        hightlightButton();
        SelectCharacterList charList = transform.parent.GetComponent<SelectCharacterList>();

        bool isUnlocked = linkedCharInfo.isUnlocked();
        charList.characterDescription.text = isUnlocked ? linkedCharInfo.displayDesc : linkedCharInfo.getUnlockText();
        charList.characterDescription.color = getColor();

        charList.characterImage.sprite = transform.GetChild(0).GetComponent<Image>().sprite;
        charList.characterImage.color = linkedCharInfo.isUnlocked() ? Color.white : Color.black;
        charList.selectCharacter.interactable = linkedCharInfo.isUnlocked();

        charList.characterName.text = isUnlocked ? linkedCharInfo.displayName : "Locked";
        charList.characterName.color = getColor();
        
        // The sprite goes to the normal select button image if that is active in the hierarchy,
        // otherwise to the arena one.
        if(charList.selectCharacterButtonImage.gameObject.activeInHierarchy)
            charList.selectCharacterButtonImage.sprite = charList.characterImage.sprite;
        else
            charList.selectCharacterButtonImageArena.sprite = charList.characterImage.sprite;
        

        // The current character is set even when locked, but its ID is saved only when unlocked.
        PFGameHandler.instance.currentSelectedCharacter = linkedCharInfo.linkedCharacter;
        if(isUnlocked)
            SaveKeys.saveCurrentCharacterID(linkedCharInfo.characterID);

        transform.parent.parent.GetComponent<UILevelCharacter>().updateCharacterLevels();
    }

    Color getColor()
    {
        return linkedCharInfo.isUnlocked() ? Color.white : Color.red;
    }
}
