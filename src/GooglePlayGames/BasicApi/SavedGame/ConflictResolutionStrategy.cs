/*
 * Automatic conflict strategies 0 to 2, passed to OpenWithAutomaticConflictResolution.
 */
namespace GooglePlayGames.BasicApi.SavedGame
{
	public enum ConflictResolutionStrategy
	{
		UseLongestPlaytime = 0,
		UseOriginal = 1,
		UseUnmerged = 2,
	}
}
