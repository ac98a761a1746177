using UnityEngine;

public class UIHelper : MonoBehaviour
{
	public GameObject starPrefab;

	public void setupStars(Transform starfab, int amount, int lvl)
	{
		foreach (Transform item in starfab)
		{
			Object.Destroy(item.gameObject);
		}
		for (int i = 0; i < amount; i++)
		{
			GameObject star = Object.Instantiate(starPrefab);
			star.transform.SetParent(starfab, false);
			star.GetComponent<ShopStar>().setStar(lvl > i);
		}
	}
}
