/*
 * Fetch source, 0 or 1, taken by the event and saved-game fetch methods.
 */
namespace GooglePlayGames.BasicApi
{
	public enum DataSource
	{
		ReadCacheOrNetwork = 0,
		ReadNetworkOnly = 1,
	}
}
