/*
 * Shows the current level's objectives in short form, with a star for each completed one. OnEnable
 * deactivates the object unless a level is running and the current world is not 2. Otherwise it
 * restarts a loop that refreshes the texts and stars once per second.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class SmallObjectiveInfos : MonoBehaviour
{
    public Sprite starOn, starOff;
    public Text textMainObjective;
    public Image starMain;
    public Text textSideObjective1;
    public Image starSide1;
    public Text textSideObjective2;
    public Image starSide2;

    void OnEnable()
    {
        gameObject.SetActive(PFGameHandler.instance.isInLevel() && PFGameHandler.instance.currentWorld != 2);
        // Stopping first means a re-enable never runs two loops at once. Checking activeSelf
        // avoids starting a coroutine on an object the line above may have just deactivated.
        StopAllCoroutines();
        if (gameObject.activeSelf)
        {
            StartCoroutine(updateInfos());
        }
    }

    IEnumerator updateInfos()
    {
        // The level is read once when the loop starts, so a level change is picked up only after
        // the object is re-enabled.
        LevelInfo lvl = PFGameHandler.instance.currentLevel;

        while (true)
        {
            textMainObjective.text = lvl.mainObjective.getShortenedName();
            textSideObjective1.text = lvl.sideObjective1.getShortenedName();
            textSideObjective2.text = lvl.sideObjective2.getShortenedName();
            setStar(lvl.mainObjective, starMain);
            setStar(lvl.sideObjective1, starSide1);
            setStar(lvl.sideObjective2, starSide2);
            yield return new WaitForSeconds(1f);
        }
    }

    void setStar(Objective o, Image img)
    {
        img.sprite = o.complete ? starOn : starOff;
    }
}
