/*
 * Stretches this object's sprite to cover the main orthographic camera's view and repeats this
 * whenever the screen size changes.
 */
using UnityEngine;

public class ResizeToCameraSize : MonoBehaviour {
	float scrWidth;
    float scrHeight;
	void Start () {
		updateValues ();
		Resize ();
	}

	private void updateValues(){	
		scrWidth = Screen.width;
		scrHeight = Screen.height;
	}
	
	void Update () {
		if(scrWidth != Screen.width || scrHeight != Screen.height){
			Resize();
			updateValues();
		}
	}
    public void Resize()
    {
        SpriteRenderer spriteRenderer = GetComponent<SpriteRenderer>();
        //get local sprite width and height
        float realWidth = spriteRenderer.sprite.bounds.size.x;
        float realHeight = spriteRenderer.sprite.bounds.size.y;

        //calculate camera width based on aspect ratio
        float camHeight = Camera.main.orthographicSize * 2;
        // Width follows the aspect ratio: orthographic size 5 on 1920x1080 gives a view of 10 by
        // about 17.78 units.
        float camWidth = camHeight / Screen.height * Screen.width;

        //resize x
        Vector3 tempScale = transform.localScale;
		// Sprite bounds are in unscaled sprite units, so a 2 by 1 sprite in that view gets a scale
		// of about 8.89 by 10, whatever its old scale was.
		tempScale.x = camWidth / realWidth;
		transform.localScale= tempScale;

        //resize y
        tempScale = transform.localScale;
        tempScale.y = camHeight / realHeight;
        transform.localScale = tempScale;
    }
}
