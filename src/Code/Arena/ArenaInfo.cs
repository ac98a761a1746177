/*
 * Holds one arena's identity, the current run's wave, kills and cash, and three rewards. The best
 * wave is stored in PFSaveData under "arena" + arenaName + "_maxWave", so arenas with the same
 * name share one record.
 */
using UnityEngine;

public class ArenaInfo : MonoBehaviour {

	public const string PREFIX_ARENA = "arena";

	[HideInInspector] public int cashEarned;

	[Header("ID Stuff")]
	public int ID;
	public string arenaName;

	[Header("Infos")]
	public int worldID;
    public int currenWave;
    public int currentKills;

	[Header("Unlocks")]
	public Unlock unlock1;
	public Unlock unlock2;
	public Unlock unlock3;

    public void saveArenaInfos() {
        // Writes currenWave without comparing; ArenaCompletedGUI checks it against
        // getMaxReachedWave first.
        PFSaveData.instance.saveValue<int>(getArenaIdentifier() + "_maxWave", currenWave);
    }

    public int getMaxReachedWave() {
        return PFSaveData.instance.getValue<int>(getArenaIdentifier() + "_maxWave");
    }

    public void setMaxReachedWave(int value) {
        PFSaveData.instance.saveValue<int>(getArenaIdentifier() + "_maxWave", value);
    }

    private string getArenaIdentifier() {
        return PREFIX_ARENA + arenaName;
    }

	[System.Serializable]
	public struct Unlock {
		[Header("General")]
		public int waveAt;
		public string textDesc;
		public Sprite previewSprite;

		[Header("Entweder SaveData, Cash, Oder PixelCoins")]
		public string saveDataString;
		public int cash;
		public int pixelCoins;

		public void doUnlock() {
			// Only one field is granted, checked in order: cash before pixel coins, and pixel
			// coins before the save flag. A reward with both cash and a flag grants only the cash.
			if(cash > 0) {
				SaveKeys.addCash(cash);
			} else if(pixelCoins > 0) {
				SaveKeys.addPixelCoins(pixelCoins);
			} else if(saveDataString != string.Empty) {
				PFSaveData.instance.saveValue<bool>(saveDataString, true);
			}
		}
	}
}
