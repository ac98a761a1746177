/*
 * Drives the hard mode difficulty panel. The two buttons step the game handler's global difficulty
 * by one, and refreshValues redraws the icon, button states and labels and saves the value. Start
 * also redraws once and shows the unlock message while the "hardmodeUnlocked" save flag is false.
 */
using UnityEngine;
using UnityEngine.UI;

public class HardmoreUI : MonoBehaviour {

    public Sprite[] spritesDifficulty;
    public Button btnIncreaseDifficulty, btnDecreaseDifficulty;
    public Text txtCashPercent, txtDifficulty, textButtonDifficulty;
    public Image imgDifficulty;
    public GameObject unlockMessage;
	// Use this for initialization
	void Start () {
        refreshValues();
        unlockMessage.SetActive(!PFSaveData.instance.getValue<bool>("hardmodeUnlocked"));
	}
	
	public void increaseDifficulty()
    {
        PFGameHandler.instance.globalDifficulty++;
        refreshValues();
    }

    public void decreaseDifficulty()
    {
        PFGameHandler.instance.globalDifficulty--;
        refreshValues();
    }

    /// <summary>
    /// Difficulty is 1-based: it indexes spritesDifficulty at difficulty - 1, and the buttons keep
    /// it between 1 and the sprite count. The cash bonus grows 35 points per step, so difficulty 3
    /// gives 100 + 2 * 35 = 170%. The value is saved on every refresh, including the one in Start.
    /// </summary>
    private void refreshValues()
    {
        float difficulty = PFGameHandler.instance.globalDifficulty;
        imgDifficulty.sprite = spritesDifficulty[(int)PFGameHandler.instance.globalDifficulty - 1];
        btnDecreaseDifficulty.interactable = difficulty > 1;
        btnIncreaseDifficulty.interactable = difficulty < spritesDifficulty.Length;
        txtCashPercent.text = "Cash: " + (int)(100 + (difficulty - 1)*35) + "%";
        txtDifficulty.text = difficulty == 1 ? "Standard Difficulty" : "Difficulty: " + difficulty;
        textButtonDifficulty.text = string.Empty + difficulty;
        PFSaveData.instance.saveValue<float>("globalDifficulty", PFGameHandler.instance.globalDifficulty);
    }
}
