// Tests of the option (J11), help (J12), ranking (J13) and life refill by video (J14) screens.
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Host;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
	public class ScreensTests
	{
		/// <summary>
		/// Boot, Title, start as a returning player past the boot ad (`before` sets saved data first), with the option and help
		/// return ads always shown. The ranking statics start as in a new process.
		/// </summary>
		static Main ToMain(Action before = null, bool keepData = false)
		{
			Play.ToMain(true, before, 120, keepData);
			Play.Find<AdfurikunController>().Set("returnOptionToMain", 100).Set("returnHelpToMain", 100).Set("returnResultToMain", 0);
			return Play.Find<Main>();
		}

		/// <summary>
		/// GameObject.Find only returns active objects, so a panel that is deactivated reads as
		/// absent here.
		/// </summary>
		static bool Active(string name) { return GameObject.Find(name) != null; }

		/// <summary>
		/// Screen state is read from the sprite name on the object's Image. This throws if the
		/// object is inactive or has no Image, so callers use it only on buttons they expect to be
		/// shown.
		/// </summary>
		static string Sprite(string name) { return GameObject.Find(name).GetComponent<Image>().sprite.name; }

		[Fact]
		public void J11_SoundToggleMutesAndHoldsAfterARestartUrlsPrintAndReturnFollowsTheAd()
		{
			Main main = ToMain();
			// One frame lets the option screen open before the pause is checked.
			Play.Run("click OptionButton", "frames 1");
			Assert.True(main.isTaskPause());
			Play.Run("click SoundToggle");
			Assert.False(Camera.main.GetComponent<AudioListener>().enabled);
			Assert.False(Play.Find<SoundManager>().GetComponent<AudioSource>().isPlaying);
			Assert.Equal(1, PlayerPrefs.GetInt("Sound"));
			Assert.Equal("option_sound_off", Sprite("SoundToggle"));
			// Play.Output captures the log written while the clicks run, so each link is checked
			// by its OpenURL line rather than by opening a browser.
			string urls = Play.Output(() => Play.Run("click TermsButton", "click PrivacyButton"));
			Assert.Contains("[OpenURL] http://www.policy-host.example/policy/hajime/policy.html", urls);
			Assert.Contains("[OpenURL] http://www.policy-host.example/policy/hajime/pp.htm", urls);
			string back = Play.Output(() => Play.Run("click OptionReturnButton", "frames 3"));
			Assert.Contains("[Ad] interstitial 0 shown", back);
			// The game stays paused while the interstitial is up; the 40 frames that follow let
			// the option screen close and the game resume.
			Assert.True(main.isTaskPause());
			Play.Frames(40);
			Assert.Null(Play.Find<ScreenOptionController>());
			Assert.False(main.isTaskPause());

			// Saving first means the reboot with keepData reads the muted setting back from
			// PlayerPrefs.
			PlayerPrefs.Save();
			string boot = Play.Output(() => main = ToMain(keepData: true));
			// Because mute persisted, nothing may be played while booting.
			Assert.DoesNotContain("[Sound] play", boot);
			Play.Run("click OptionButton", "frames 1");
			Assert.Equal("option_sound_off", Sprite("SoundToggle"));
			// Unmuting plays the push sound, which shows the audio path is live again, and the
			// stored flag returns from 1 to 0.
			Assert.Contains("[Sound] play se_Push1", Play.Output(() => Play.Run("click SoundToggle")));
			Assert.True(Camera.main.GetComponent<AudioListener>().enabled);
			Assert.Equal(0, PlayerPrefs.GetInt("Sound"));
		}

		[Fact]
		public void J12_StoryReplacesHelpBackReturnsToHelpThenToMainAfterTheAd()
		{
			Main main = ToMain();
			Play.Run("click HelpButton", "frames 1", "click StoryButton");
			Assert.True(Active("Story1") && Active("Story2"));
			Assert.False(Active("Help1") || Active("Help2") || Active("StoryButton"));
			// The first back press inside the story only swaps the pages back to help. The screen
			// itself must still exist.
			Play.Run("click HelpBackButton", "frames 1");
			Assert.True(Active("Help1") && Active("Help2") && Active("StoryButton"));
			Assert.False(Active("Story1") || Active("Story2"));
			Assert.NotNull(Play.Find<ScreenHelpController>());
			// The second back press closes help. Its log must show the interstitial closing and
			// the analytics screen event for Main.
			string back = Play.Output(() => Play.Run("click HelpBackButton", "frames 40"));
			Assert.Contains("[Ad] interstitial 0 closed", back);
			Assert.Contains("[GA] screen Main", back);
			Assert.Null(Play.Find<ScreenHelpController>());
			Assert.False(main.isTaskPause());
		}

		[Fact]
		public void J13_RankingSignsInThenShowsTheScoreAResultPostedAndTheGameResumes()
		{
			Main main = ToMain();
			// The first ranking press signs in and lists an empty board without leaving the game
			// paused.
			string first = Play.Output(() => Play.Run("click RankingButton", "frames 1"));
			Assert.Contains("[GPG] signed in as LocalPlayer", first);
			Assert.Contains("[GPG]   (no scores)", first);
			Assert.False(main.isTaskPause());

			// A round: tap once an enemy walks in the charge area, fix the charge above 30 %, close the skill view.
			for (int i = 0; i < 900 && !UnityEngine.Object.FindObjectsOfType<Enemy>().Any(e => e.isInCharge()); i++) Play.Frames(1);
			Play.Run("tap 621 500", "frames 2");
			BustUp bust = Play.Find<BustUp>();
			// The second tap waits until the charge text is visible and the power exceeds 30.
			for (int i = 0; i < 600 && !(bust.ChargeText.gameObject.activeInHierarchy && bust.ChargePower > 30); i++) Play.Frames(1);
			string round = Play.Output(() =>
			{
				Play.Run("tap 621 500");
				for (int i = 0; i < 3000 && Play.Find<SkillInfoView>() == null; i++) Play.Frames(1);
				Play.Run("frames 10", "click SkillBackButton", "frames 5");
			});
			// When the success line is missing, the failed match yields an empty group value,
			// which the next assertion rejects.
			string posted = Regex.Match(round, @"Post Score Success! score:(\d+)").Groups[1].Value;
			Assert.NotEqual("", posted);

			string board = Play.Output(() => Play.Run("click RankingButton", "frames 1"));
			// The board must list the exact score that was posted as rank 1.
			Assert.Contains("[GPG]   1. LocalPlayer " + posted, board);
			Assert.Contains("[GA] screen Ranking", board);
			Assert.False(main.isTaskPause());
		}

		[Fact]
		public void J13_ASignInThatNeverAnswersHoldsTheGameOnlyUntilTheWaitRunsOut()
		{
			Main main = ToMain();
			RankingUtility.Instance.Init();
			// The sign-in callback has not arrived: the state stays NONE.
			const System.Reflection.BindingFlags field = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic;
			// The private fields leaderboard and mbState are reached by name through reflection,
			// so renaming either one breaks this test at runtime.
			object services = typeof(RankingUtility).GetField("leaderboard", field).GetValue(RankingUtility.Instance);
			typeof(GooglePlayGameServices).GetField("mbState", field).SetValue(services, RankingLoginState.NONE);
			// The game is still paused after 250 frames but free after 310, which bounds the
			// sign-in wait between those two frame counts.
			Play.Run("click RankingButton", "frames 250");
			Assert.True(main.isTaskPause());
			Play.Frames(60);
			Assert.False(main.isTaskPause());
		}

		[Fact]
		public void J14_MovieRefillsLifeToMaxCountsDownTheDailyCountAndReturns()
		{
			// Life is saved at 2 before boot so that the refill to maxlife can be observed.
			Main main = ToMain(() => { SaveData.Instance.playerData["life"] = 2; SaveData.Instance.Save(); });
			Play.Run("click LifeMovieButton", "frames 1");
			Assert.NotNull(Play.Find<ScreenMovie2>());
			Assert.True(main.isTaskPause());
			string output = Play.Output(() => Play.Run("click Movie2MovieButton", "frames 40"));
			Assert.Contains("[Ad] reward video CLOSE_MOVIE", output);
			// Play.Show returns a dump of the shown UI, which is searched for the refill message
			// text.
			Assert.Contains("text=\"ライフが全回復したぞ！！\\nもっと実験してPV数稼ぐぜ！！\"", Play.Show());
			Assert.Equal(SaveData.Instance.playerData["maxlife"], SaveData.Instance.playerData["life"]);
			// The daily count drops by one, from the 3 restored each new day to 2, and the button
			// sprite follows the count.
			Assert.Equal(2, PlayerPrefs.GetInt("MovieCnt"));
			Assert.Equal("life_movie_2", Sprite("LifeMovieButton"));
			Play.Run("click ResultBackButton", "frames 2");
			Assert.Null(Play.Find<ScreenMovie2>());
			Assert.False(main.isTaskPause());
		}

		[Fact]
		public void J14_AtZeroOrUnderAnotherScreenTheButtonDoesNothingAndTheNextDayGivesThreeAgain()
		{
			DateTime now = DateTime.Now;
			// Today is set to the current date so that boot keeps the zero count instead of
			// resetting it.
			ToMain(() => { PlayerPrefs.SetString("Today", now.ToString("yyyyMMdd")); PlayerPrefs.SetInt("MovieCnt", 0); });
			Assert.Equal("life_movie_0", Sprite("LifeMovieButton"));
			Play.Run("click LifeMovieButton", "frames 1");
			Assert.Null(Play.Find<ScreenMovie2>());

			// Any Today value that differs from the current date makes the next boot restore the
			// count to 3.
			PlayerPrefs.SetString("Today", "yesterday");
			PlayerPrefs.Save();
			ToMain(keepData: true);
			Assert.Equal(3, PlayerPrefs.GetInt("MovieCnt"));
			Assert.Equal("life_movie_3", Sprite("LifeMovieButton"));
			// While help is open, pressing the life button must not open the movie screen.
			Play.Run("click HelpButton", "frames 1", "click LifeMovieButton", "frames 1");
			Assert.Null(Play.Find<ScreenMovie2>());
		}
	}
}
