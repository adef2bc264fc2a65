/*
 * Internal factory for a platform configuration and a TokenClient per player id and reset flag.
 */
namespace GooglePlayGames
{
	internal interface IClientImpl
	{
		GooglePlayGames.Native.PInvoke.PlatformConfiguration CreatePlatformConfiguration();

		TokenClient CreateTokenClient(string playerId, bool reset);
	}
}
