/*
 * Colours a roll tile's background by the modification's rarity and shows its sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class RollbarContainer : MonoBehaviour {
    private Image bgImg;
    public Image weaponImg;

    void Start() {
        bgImg = GetComponent<Image>();
    }

    /// <summary>
    /// bgImg is set in Start, so this must not run before Start. A rarity outside the four cases
    /// keeps the previous colour.
    /// </summary>
    public void setContent(ItemContainer.Modification mod) {
        switch (mod.rarity) {
            case ItemContainer.Rarity.COMMON:
                bgImg.color = Color.gray;
                break;

            case ItemContainer.Rarity.UNCOMMON:
                bgImg.color = new Color(106f / 255, 123f / 255, 172f / 255);
                break;

            case ItemContainer.Rarity.RARE:
                bgImg.color = Color.yellow;
                break;

            case ItemContainer.Rarity.EPIC:
                bgImg.color = Color.magenta;
                break;
        }

        weaponImg.sprite = mod.sprite;
    }
}
