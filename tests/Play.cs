// Test helper: starts the game as the host does, on a fresh data folder, and drives it with the host's commands.
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	public static class Play
	{
		static bool registered;

		/// <summary>A fresh start: new data folder (unless kept), no objects, no game statics, then the scene loads.</summary>
		public static void Start(string scene, bool keepData = false)
		{
			if (!keepData)
			{
				string dir = Path.Combine(Path.GetTempPath(), "standin-tests", Guid.NewGuid().ToString("N"));
				Environment.SetEnvironmentVariable("UNITY_STANDIN_DATA", dir);
			}
			Restart();
			Engine.LoadSceneNow(scene);
		}

		/// <summary>As if the program were started again: objects, the clock and game statics go; saved prefs are read again.</summary>
		public static void Restart()
		{
			if (!registered) { Host.Scenes.Register(); registered = true; }
			Engine.Reset();
			PlayerPrefs.Reload();
			const BindingFlags statics = BindingFlags.Static | BindingFlags.NonPublic;
			typeof(SaveData).GetField("_Instance", statics).SetValue(null, null);
			typeof(Main).GetField("isFirstFrame", statics).SetValue(null, true);
			Enemy.isReraCharActive = false;
			MonoBehaviourExt.loadscenename = null;
			typeof(RankingUtility).GetField("_Instance", statics).SetValue(null, new RankingUtility());
			typeof(GooglePlayGames.PlayGamesPlatform).GetField("instance", statics).SetValue(null, null);
			UnityEngine.Random.InitState(1);
		}

		/// <summary>Boot, Title, then its start button (as a returning player, or a first launch); `before` sets up saved data first.</summary>
		public static Main ToMain(bool returning, Action before = null, int frames = 1, bool keepData = false)
		{
			Start("TORTELIO", keepData);
			Frames(215);
			if (returning) PlayerPrefs.SetInt("NewGameFlg", 1);
			before?.Invoke();
			Run("click StartButton");
			Frames(frames);
			return Find<Main>();
		}

		public static void Run(params string[] commands)
		{
			foreach (string c in commands) Host.Commands.Run(c);
		}

		public static string Show() { return Host.Commands.Show(); }

		public static void Frames(int n) { Engine.RunFrames(n); }

		/// <summary>Runs frames until done holds, at most max of them; fails if it never does.</summary>
		public static void FramesUntil(Func<bool> done, int max)
		{
			for (int i = 0; i < max && !done(); i++) Frames(1);
			Assert.True(done());
		}

		/// <summary>Captures what the game prints while the action runs.</summary>
		public static string Output(Action action)
		{
			TextWriter old = Console.Out;
			var sw = new StringWriter();
			Console.SetOut(sw);
			try { action(); }
			finally { Console.SetOut(old); }
			return sw.ToString();
		}

		public static T Find<T>() where T : UnityEngine.Object { return UnityEngine.Object.FindObjectOfType<T>(); }
	}
}
