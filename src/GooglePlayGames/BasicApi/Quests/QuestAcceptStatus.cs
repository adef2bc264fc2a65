/*
 * Quest accept results: 0 is Success and 1 to 6 name failure causes.
 */
namespace GooglePlayGames.BasicApi.Quests
{
	public enum QuestAcceptStatus
	{
		Success = 0,
		BadInput = 1,
		InternalError = 2,
		NotAuthorized = 3,
		Timeout = 4,
		QuestNoLongerAvailable = 5,
		QuestNotStarted = 6,
	}
}
