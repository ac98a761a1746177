/*
 * Scales a rect up linearly from zero to full size after a delay, holding it at zero meanwhile,
 * then ends the effect.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIEffectTitleComeIn : UIEffectBase
{

    public float comeInSpeed = 1.0f;
    public float waitSecondsStart = 1.0f;
    public bool noScaleAtBeginning;
    RectTransform rect;

    protected override void OnEnable()
    {
        // Zeroing the scale before base OnEnable keeps the object hidden from the moment it is
        // enabled.
        if(noScaleAtBeginning)
            this.GetComponent<RectTransform>().localScale = Vector3.zero;
        base.OnEnable();
    }

    public override void startEffect()
    {

        rect = GetComponent<RectTransform>();
        rect.localScale = new Vector3(0, 0, 1);
        StartCoroutine(perform());

    }



    IEnumerator perform()
    {

        yield return new WaitForSeconds(waitSecondsStart);
        float scale = 0;
        rect.localScale = new Vector3(scale, scale, 1);
        while (scale < 1.0f)
        {


            // comeInSpeed 2 reaches full size in about half a second; the last step may overshoot
            // one, which the line after the loop corrects.
            scale += comeInSpeed * Time.deltaTime;
            rect.localScale = new Vector3(scale, scale, 1);
            yield return null;
        }

        rect.localScale = Vector3.one;
        onEffectEnd();
    }
}
