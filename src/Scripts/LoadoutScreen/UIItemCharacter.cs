using UnityEngine;

public class UIItemCharacter : ItemInfo
{
    [Header("Character Specific")]
	public int characterID;
	public GameObject linkedCharacter;
}
