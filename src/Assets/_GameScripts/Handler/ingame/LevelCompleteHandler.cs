/*
 * Builds the level complete screen once, in Awake, from the game handler's current level and
 * statistics, so both must be final before this screen is created. It adds the objective rewards
 * to saved cash and rolls for a chest. It also fills in the texts, difficulty badge and stars,
 * reports the result to analytics and destroys the level object one second later.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class LevelCompleteHandler : UIBase
{
    public Text txtSideObjective1, txtSideObjective2, txtTime, txtEnemiesKilled, txtCashEarned, txtLevelName;
    public Image imgCompleteSide1, imgCompleteSide2, imgDifficulty, imgChest;

    public Sprite[] spritesDifficulty;
    public Sprite spriteDone, spriteFailed;

    void Awake()
    {

        // The main objective's reward is always counted, whether or not it is complete; each side
        // objective's reward is added only when that objective is complete.
        int cashEarned = PFGameHandler.instance.currentLevel.mainObjective.Reward;
        if (PFGameHandler.instance.currentLevel.sideObjective1.complete)
            cashEarned += PFGameHandler.instance.currentLevel.sideObjective1.Reward;
        if (PFGameHandler.instance.currentLevel.sideObjective2.complete)
            cashEarned += PFGameHandler.instance.currentLevel.sideObjective2.Reward;

        SaveKeys.addCash(cashEarned);
        // Cash collected during the level is added after saving, so it appears only in the
        // displayed total and is not added to saved cash here.
        cashEarned += PFGameHandler.instance.statistikObject.CashCollected;

        // The badge is hidden at standard difficulty 1, but its sprite is still indexed at
        // difficulty - 1.
        imgDifficulty.enabled = (int)PFGameHandler.instance.globalDifficulty != 1;

        imgDifficulty.sprite = spritesDifficulty[(int)PFGameHandler.instance.globalDifficulty - 1];

        bool foundChest = calculateChests(PFGameHandler.instance.statistikObject.EnemiesKilled);
        imgChest.gameObject.SetActive(foundChest);

        txtLevelName.text = "'" + PFGameHandler.instance.currentLevel.ingameLevelName + "'";
        txtSideObjective1.text = PFGameHandler.instance.currentLevel.sideObjective1.getDisplayName();
        txtSideObjective2.text = PFGameHandler.instance.currentLevel.sideObjective2.getDisplayName();
        txtEnemiesKilled.text = "Enemies killed: " + PFGameHandler.instance.statistikObject.EnemiesKilled;

        // Shows whole seconds formatted as a TimeSpan, so 125 seconds shows as 00:02:05.
        txtTime.text = TimeSpan.FromSeconds(Mathf.RoundToInt(PFGameHandler.instance.statistikObject.levelTimer)).ToString();

        txtCashEarned.text = "Cash Earned: " + cashEarned + "$";
        imgCompleteSide1.sprite = PFGameHandler.instance.currentLevel.sideObjective1.complete ? spriteDone : spriteFailed;
        imgCompleteSide2.sprite = PFGameHandler.instance.currentLevel.sideObjective2.complete ? spriteDone : spriteFailed;
        setStarImages(getStars());
        // This star count matches the one shown, because getStars reads the same objective flags
        // both times.
        PluginAnalytics.CompleteLevel(PFGameHandler.instance.currentLevel.ID, getStars(), (int)PFGameHandler.instance.statistikObject.levelTimer, cashEarned, foundChest);
        Destroy(PFGameHandler.instance.currentLevel.gameObject, 1);
    }

    /// <summary>
    /// The chance rises by 1/65 per kill and is capped at 92.5%: 13 kills gives 0.2, and 61 or more
    /// gives 0.925. With no kills the roll can never win. A win saves one chest at once.
    /// </summary>
    private bool calculateChests(int enemiesKilled)
    {
        float chance = Mathf.Min(((float)enemiesKilled / 65f), 0.925f);

        if (UnityEngine.Random.Range(0F, 1F) < chance)
        {
            SaveKeys.addChest(1);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Stars equal the number of completed objectives, from 0 to 3.
    /// </summary>
    private int getStars()
    {
        bool completedMain, completedSide1, completedSide2;
        completedMain = PFGameHandler.instance.currentLevel.mainObjective.complete;
        completedSide1 = PFGameHandler.instance.currentLevel.sideObjective1.complete;
        completedSide2 = PFGameHandler.instance.currentLevel.sideObjective2.complete;
        return (Convert.ToInt32(completedMain) + Convert.ToInt32(completedSide1) + Convert.ToInt32(completedSide2));

    }

    /// <summary>
    /// All stars start off, and the first ones up to the count are lit. Each unlit star's come-in
    /// effect has its effectsToFollow cleared, and any count outside 1..3 clears all three.
    /// </summary>
    public override void setStarImages(int stars)
    {
        star1.sprite = starOff;
        star2.sprite = starOff;
        star3.sprite = starOff;
        switch (stars)
        {
            case 1:
                star1.sprite = starOn;
                star2.transform.GetComponent<UIEffectTitleComeIn>().effectsToFollow = null;
                star3.transform.GetComponent<UIEffectTitleComeIn>().effectsToFollow = null;
                break;
            case 2:
                star1.sprite = starOn;
                star2.sprite = starOn;
                star3.transform.GetComponent<UIEffectTitleComeIn>().effectsToFollow = null;
                break;
            case 3:
                star1.sprite = starOn;
                star2.sprite = starOn;
                star3.sprite = starOn;
                break;
            default:
                star1.transform.GetComponent<UIEffectTitleComeIn>().effectsToFollow = null;
                star2.transform.GetComponent<UIEffectTitleComeIn>().effectsToFollow = null;
                star3.transform.GetComponent<UIEffectTitleComeIn>().effectsToFollow = null;
                break;
        }
    }

    public void ShareFacebook()
    {
    }
}
