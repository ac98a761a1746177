/*
 * On every enable, tints this object's Image with the current world color from PFGameHandler,
 * asking for the button variant when the object has a Button.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIDiffColor : MonoBehaviour
{
	private Image imageToChange;

	private void OnEnable()
	{
		if (!imageToChange)
		{
			imageToChange = GetComponent<Image>();
		}
		bool isButton = GetComponent<Button>() != null;
		imageToChange.color = PFGameHandler.instance.getCurrentWorldColor(isButton);
	}
}
