/*
 * Button that mirrors its pointer state into PFInput under the GameObject's name: pressed on
 * pointer down or enter, released on up or exit. Enter and exit also force the Pressed and Normal
 * visuals, so sliding onto or off the button presses or releases it. Start resets the state to
 * released.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class IngameButton : Button
{
    protected override void Start()
    {
        PFInput.setButtonState(name, false);
    }


    public override void OnPointerDown(PointerEventData eventData)
    {
        base.OnPointerDown(eventData);
        PFInput.setButtonState(name, true);
    }

    public override void OnPointerUp(PointerEventData eventData)
    {
        base.OnPointerUp(eventData);
        PFInput.setButtonState(name, false);
    }

    public override void OnPointerEnter(PointerEventData eventData)
    {
        base.OnPointerEnter(eventData);
        DoStateTransition(SelectionState.Pressed, true);
        PFInput.setButtonState(name, true);
    }

    public override void OnPointerExit(PointerEventData eventData)
    {
        base.OnPointerExit(eventData);
        DoStateTransition(SelectionState.Normal, true);
        PFInput.setButtonState(name, false);
    }
}
