/*
 * Floats the mark upward at 0.5 units per second for 0.6 s, then fades it out while it keeps
 * rising, and destroys it.
 */
using UnityEngine;
using System.Collections;

public class ExclamationMark : MonoBehaviour
{

    // Use this for initialization
    void Start () 
    {
        StartCoroutine(perform());
    }

    IEnumerator perform()
    {
        float time = 0f;
        SpriteRenderer sprRend = GetComponent<SpriteRenderer>();

        while(time < 0.6f)
        {
            time += Time.deltaTime;
            transform.Translate(new Vector3(0f, Time.deltaTime * 0.5f, 0f));
            yield return null;
        }

        Color c = sprRend.color;

        while (c.a > 0)
        {
            // Alpha falls by 2 per second, so a fully opaque sprite fades in about 0.5 s.
            c.a -= Time.deltaTime * 2;
            transform.Translate(new Vector3(0f, Time.deltaTime * 0.5f, 0f));
            sprRend.color = c;
            yield return null;
        }
        Destroy(gameObject);
    }
}
