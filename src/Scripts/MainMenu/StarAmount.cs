/*
 * Shows earned stars over possible stars for levels with an ID below 450, allowing three per
 * level. For example, two levels with 3 and 1 stars show "4/6".
 */
using UnityEngine;
using UnityEngine.UI;

public class StarAmount : MonoBehaviour {

	public LevelHandler lvlhandler;

	void Start () {
		int maxStars = 0;
		int stars = 0;

		Transform[] levels = lvlhandler.getLevelList();
		foreach (Transform level in levels)
		{
			LevelInfo info = level.GetComponent<LevelInfo>();
			if (info && info.ID < 450)
			{
				maxStars += 3;
				stars += info.getStars();
			}
		}
		GetComponent<Text>().text = stars + "/" + maxStars;

	}
	

}
