/*
 * Maps integer indices from UI events to eleven assigned CanvasGroups and toggles their
 * interactable flag. This allows or blocks input under a group without hiding it. Indices 0–10
 * follow the field order, and the world-complete methods switch groups 9 and 10 together.
 */
using UnityEngine;
using UnityEngine.UI;

public class CanvasGroupHelper : MonoBehaviour {
    public CanvasGroup levelInfoGroup;
    public CanvasGroup pixelCoinsGroup;
    public CanvasGroup socialGroup;
    public CanvasGroup optionsGroup;
    public CanvasGroup charactersGroup;
    public CanvasGroup warehouseGroup;
    public CanvasGroup statisticsGroup;
    public CanvasGroup infosGroup;
    public CanvasGroup itemsGroup;
    public CanvasGroup worldGroup;
    public CanvasGroup bottomTilesGroup;

    /// <summary>
    /// Returns null for any index outside 0–10 or for an unassigned field. The enable and disable
    /// methods use the result directly, so callers must pass a valid index with an assigned group.
    /// </summary>
    CanvasGroup getGroup(int i) {
        switch (i) {
        case 0:
            return levelInfoGroup;
        case 1:
            return pixelCoinsGroup;
        case 2:
            return socialGroup;
        case 3:
            return optionsGroup;
        case 4:
            return charactersGroup;
        case 5:
            return warehouseGroup;
        case 6:
            return statisticsGroup;
        case 7:
            return infosGroup;
        case 8:
            return itemsGroup;
        case 9:
            return worldGroup;
        case 10:
            return bottomTilesGroup;
        default:
            return null;
        }
    }
    public void enableCanvasGroup(int i) {
        getGroup(i).interactable = true;

    }

    public void disableCanvasGroup(int i) {
        getGroup(i).interactable = false;
    }

    public void disableWorldComplete() {
        disableCanvasGroup(9);
        disableCanvasGroup(10);
    }

    public void enableWorldComplete() {
        enableCanvasGroup(9);
        enableCanvasGroup(10);
    }
}
