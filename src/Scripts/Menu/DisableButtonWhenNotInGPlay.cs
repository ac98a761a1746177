/*
 * Polls the Social sign-in state once a second and makes the attached Button interactable only
 * while the local user is authenticated.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class DisableButtonWhenNotInGPlay : MonoBehaviour
{
    Button btn;

    void OnEnable()
    {
        btn = GetComponent<Button>();
        StartCoroutine(consecutiveCheck());
    }

    void OnDisable()
    {
        // Stopping here keeps each re-enable from stacking a second polling loop.
        StopAllCoroutines();
    }

    IEnumerator consecutiveCheck()
    {

        while(true)
        {
            btn.interactable = Social.localUser.authenticated;
            yield return new WaitForSeconds(1f);
        }
    }
}
