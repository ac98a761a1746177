// Stand-in for the Google Play Games plugin (GooglePlayGames): the saved-games client behind PlayGamesPlatform.SavedGame.
// A saved game is the file "<Application.persistentDataPath>/SavedGames/<filename>"; metadata updates are not kept.
// Needs a signed-in user and a configuration with EnableSavedGames; answers at once. The select UI shows nothing: the
// user closes it.
using System;
using System.IO;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;
using UnityEngine;

namespace GooglePlayGames
{
	class SavedGameClient : ISavedGameClient
	{
		PlayGamesPlatform platform;
		bool enabled;

		class SavedGameFile : ISavedGameMetadata
		{
			public bool IsOpen { get; set; }

			public string Filename { get; set; }
		}

		public SavedGameClient(PlayGamesPlatform platform, bool enabled)
		{
			this.platform = platform;
			this.enabled = enabled;
		}

		static string folder
		{
			get { return Path.Combine(Application.persistentDataPath, "SavedGames"); }
		}

		SavedGameRequestStatus check()
		{
			if (!enabled)
				return SavedGameRequestStatus.InternalError;
			if (!platform.localUser.authenticated)
				return SavedGameRequestStatus.AuthenticationError;
			return SavedGameRequestStatus.Success;
		}

		/// <summary>
		/// This stub ignores the data source and the conflict strategy, because there is only one
		/// local file. The real plugin uses them to choose between cloud and cached copies and to
		/// resolve conflicting saves.
		/// </summary>
		public void OpenWithAutomaticConflictResolution(string filename, DataSource source, ConflictResolutionStrategy resolutionStrategy,
			Action<SavedGameRequestStatus, ISavedGameMetadata> completedCallback)
		{
			SavedGameRequestStatus status = check();
			if (status == SavedGameRequestStatus.Success && string.IsNullOrEmpty(filename))
				status = SavedGameRequestStatus.BadInputError;
			if (status != SavedGameRequestStatus.Success) {
				completedCallback(status, null);
				return;
			}
			completedCallback(status, new SavedGameFile { IsOpen = true, Filename = filename });
		}

		public void ReadBinaryData(ISavedGameMetadata metadata, Action<SavedGameRequestStatus, byte[]> completedCallback)
		{
			SavedGameRequestStatus status = check();
			if (status == SavedGameRequestStatus.Success && (metadata == null || !metadata.IsOpen))
				status = SavedGameRequestStatus.BadInputError;
			if (status != SavedGameRequestStatus.Success) {
				completedCallback(status, null);
				return;
			}
			string path = Path.Combine(folder, metadata.Filename);
			completedCallback(status, File.Exists(path) ? File.ReadAllBytes(path) : new byte[0]);
		}

		public void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate updateForMetadata, byte[] updatedBinaryData,
			Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
		{
			SavedGameRequestStatus status = check();
			if (status == SavedGameRequestStatus.Success && (metadata == null || !metadata.IsOpen || updatedBinaryData == null))
				status = SavedGameRequestStatus.BadInputError;
			if (status != SavedGameRequestStatus.Success) {
				callback(status, null);
				return;
			}
			Directory.CreateDirectory(folder);
			string path = Path.Combine(folder, metadata.Filename);
			File.WriteAllBytes(path, updatedBinaryData);
			callback(status, new SavedGameFile { IsOpen = false, Filename = metadata.Filename });
		}

		public void ShowSelectSavedGameUI(string uiTitle, uint maxDisplayedSavedGames, bool showCreateSaveUI, bool showDeleteSaveUI,
			Action<SelectUIStatus, ISavedGameMetadata> callback)
		{
			SavedGameRequestStatus status = check();
			if (status != SavedGameRequestStatus.Success) {
				callback(status == SavedGameRequestStatus.AuthenticationError ? SelectUIStatus.AuthenticationError : SelectUIStatus.InternalError, null);
				return;
			}
			callback(SelectUIStatus.UserClosedUI, null);
		}
	}
}
