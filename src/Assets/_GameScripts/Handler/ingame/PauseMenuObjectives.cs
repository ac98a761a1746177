/*
 * Each time this panel is enabled, it fills its texts with the full display names of the current
 * level's main and side objectives.
 */
using UnityEngine;
using UnityEngine.UI;

public class PauseMenuObjectives : MonoBehaviour {
    public Text textMainObjective, textSideObjective1, textSideObjective2;

    public void OnEnable()
    {
        LevelInfo level = PFGameHandler.instance.currentLevel;

        textMainObjective.text = level.mainObjective.getDisplayName();
        textSideObjective1.text = level.sideObjective1.getDisplayName();
        textSideObjective2.text = level.sideObjective2.getDisplayName();
    }

}
