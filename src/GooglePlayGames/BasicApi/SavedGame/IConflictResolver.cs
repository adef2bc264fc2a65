/*
 * Resolver handed to ConflictCallback; ChooseMetadata takes the metadata the handler picks.
 */
namespace GooglePlayGames.BasicApi.SavedGame
{
	public interface IConflictResolver
	{
		void ChooseMetadata(ISavedGameMetadata chosenMetadata);
	}
}
