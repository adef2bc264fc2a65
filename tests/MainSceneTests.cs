// Tests of the main scene at rest: first launch and the daily refill count (J3), idle play (J4).
using System;
using System.Linq;
using Host;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
	public class MainSceneTests
	{
		static string Text(string name) { return GameObject.Find(name).GetComponent<Text>().text; }

		/// <summary>
		/// Joins the minute and second texts into mm:ss.
		/// </summary>
		static string LifeTime() { return Text("LifeTimeM") + ":" + Text("LifeTimeS"); }

		static void AwayFor(int life, int seconds)
		{
			SaveData.Instance.playerData["life"] = life;
			SaveData.Instance.Save();
			// Stores the save time that many seconds in the past, so the next start counts the
			// lives regenerated while away.
			EncryptedPlayerPrefs.SetString("saveTime", DateTime.Now.AddSeconds(-seconds).ToBinary().ToString());
		}

		[Fact]
		public void J3_FirstLaunchOpensHelpGrantsTheItemsAndSetsTodaysThreeRefills()
		{
			// A first launch leaves NewGameFlg unset, which opens help on the first frame of main.
			Play.ToMain(false);
			Play.Frames(1);
			Assert.NotNull(Play.Find<ScreenHelpController>());
			Assert.Equal(1, PlayerPrefs.GetInt("NewGameFlg"));
			// A first launch records three refills for today, and the refill button's sprite shows
			// the same count.
			Assert.Equal(3, PlayerPrefs.GetInt("MovieCnt"));
			Assert.Equal("life_movie_3", GameObject.Find("LifeMovieButton").GetComponent<Image>().sprite.name);
			Play.Restart();
			var items = new CsvLoader("item");
			for (int i = 0; i < items.Count(); i++)
				Assert.Equal(items.GetData<int>(i, "cnt"), SaveData.Instance.itemData[items.GetData<int>(i, "id")]);
		}

		[Fact]
		public void J3_ReturningLaunchAsksForTheBootAdAtFrame60AndKeepsTodaysRefillCount()
		{
			DateTime now = DateTime.Now;
			// Today is already recorded with one refill left, so the count stays at 1 instead of
			// resetting to 3.
			Play.ToMain(true, () => { PlayerPrefs.SetString("Today", now.ToString("yyyyMMdd")); PlayerPrefs.SetInt("MovieCnt", 1); });
			// The first 60 frames must not ask for the boot ad and frame 61 must; the ad itself
			// shows on the frame after.
			string early = Play.Output(() => Play.Frames(60));
			string at60 = Play.Output(() => Play.Frames(1));
			Assert.DoesNotContain("showBootInterstitial", early);
			Assert.Contains("showBootInterstitial", at60);
			Assert.Contains("[Ad] interstitial 0 shown", Play.Output(() => Play.Frames(1)));
			Assert.Null(Play.Find<ScreenHelpController>());
			Assert.Equal("life_movie_1", GameObject.Find("LifeMovieButton").GetComponent<Image>().sprite.name);
		}

		[Fact]
		public void J4_EnemiesWalkFromTheSpawnPointsToTheFarSideWhileTheNavigatorTalks()
		{
			Play.ToMain(true);
			// A fixed seed makes the spawn pattern repeat; two enemies then appear together.
			UnityEngine.Random.InitState(7);
			Play.FramesUntil(() => Play.Find<Enemy>() != null, 200);
			Play.Frames(1);
			Assert.Equal("10 10", Text("LifeNumber"));
			Enemy[] enemies = UnityEngine.Object.FindObjectsOfType<Enemy>();
			Assert.Equal(2, enemies.Length);
			foreach (Enemy e in enemies)
			{
				Vector3 p = e.transform.position;
				// Enemies appear at x of about ±8, at y -5 on the left side and -7 on the right.
				Assert.True(Math.Abs(Math.Abs(p.x) - 8f) < 0.1f);
				Assert.Equal(p.x < 0 ? -5f : -7f, p.y);
				Assert.Equal("EnemyParent", e.transform.parent.name);
			}
			Enemy first = enemies[0];
			float start = first.transform.position.x, last = start;
			var messages = new System.Collections.Generic.HashSet<string>();
			for (int i = 0; i < 500 && first != null; i++)
			{
				last = first.transform.position.x;
				messages.Add(Text("NaviMessage"));
				Play.Frames(1);
			}
			Assert.True(first == null);
			// The first enemy ends near the mirror of its start x and is then destroyed, while
			// other enemies remain.
			Assert.True(Math.Abs(last + start) < 0.1f);
			Assert.NotEmpty(UnityEngine.Object.FindObjectsOfType<Enemy>());
			var csv = new CsvLoader("navi_message");
			Assert.True(messages.Count > 1);
			Assert.All(messages, m => Assert.Contains(m, Enumerable.Range(0, csv.Count()).Select(i => csv.GetData<string>(i, "message"))));
			// The navigator icon matches the icon column of the row for the message now shown.
			Assert.Equal(csv.FindGetDataFromKey<string>("message", Text("NaviMessage"), "icon"), GameObject.Find("NaviIcon").GetComponent<Image>().sprite.name);
		}

		[Fact]
		public void J4_BelowMaxTheLifePanelCountsDownToTheNextLifeAddsAndSavesItAndStartsAgainFrom3Minutes()
		{
			// Life 8 with 170 of the 180 seconds already passed leaves 10 seconds, shown as 00:09.
			// 590 frames later the timer reads 00:00, and 12 frames after that life becomes 9 and
			// the timer restarts at 02:59.
			Play.ToMain(true, () => AwayFor(8, 170));
			Play.Frames(1);
			Assert.Equal("8 10", Text("LifeNumber"));
			Assert.Equal("00:09", LifeTime());
			Play.Frames(589);
			Assert.Equal("8 10 00:00", Text("LifeNumber") + " " + LifeTime());
			Play.Frames(12);
			Assert.Equal("9 10 02:59", Text("LifeNumber") + " " + LifeTime());
			Play.Restart();
			Assert.Equal(9, SaveData.Instance.playerData["life"]);
		}

		[Fact]
		public void J4_LivesEarnedWhileAwayAreAddedUpToMax()
		{
			// 400 seconds away from life 5 earns two lives (360 s), giving 7, with 40 s into the
			// next life and 140 s left, shown as 02:19. 1000 seconds away from 9 stops at the
			// maximum of 10 with the timer at 00:00.
			Play.ToMain(true, () => AwayFor(5, 400));
			Play.Frames(1);
			Assert.Equal("7 10", Text("LifeNumber"));
			Assert.Equal("02:19", LifeTime());
			Play.ToMain(true, () => AwayFor(9, 1000));
			Play.Frames(1);
			Assert.Equal("10 10", Text("LifeNumber"));
			Assert.Equal("00:00", LifeTime());
		}

		[Fact]
		public void J4_TheRareWarningCrossesAndSpawnsEnemy10AndNoOtherWhileItLives()
		{
			Play.ToMain(true);
			Play.Find<Main>().Set("reraEnemyGenerateTimePercent", 0);
			Transform warning = GameObject.Find("WaringEffect").transform;
			// The warning's move past x -25 must come with the warning sound within 200 frames.
			string output = Play.Output(() => Play.FramesUntil(() => warning.position.x > -25f, 200));
			Assert.Contains("[Sound] play se_Warning1", output);
			output += Play.Output(() => Play.FramesUntil(() => UnityEngine.Object.FindObjectsOfType<Enemy>().Any(e => e.enemyType == EnemyType.RAREITEM), 130));
			// The rare enemy appears while the warning is near the centre of the screen.
			Assert.True(Math.Abs(warning.position.x) < 0.3f);
			Enemy rare = UnityEngine.Object.FindObjectsOfType<Enemy>().First(e => e.enemyType == EnemyType.RAREITEM);
			output += Play.Output(() => Play.FramesUntil(() => rare == null || rare.isDead(), 500));
			// Only one "レア！" line is printed while the rare enemy lives, so no second rare enemy
			// is spawned during that time.
			Assert.Single(output.Split('\n'), l => l.Contains("レア！"));
		}
	}
}
