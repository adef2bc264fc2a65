/*
 * Saved-game client contract in which every operation except Delete reports through a callback
 * carrying a status. Opening comes in two forms, automatic by strategy or manual through a
 * ConflictCallback. The ISavedGameMetadata they return is the handle that the read, commit and
 * delete methods take.
 */
using System;
using System.Collections.Generic;

namespace GooglePlayGames.BasicApi.SavedGame
{
	public interface ISavedGameClient
	{
		void OpenWithAutomaticConflictResolution(string filename, DataSource source, ConflictResolutionStrategy resolutionStrategy, Action<SavedGameRequestStatus, ISavedGameMetadata> callback);

		/// <summary>
		/// prefetchDataOnConflict decides whether conflictCallback receives the byte arrays of both
		/// saves.
		/// </summary>
		void OpenWithManualConflictResolution(string filename, DataSource source, bool prefetchDataOnConflict, ConflictCallback conflictCallback, Action<SavedGameRequestStatus, ISavedGameMetadata> completedCallback);

		void ReadBinaryData(ISavedGameMetadata metadata, Action<SavedGameRequestStatus, byte[]> completedCallback);

		/// <summary>
		/// Reports a SelectUIStatus, so the user closing the UI is told apart from errors.
		/// </summary>
		void ShowSelectSavedGameUI(string uiTitle, uint maxDisplayedSavedGames, bool showCreateSaveUI, bool showDeleteSaveUI, Action<SelectUIStatus, ISavedGameMetadata> callback);

		void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate updateForMetadata, byte[] updatedBinaryData, Action<SavedGameRequestStatus, ISavedGameMetadata> callback);

		void FetchAllSavedGames(DataSource source, Action<SavedGameRequestStatus, List<ISavedGameMetadata>> callback);

		void Delete(ISavedGameMetadata metadata);
	}
}
