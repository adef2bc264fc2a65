/*
 * Drives the game from the boot scene into Title and checks five things: the splash timing, the
 * sound manager that carries over between scenes, the title buttons, the rules for BGM and sound
 * effects, and the saved data. Each test starts on a fresh data folder, advances a counted number
 * of frames and reads the printed output that Play.Output captures. Play.Restart clears objects
 * and statics but reads saved prefs again, so the tests use it to stand for a new launch of the
 * program.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Tests
{
	public class BootTitleTests
	{
		[Fact]
		public void J1_BootSplashHoldsFadesAndHandsOverToTitleKeepingSoundManager()
		{
			// The SoundManager is fetched as soon as the boot scene loads, so that the later
			// Assert.Same can show this same instance survives the change to Title.
			string output = Play.Output(() => Play.Start("TORTELIO"));
			SoundManager sound = Play.Find<SoundManager>();
			output += Play.Output(() => Play.Frames(200));
			Assert.Equal("TORTELIO", Engine.CurrentScene);
			// At 200 frames the splash scene is still current, but the image's red channel has
			// fallen below 1, so the fade has begun; 15 more frames (215 in all) reach Title.
			Assert.True(Play.Find<UnityEngine.UI.Image>().color.r < 1f);
			output += Play.Output(() => Play.Frames(15));
			Assert.Equal("Title", Engine.CurrentScene);
			Assert.Same(sound, Play.Find<SoundManager>());
			Assert.NotNull(sound.GetComponent<GoogleAnalyticsAgent>());
			Assert.Contains("action=起動", output);
			Assert.Contains("[Sound] play bgm_Title", output);
		}

		static void ToTitle()
		{
			Play.Start("TORTELIO");
			// 215 frames is the boot hold plus the fade, as J1 measures it.
			Play.Frames(215);
			Assert.Equal("Title", Engine.CurrentScene);
		}

		[Fact]
		public void J2_TitleButtonsStartReviewAndReset()
		{
			ToTitle();
			Assert.Contains("[OpenURL] https://play.google.com/store/apps/details?id=", Play.Output(() => Play.Run("click ReviewButton")));
			// Life is lowered and NewGameFlg is set, so the reset shows on both: the flag goes to
			// 0 and life and maxlife return to 10. Restart then shows the reset was also saved.
			SaveData.Instance.playerData["life"] = 3;
			SaveData.Instance.Save();
			PlayerPrefs.SetInt("NewGameFlg", 1);
			Play.Run("click ResetButton");
			Assert.Equal(0, PlayerPrefs.GetInt("NewGameFlg", -1));
			Assert.Equal(10, SaveData.Instance.playerData["life"]);
			Assert.Equal(10, SaveData.Instance.playerData["maxlife"]);
			Play.Restart();
			Assert.Equal(10, SaveData.Instance.playerData["life"]);
			ToTitle();
			string output = Play.Output(() => Play.Run("click StartButton", "frames 1"));
			Assert.Contains("[Sound] play se_voice03", output);
			Assert.Equal("main", Engine.CurrentScene);
		}

		[Fact]
		public void J15_BgmDoesNotRestartOnTheSameClipAndEachSeRemovesItselfWhenItEnds()
		{
			ToTitle();
			SoundManager sound = Play.Find<SoundManager>();
			// Asking for the Title BGM while it already plays prints nothing, so the clip is not
			// started again.
			Assert.Equal("", Play.Output(() => sound.BGMChange(SoundManager.BGMID.Title)).Trim());
			Assert.Contains("play bgm_Main", Play.Output(() => sound.BGMChange(SoundManager.BGMID.Main)));
			Assert.Contains("play se_HighScore", Play.Output(() => Play.Run("key Z", "frames 1")));
			Assert.Single(Object.FindObjectsOfType<Sound>());
			// After 31 frames the high-score sound effect has ended and its Sound object has
			// removed itself.
			Play.Frames(31);
			Assert.Empty(Object.FindObjectsOfType<Sound>());
		}

		[Fact]
		public void J15_WithSoundOffNothingPlays()
		{
			Play.Start("TORTELIO");
			// Sound is saved as 1 and the program restarted, so the value is read at startup; the
			// test expects this to mean sound off.
			PlayerPrefs.SetInt("Sound", 1);
			PlayerPrefs.Save();
			Play.Restart();
			// Restart clears every object, so the boot scene is loaded again before running to
			// Title and pressing X.
			string output = Play.Output(() => { Engine.LoadSceneNow("TORTELIO"); Play.Frames(215); Play.Run("key X", "frames 2"); });
			Assert.Equal("Title", Engine.CurrentScene);
			Assert.DoesNotContain("[Sound]", output);
			Assert.Empty(Object.FindObjectsOfType<Sound>());
		}

		[Fact]
		public void J16_SaveDataIsReadBackOnTheNextStartAndATamperedValueReadsAsDefault()
		{
			Play.Start("Title");
			SaveData save = SaveData.Instance;
			save.playerData["life"] = 4;
			save.playerData["score"] = 1234;
			save.itemData[1] = 2;
			save.skillData[50] = 1;
			save.achievementData[3] = 1;
			save.storeProductData["pack_life_1"] = 1;
			save.Save();
			save.SaveTime();
			PlayerPrefs.Save();
			Play.Restart();
			save = SaveData.Instance;
			Assert.Equal(4, save.playerData["life"]);
			Assert.Equal(1234, save.playerData["score"]);
			Assert.Equal(2, save.itemData[1]);
			Assert.Equal(1, save.skillData[50]);
			Assert.Equal(1, save.achievementData[3]);
			Assert.Equal(1, save.storeProductData["pack_life_1"]);
			Assert.True((System.DateTime.Now - save.GetSaveTime()).TotalMinutes < 1);

			// Replacing digits in the stored player data string alters it directly. On the next
			// start life reads as the default 10 and the score key is absent, so the altered save
			// is not accepted.
			PlayerPrefs.SetString("playerdata", PlayerPrefs.GetString("playerdata").Replace("4", "9"));
			PlayerPrefs.Save();
			Play.Restart();
			Assert.Equal(10, SaveData.Instance.playerData["life"]);
			Assert.False(SaveData.Instance.playerData.ContainsKey("score"));
		}
	}
}
