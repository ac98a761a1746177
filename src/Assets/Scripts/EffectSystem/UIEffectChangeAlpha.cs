/*
 * Fades an Image, or a Text when isText is set, from startAlpha toward goalAlpha after a start
 * delay, then snaps to the goal and ends the effect.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;


public class UIEffectChangeAlpha : UIEffectBase
{

    public float goalAlpha,startAlpha;
    public bool isText;
    public float speed = 1.0f;
    public float waitSecondsStart = 1.0f;
    Image img;
    Text txt;

    /// <summary>
    /// startEffect must run first, because it fetches the component that perform writes every
    /// frame.
    /// </summary>
    public override void startEffect()
    { 
        if(!isText)
            img = GetComponent<Image>();
        else
            txt = GetComponent<Text>();
        StartCoroutine(perform());

    }



    IEnumerator perform()
    {
        yield return new WaitForSeconds(waitSecondsStart);
        float alpha = 0f;
        if (isText)
            alpha = txt.color.a;
        if (!isText)
            alpha = img.color.a;

        alpha = startAlpha;

        while (Mathf.Abs(goalAlpha - alpha) > 0.03f)
        {

            // Lerp moves a fraction speed*deltaTime of the remaining gap each frame (about 1.7% at
            // speed 1 and 60 fps), so the fade slows near the goal and needs the 0.03 tolerance to
            // stop.
            alpha = Mathf.Lerp(alpha, goalAlpha, speed * Time.deltaTime);
            if (!isText)
                img.color = new Color(img.color.r, img.color.g, img.color.b, alpha);
            if(isText)
                txt.color = new Color(txt.color.r, txt.color.g, txt.color.b, alpha);
            yield return null;
        }
        if (!isText)
            img.color = new Color(img.color.r, img.color.g, img.color.b, goalAlpha);
        if(isText)
            txt.color = new Color(txt.color.r, txt.color.g, txt.color.b, goalAlpha);

        onEffectEnd();
    }
}
