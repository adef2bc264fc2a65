/*
 * Initialization outcomes: 0 is Success and the nonzero values name failures.
 */
namespace GooglePlayGames.BasicApi.Nearby
{
	public enum InitializationStatus
	{
		Success = 0,
		VersionUpdateRequired = 1,
		InternalError = 2,
	}
}
