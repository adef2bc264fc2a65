// Tests of the collection screen (J10): scores, earned and black cells, paging after the ad, item and skill details.
using System.Linq;
using Achievement;
using Host;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
	public class CollectionTests
	{
		/// <summary>Main as a returning player with the given ad percentages, the saved collection set; then the achievement button.</summary>
		static Main OpenCollection(int backAd, int pageAd)
		{
			// Runs as a returning player and spends 200 frames in main before the save values
			// below are written and the collection is opened.
			Play.ToMain(true, null, 200);
			// backAd and pageAd set the ad percentages for leaving the collection and for turning
			// a page; returnOptionToMain is held at 0 in every test here.
			Play.Find<AdfurikunController>().Set("returnAchievementToMain", backAd).Set("achievementPageChange", pageAd).Set("returnOptionToMain", 0);
			SaveData save = SaveData.Instance;
			// This score is larger than the display can hold, and the total text reads 999999999,
			// so the shown value is capped.
			save.playerData["score"] = 1234567890;
			save.playerData["highscore"] = 4321;
			// Achievements 1 (value 1) and 3 (value 2) count as earned, while 2 (value 0) does
			// not, so the item grid lights only item01 and item03.
			save.achievementData[1] = 1;
			save.achievementData[2] = 0;
			save.achievementData[3] = 2;
			// Skills 12 and 21 are earned and 81 is stored as 0. With 20 cells a page, 12 falls on
			// the first page and 21 on the second.
			save.skillData[12] = 1;
			save.skillData[21] = 1;
			save.skillData[81] = 0;
			Play.Run("click AchievementButton", "frames 25");
			return Play.Find<Main>();
		}

		/// <summary>
		/// Returns every T component under the named grid, in hierarchy order, so index 0 is the
		/// first cell.
		/// </summary>
		static T[] Cells<T>(string grid) where T : Component { return GameObject.Find(grid).GetComponentsInChildren<T>(); }

		static bool Black(Image image) { return image.color == Color.black; }

		/// <summary>
		/// An unearned cell has null Data, so the result is the indexes of the earned skills on the
		/// page now shown.
		/// </summary>
		static int[] EarnedSkills() { return Cells<SkillCell>("SkillGrid").Where(c => c.Data != null).Select(c => c.Data.Index).ToArray(); }

		/// <summary>
		/// GameObject.Find only finds active objects, so this also checks whether the object is
		/// shown.
		/// </summary>
		static bool Active(string name) { return GameObject.Find(name) != null; }

		[Fact]
		public void J10_CollectionShowsScoresAndEarnedCellsOpensDetailsAndReturnsToMainAfterTheAd()
		{
			Main main = OpenCollection(100, 0);
			// The open collection pauses main's tasks.
			Assert.True(main.isTaskPause());
			Assert.Equal("4321", GameObject.Find("HighScoreText").GetComponent<Text>().text);
			Assert.Equal("999999999", GameObject.Find("TotalScoreText").GetComponent<Text>().text);

			ItemCell[] items = Cells<ItemCell>("ItemGrid");
			Assert.Equal(20, items.Length);
			// Of the 20 item cells only earned ones are not black; they are picked out by sprite
			// name.
			Assert.Equal(new[] { "item01", "item03" }, items.Where(c => !Black(c.transform.Find("ItemImage").GetComponent<Image>())).Select(c => c.Sprite.name));
			items[0].GetComponent<Button>().Press();
			Play.Frames(1);
			Assert.Equal("グッズ1", GameObject.Find("ItemName").GetComponent<Text>().text);
			// Shares the item through LINE and Twitter, then closes the info view; the Twitter
			// share also logs an analytics action.
			string output = Play.Output(() => Play.Run("click ItemLineButton", "click ItemTwitterButton", "frames 2", "click ItemBackButton", "frames 1"));
			Assert.Contains("[SNS] line: なんなんですか！alsatraのアプリにハマってますｗ\nalsatraグッズ「グッズ1」をゲット！", output);
			Assert.Contains("[SNS] twitter: ", output);
			Assert.Contains("action=Twitter", output);
			Assert.Null(Play.Find<ItemInfoView>());

			Play.Run("click SkillTab", "frames 25");
			// The first skill page holds exactly one earned cell, skill 12.
			Cells<SkillCell>("SkillGrid").Single(c => c.Data != null).GetComponent<Button>().Press();
			Play.Frames(1);
			Assert.Equal("スキル12", GameObject.Find("SkillName").GetComponent<Text>().text);
			output = Play.Output(() => Play.Run("click SkillVideoButton"));
			Assert.Contains("[OpenURL] https://example.com/skill/12", output);
			Assert.Contains("category=動画 action=必殺技一覧 label=スキル12", output);

			// With backAd at 100 the interstitial shows and main stays paused. 60 frames later the
			// BGM resumes, the view is gone and main runs again.
			output = Play.Output(() => Play.Run("click SkillBackButton", "click CollectionBackButton", "frames 5"));
			Assert.Contains("[Ad] interstitial 0 shown", output);
			Assert.True(main.isTaskPause());
			output = Play.Output(() => Play.Frames(60));
			Assert.Contains("play bgm_Main", output);
			Assert.Null(Play.Find<AchievementView>());
			Assert.False(main.isTaskPause());
		}

		[Fact]
		public void J10_UnearnedOrZeroCountCellsAreBlackAndCannotBePressed()
		{
			OpenCollection(0, 0);
			ItemCell[] items = Cells<ItemCell>("ItemGrid");
			Assert.Null(items[1].Data);
			Assert.True(Black(items[1].transform.Find("ItemImage").GetComponent<Image>()));
			// An unearned cell's Button is disabled, so pressing it opens no info view.
			Assert.False(items[1].GetComponent<Button>().enabled);
			items[1].GetComponent<Button>().Press();
			Play.Frames(1);
			Assert.Null(Play.Find<ItemInfoView>());
			Assert.Equal(new[] { 12 }, EarnedSkills());
			// The first skill page has 20 cells; 19 of them are black and disabled, because only
			// skill 12 is earned there.
			Assert.Equal(19, Cells<SkillCell>("SkillGrid").Count(c => Black(c.GetComponent<Image>()) && !c.GetComponent<Button>().enabled));
		}

		[Fact]
		public void J10_PagesTurnAfterThePageChangeAdAndTheirButtonsHideOnTheFirstAndLastPage()
		{
			OpenCollection(0, 100);
			Play.Run("click SkillTab", "frames 25");
			Assert.True(Active("SkillNextButton"));
			Assert.False(Active("SkillPrevButton"));

			// With pageAd at 100 the interstitial shows first and the page stays on skill 12 until
			// it ends. After 60 more frames the second page shows skill 21.
			Assert.Contains("[Ad] interstitial 0 shown", Play.Output(() => Play.Run("click SkillNextButton", "frames 5")));
			Assert.Equal(new[] { 12 }, EarnedSkills());
			Play.Frames(60);
			Assert.Equal(new[] { 21 }, EarnedSkills());
			Assert.True(Active("SkillPrevButton"));
			// Three more turns reach the last page. It still fills 20 cells, none of them earned,
			// and its Next button hides.
			for (int i = 0; i < 3; i++) Play.Run("click SkillNextButton", "frames 60");
			Assert.Empty(EarnedSkills());
			Assert.Equal(20, Cells<SkillCell>("SkillGrid").Length);
			Assert.False(Active("SkillNextButton"));
			Play.Run("click SkillPrevButton", "frames 60");
			Assert.True(Active("SkillNextButton"));
		}

		[Fact]
		public void J10_SkillsAchievementButtonOpensASecondScreenAndReenablesItsButtonsOnceClosedWithMainStillPaused()
		{
			Main main = OpenCollection(0, 0);
			Play.Run("click SkillTab", "frames 25");
			Cells<SkillCell>("SkillGrid").Single(c => c.Data != null).GetComponent<Button>().Press();
			// Opening achievements from the skill info stacks a second AchievementView and
			// disables the skill back button beneath it until that view closes.
			Play.Run("frames 1", "click SkillAchievementButton", "frames 25");
			Assert.Equal(2, Object.FindObjectsOfType<AchievementView>().Length);
			Assert.False(GameObject.Find("SkillBackButton").GetComponent<Button>().interactable);
			Play.Run("click CollectionBackButton", "frames 3");
			Assert.Single(Object.FindObjectsOfType<AchievementView>());
			Assert.True(GameObject.Find("SkillBackButton").GetComponent<Button>().interactable);
			// Main stays paused, because the first collection is still open.
			Assert.True(main.isTaskPause());
		}
	}
}
