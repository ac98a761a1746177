/*
 * Turns off horizontal world-map scrolling on the first launch, while the saved "firstTimeOpen"
 * flag is still false.
 */
using UnityEngine;
using UnityEngine.UI;

public class DisableScrollRectWhenInTut : MonoBehaviour
{
    public ScrollRect scrollRect;

    void Start()
    {
        var firstTimeOpen = !PFSaveData.instance.getValue<bool>("firstTimeOpen");
        if (firstTimeOpen)
        {
            // Always sets false here, because this branch only runs when firstTimeOpen is true.
            scrollRect.horizontal = !firstTimeOpen;

        }
    }
}
