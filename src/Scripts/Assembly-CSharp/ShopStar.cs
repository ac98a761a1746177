/*
 * Shows one shop star as lit or unlit.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopStar : MonoBehaviour
{
	public Sprite starOn;

	public Sprite starOff;

	private Image thisStar;

	private void Start()
	{
		thisStar = GetComponent<Image>();
	}

	/// <summary>
	/// Looks up the Image here as well, because setStar can be called right after Instantiate,
	/// before Start has run.
	/// </summary>
	public void setStar(bool active)
	{
		if (thisStar == null)
		{
			thisStar = GetComponent<Image>();
		}
		if (thisStar != null)
		{
			thisStar.sprite = (active ? starOn : starOff);
		}
	}
}
