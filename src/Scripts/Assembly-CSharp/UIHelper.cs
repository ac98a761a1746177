/*
 * Rebuilds a row of shop stars under any given parent.
 */
using UnityEngine;

public class UIHelper : MonoBehaviour
{
	public GameObject starPrefab;

	/// <summary>
	/// Old stars disappear at the end of the frame. amount 4 and lvl 1 gives one lit star followed
	/// by three unlit ones.
	/// </summary>
	public void setupStars(Transform starParent, int amount, int lvl)
	{
		foreach (Transform item in starParent)
		{
			Object.Destroy(item.gameObject);
		}
		for (int i = 0; i < amount; i++)
		{
			GameObject star = Object.Instantiate(starPrefab);
			star.transform.SetParent(starParent, false);
			star.GetComponent<ShopStar>().setStar(lvl > i);
		}
	}
}
