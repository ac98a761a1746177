/*
 * Base for UI screens that show a rating of up to three stars.
 */
using UnityEngine;
using UnityEngine.UI;

public abstract class UIBase : MonoBehaviour
{
	public Sprite starOn;

	public Sprite starOff;

	public Image star1;

	public Image star2;

	public Image star3;

	/// <summary>
	/// Lights stars from left to right: 2 lights star1 and star2. Any value other than 1, 2 or 3
	/// leaves all three unlit.
	/// </summary>
	public virtual void setStarImages(int stars)
	{
		star1.sprite = starOff;
		star2.sprite = starOff;
		star3.sprite = starOff;
		switch (stars)
		{
		case 1:
			star1.sprite = starOn;
			break;
		case 2:
			star1.sprite = starOn;
			star2.sprite = starOn;
			break;
		case 3:
			star1.sprite = starOn;
			star2.sprite = starOn;
			star3.sprite = starOn;
			break;
		}
	}
}
