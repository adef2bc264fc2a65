/*
 * Manual conflict handler signature: a resolver plus the metadata and bytes of both competing
 * saves.
 */
namespace GooglePlayGames.BasicApi.SavedGame
{
	public delegate void ConflictCallback(IConflictResolver resolver, ISavedGameMetadata original, byte[] originalData, ISavedGameMetadata unmerged, byte[] unmergedData);
}
