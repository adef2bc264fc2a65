// Stand-in for Google Play Games (GooglePlayGames.PlayGamesPlatform and the plug-in types src/GooglePlayGames names): a local
// player signs in at once, leaderboards keep each one's best score in memory, and the leaderboard UI prints them.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames.BasicApi;

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform
	{
		static PlayGamesPlatform instance;

		readonly PlayGamesLocalUser user;
		// Best score per leaderboard id.
		readonly Dictionary<string, long> bestScores = new Dictionary<string, long>();

		PlayGamesPlatform(PlayGamesClientConfiguration configuration)
		{
			user = new PlayGamesLocalUser();
		}

		public static bool DebugLogEnabled { get; set; }

		public static PlayGamesPlatform Instance
		{
			get
			{
				if (instance == null) instance = new PlayGamesPlatform(new PlayGamesClientConfiguration.Builder().Build());
				return instance;
			}
		}

		/// <summary>Makes the instance with this configuration; an existing instance is kept.</summary>
		public static void InitializeInstance(PlayGamesClientConfiguration configuration)
		{
			if (instance == null) instance = new PlayGamesPlatform(configuration);
		}

		/// <summary>Makes Play Games the active social platform.</summary>
		public static PlayGamesPlatform Activate()
		{
			Social.Active = Instance;
			return Instance;
		}

		public ILocalUser localUser { get { return user; } }

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			if (!user.authenticated) {
				Log("ReportScore " + score + " to " + board + ": not signed in");
				callback(false);
				return;
			}
			long best;
			if (!bestScores.TryGetValue(board, out best) || score > best) bestScores[board] = score;
			Log("ReportScore " + score + " to " + board);
			callback(true);
		}

		public void ShowLeaderboardUI()
		{
			foreach (var board in bestScores.Keys) ShowLeaderboardUI(board);
		}

		public void ShowLeaderboardUI(string leaderboardId)
		{
			Debug.Log("[GPG] leaderboard " + leaderboardId);
			long best;
			if (bestScores.TryGetValue(leaderboardId, out best)) Debug.Log("[GPG]   1. " + user.userName + " " + best);
			else Debug.Log("[GPG]   (no scores)");
		}

		static void Log(string message)
		{
			if (DebugLogEnabled) Debug.Log("[GPG] " + message);
		}

		class PlayGamesLocalUser : ILocalUser
		{
			public bool authenticated { get; private set; }
			public string userName { get { return "LocalPlayer"; } }

			public void Authenticate(Action<bool> callback)
			{
				authenticated = true;
				Debug.Log("[GPG] signed in as " + userName);
				callback(true);
			}
		}
	}
}

namespace GooglePlayGames.BasicApi
{
	public class PlayGamesClientConfiguration
	{
		public class Builder
		{
			public PlayGamesClientConfiguration Build() { return new PlayGamesClientConfiguration(); }
		}
	}

	// Named only in signatures in src/GooglePlayGames: declared, nothing more.
	public enum CommonStatusCodes { }
	public enum ResponseStatus { }
}

namespace GooglePlayGames.BasicApi.Multiplayer
{
	public class TurnBasedMatch { }
	public class Invitation { }
}

namespace GooglePlayGames.BasicApi.Events
{
	public interface IEvent { }
}

namespace GooglePlayGames.BasicApi.Nearby
{
	public struct EndpointDetails { }
}

namespace GooglePlayGames.BasicApi.SavedGame
{
	public struct SavedGameMetadataUpdate { }
}

namespace GooglePlayGames.Native.PInvoke
{
	public class PlatformConfiguration { }
}

namespace Com.Google.Android.Gms.Common.Api
{
	public class Status { }
}
