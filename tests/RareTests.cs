/*
 * Plays a round against the rare enemy and checks which screen follows. It checks the achievement
 * screen with its sharing and analytics logging, and the reward movie screen with its life grant.
 * HitRareEnemy spawns the rare enemy the same way the warning does, attacks once it reaches the
 * charge area and waits for screen T to exist. The achievement percent passed in decides which of
 * the two screens the round ends on in these tests. Each screen is then closed and the result
 * screen is expected to follow.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class RareTests
	{
		/// <summary>
		/// Boots to main as a returning player, spawns Enemy10 as the warning does, attacks once it walks into the charge area,
		/// and runs until the round ends on T.
		/// </summary>
		static void HitRareEnemy<T>(int achievementPercent, out T screen, int life = 10) where T : Component
		{
			Main main = Play.ToMain(true, () => SaveData.Instance.playerData["life"] = life, 200);
			// In these tests 100 leads to ScreenAchievement and 0 leads to ScreenMovie.
			main.AchievementPercent = achievementPercent;
			// Sets the same flag the warning sets before GenerateRaraEnemy, so exactly one
			// RAREITEM enemy is found.
			Enemy.isReraCharActive = true;
			main.GenerateRaraEnemy();
			Enemy rare = UnityEngine.Object.FindObjectsOfType<Enemy>().Single(e => e.enemyType == EnemyType.RAREITEM);
			Play.Output(() =>
			{
				// Taps once when the enemy enters the charge area, then waits for the charge text
				// with a power above 30 and taps again to release; after that it waits up to 3000
				// frames for T.
				for (int i = 0; i < 600 && !rare.isInCharge(); i++) Play.Frames(1);
				Play.Run("tap 621 500", "frames 2");
				BustUp bust = Play.Find<BustUp>();
				for (int i = 0; i < 600 && !(bust.ChargeText.gameObject.activeInHierarchy && bust.ChargePower > 30); i++) Play.Frames(1);
				Play.Run("tap 621 500");
				for (int i = 0; i < 3000 && Play.Find<T>() == null; i++) Play.Frames(1);
			});
			// One more frame lets the screen finish building before it is found.
			Play.Frames(1);
			screen = Play.Find<T>();
			Assert.NotNull(screen);
		}

		[Fact]
		public void J7_AchievementIsRecordedShownSharedAndTheResultFollows()
		{
			HitRareEnemy(100, out ScreenAchievement screen);
			// Exactly one achievement is recorded, with the value 1.
			var recorded = SaveData.Instance.achievementData.Single();
			int id = recorded.Key;
			Assert.Equal(1, recorded.Value);
			var csv = new CsvLoader("achievement");
			string show = Play.Show();
			// The title, text and icon are looked up in the achievement table by the recorded id
			// and matched in the scene listing.
			Assert.Contains("Title (0, 0) text=\"" + csv.FindGetDataFromKey<string>("achievement_id", id.ToString(), "achievement_name") + "\"", show);
			Assert.Contains("Text (0, 0) text=\"" + csv.FindGetDataFromKey<string>("achievement_id", id.ToString(), "text") + "\"", show);
			Assert.Contains("Icon (0, 0) sprite=" + csv.FindGetDataFromKey<string>("achievement_id", id.ToString(), "image_name"), show);
			// The back button is still absent after 9 frames and appears on the 10th.
			Play.Frames(9);
			Assert.DoesNotContain("AchievementBackButton", Play.Show());
			Play.Frames(1);
			Assert.Contains("AchievementBackButton", Play.Show());

			string output = Play.Output(() => Play.Run("click TwitterOpenButton", "click LineOpenButton", "click TumblrOpenButton", "click MoreOpenButton"));
			foreach (string post in new[] { "[SNS] twitter: ", "[SNS] line: ", "[SNS] tumblr: ", "[SNS] share: " })
				Assert.Contains(post + "なんなんですか！", output);
			// An image is attached to the shared post and printed by its byte count.
			Assert.Contains("-byte image>", output);
			foreach (string sns in new[] { "Twitter", "Line", "Tumblr", "More" })
				Assert.Contains("category=SNS action=" + sns + " ", output);
			string[] pngs = System.IO.Directory.GetFiles(System.IO.Path.GetDirectoryName(Application.temporaryCachePath), "SavedScreen*.png");
			// Two saved screenshot files are expected, and the first four bytes of one of them are
			// checked.
			Assert.Equal(2, pngs.Length);
			Assert.Equal(new byte[] { 137, 80, 78, 71 }, System.IO.File.ReadAllBytes(pngs[0]).Take(4).ToArray());

			Play.Run("click AchievementBackButton", "frames 3");
			Assert.Null(Play.Find<ScreenAchievement>());
			Assert.NotNull(Play.Find<ScreenResult>());
		}

		[Fact]
		public void J7_TwitterIsLoggedOnlyOnSuccess()
		{
			HitRareEnemy(100, out ScreenAchievement screen);
			// An error callback logs nothing to analytics; only a success callback logs the
			// Twitter action.
			Assert.DoesNotContain("[GA]", Play.Output(() => screen.gameObject.SendMessage("OnCallBackTweet", "error")));
			Assert.Contains("action=Twitter", Play.Output(() => screen.gameObject.SendMessage("OnCallBackTweet", "success")));
		}

		[Theory]
		[InlineData(5, 7)]
		[InlineData(10, 10)]
		public void J7_MovieGrantsThreeLivesUpToMaxAndClosingTheDialogEndsTheScreen(int life, int expected)
		{
			HitRareEnemy(0, out ScreenMovie screen, life);
			string output = Play.Output(() => Play.Run("click MoviePlayButton", "frames 40"));
			Assert.Contains("[Ad] reward video CLOSE_MOVIE", output);
			Assert.Equal(expected, SaveData.Instance.playerData["life"]);
			Assert.Contains("text=\"ライフが3回復したぞ！\"", Play.Show());
			Play.Run("click ResultBackButton", "frames 3");
			Assert.Null(Play.Find<ScreenMovie>());
			Assert.Null(Play.Find<Item.ItemResultDialog>());
			Assert.NotNull(Play.Find<ScreenResult>());
		}
	}
}
