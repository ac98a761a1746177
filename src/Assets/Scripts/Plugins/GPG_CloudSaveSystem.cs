/*
 * Copies the local save file to and from a Google Play saved game. SaveToCloud and LoadFromCloud
 * set isSaving and then open the fixed-name save, and showUI opens a save the player picks, always
 * for loading. The asynchronous callbacks then commit the file's bytes or read them back. A load
 * overwrites the local file and re-reads all cached save values before returning to the menu.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.IO;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;

public class GPG_CloudSaveSystem : MonoBehaviour
{
	private static GPG_CloudSaveSystem instance;
	public static GPG_CloudSaveSystem Instance {
		get { return instance; }
	}

	public static string saveName = "PixelForceSave";

	/// <summary>
	/// Set before each open and read only in OnSavedGameOpened, so its value when that callback
	/// runs decides between commit and read.
	/// </summary>
	private bool isSaving;

	void Awake() {
		// The first instance stays; later ones do not replace it and are not destroyed.
		if (!instance) {
			instance = this;
		}
	}

	public void SaveToCloud() {
		isSaving = true;
		openSavedGame(saveName);
	}

	public void LoadFromCloud() {
		isSaving = false;
		openSavedGame(saveName);
	}

	public void showUI() {
		if (!Social.localUser.authenticated) {
			MainUIHandler.instance.showPopup(2f, "Please log in to Google Play first!");
			return;
		}
		PlayGamesPlatform.Instance.SavedGame.ShowSelectSavedGameUI("Select saved game", 1, true, true, OnSavedGameSelected);
	}

	void OnSavedGameSelected(SelectUIStatus status, ISavedGameMetadata game) {
		if (status == SelectUIStatus.SavedGameSelected) {
			isSaving = false;
			openSavedGame(game.Filename);
		}
	}

	void openSavedGame(string filename) {
		if (!Social.localUser.authenticated) {
			MainUIHandler.instance.showPopup(2f, "Please log in to Google Play first!");
			return;
		}
		PlayGamesPlatform.Instance.SavedGame.OpenWithAutomaticConflictResolution(filename, DataSource.ReadCacheOrNetwork,
			ConflictResolutionStrategy.UseLongestPlaytime, OnSavedGameOpened);
	}

	void OnSavedGameOpened(SavedGameRequestStatus status, ISavedGameMetadata game) {
		if (status != SavedGameRequestStatus.Success) {
			MainUIHandler.instance.showPopup(2f, "Could not reach the cloud save! Please try again later!");
			return;
		}

		ISavedGameClient savedGameClient = PlayGamesPlatform.Instance.SavedGame;
		if (isSaving) {
			// Writes memory to disk first, so the bytes read next hold the current values.
			PFSaveData.instance.writeDataToDisk();
			byte[] data = File.ReadAllBytes(PFSaveData.filePath);
			// the played time lets the longest-playtime strategy pick this save in a conflict
			SavedGameMetadataUpdate update = new SavedGameMetadataUpdate.Builder()
				.WithUpdatedPlayedTime(System.TimeSpan.FromSeconds(PFGameHandler.instance.statistikObject.totalTimePlayed)).Build();
			savedGameClient.CommitUpdate(game, update, data, OnSavedGameWritten);
		} else {
			savedGameClient.ReadBinaryData(game, OnSavedGameDataRead);
		}
	}

	void OnSavedGameWritten(SavedGameRequestStatus status, ISavedGameMetadata game) {
		if (status == SavedGameRequestStatus.Success) {
			MainUIHandler.instance.showPopup(2f, "Game saved to the cloud!");
		} else {
			MainUIHandler.instance.showPopup(2f, "Could not save to the cloud! Please try again later!");
		}
	}

	void OnSavedGameDataRead(SavedGameRequestStatus status, byte[] data) {
		if (status != SavedGameRequestStatus.Success) {
			MainUIHandler.instance.showPopup(2f, "Could not load from the cloud! Please try again later!");
			return;
		}
		// An empty or null payload means nothing was committed under that name yet.
		if (data == null || data.Length == 0) {
			MainUIHandler.instance.showPopup(2f, "There is no cloud save yet!");
			return;
		}
		File.WriteAllBytes(PFSaveData.filePath, data);
		// Drops the in-memory store, so the next use of instance parses the file just written.
		PFSaveData.reload();
		PFGameHandler.instance.statistikObject.LoadStatisticValues();
		// A missing key reads as 0, which the Max raises to the minimum difficulty of 1.
		PFGameHandler.instance.globalDifficulty = Mathf.Max(1f, PFSaveData.instance.getValue<float>("globalDifficulty"));
		// Restarts the menu, so its objects start on the loaded data.
		SceneManager.LoadScene("Menu");
	}
}
