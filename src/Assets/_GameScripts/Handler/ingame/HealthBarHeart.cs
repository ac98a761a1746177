/*
 * Shows one heart icon as empty, half or full. setHeart maps 0, 1 and 2 to those sprites and
 * leaves the sprite unchanged for any other value.
 */
using UnityEngine;
using UnityEngine.UI;

public class HealthBarHeart : MonoBehaviour
{

    public Sprite spriteEmpty;
    public Sprite spriteHalf;
    public Sprite spriteFull;

    Image heartImg;

	// Use this for initialization
	void Start ()
    {
        heartImg = GetComponent<Image>();
	}
	
    public void setHeart(int state)
    {
        switch (state)
        {
            case 0:
                heartImg.sprite = spriteEmpty;
                break;
            case 1:
                heartImg.sprite = spriteHalf;
                break;
            case 2:
                heartImg.sprite = spriteFull;
                break;
        }
    }
}
