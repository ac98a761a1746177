/*
 * Colours the Image children of a level's path. Green means reached, red means not reached, and an
 * unlocked unfinished level gets a red path with a yellow level image.
 */
using UnityEngine;
using UnityEngine.UI;

public class PathToLevels : MonoBehaviour {

	public void activatePath()
	{
		foreach (Transform child in transform)
		{
			child.GetComponent<Image>().color = Color.green;
		}
	}

	public void deactivatePath()
	{
		foreach (Transform child in transform)
		{
		    child.GetComponent<Image>().color = Color.red;
		}
	}

	public void setCurrentLevelUnfinished()
	{
		deactivatePath();
		// Relies on the LevelInfo layout, where the parent's child 1 is the level image.
		transform.parent.GetChild(1).GetComponent<Image>().color = Color.yellow;
	}
}
