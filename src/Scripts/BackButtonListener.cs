/*
 * Lets the Escape key act as a click on this Button, but only while the button and any parent
 * CanvasGroup are interactable.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

[RequireComponent(typeof(Button))]
public class BackButtonListener : MonoBehaviour
{
    private Button buttonScript;
    private CanvasGroup cGroup;

    public void Update()
    {
        bool interactable = this.buttonScript.interactable;
        if (cGroup != null)
        {
            // Both must allow interaction, so a disabled parent group keeps Escape from clicking
            // the button.
            interactable &= this.cGroup.interactable;
        }
        if (Input.GetKeyUp(KeyCode.Escape) && interactable)
        {
            this.buttonScript.onClick.Invoke();
        }
    }

    public void OnEnable()
    {
        this.buttonScript = GetComponent<Button>();
        // Looks up components on each enable; GetComponentInParent also checks this object itself.
        this.cGroup = GetComponentInParent<CanvasGroup>();
    }

}
