/*
 * Checks the standalone achievement stamp scene, the debug overlays, and the scale animations and
 * flag-gated effects of small UI helpers. StartStamps loads the Achievement scene and saves the
 * given earned ids, and the cells then appear over the following frames, 20 to a page. The helper
 * tests build bare GameObjects in that scene and step frames to watch their scale or active state.
 * Restart is used where a value must be shown to have been saved.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class RestTests
	{
		/// <summary>
		/// Lists the achievement cells on the page now shown.
		/// </summary>
		static AchievementCell[] Cells() { return Object.FindObjectsOfType<AchievementCell>(); }

		static void StartStamps(params int[] earned)
		{
			Play.Start("Achievement");
			// Dictionary.Add throws on a key that is already present, so the ids passed in must be
			// distinct.
			foreach (int id in earned) SaveData.Instance.achievementData.Add(id, 1);
			SaveData.Instance.Save();
		}

		[Fact]
		public void J17_StampsAppearOneAfterAnotherAndReturnWaitsForTheInterstitial()
		{
			StartStamps(3);
			Play.Frames(15);
			// The cells are added one at a time: after 15 frames only one or two exist, and after
			// 300 more the page holds all 20.
			Assert.InRange(Cells().Length, 1, 2);
			Play.Frames(300);
			Assert.Equal(20, Cells().Length);
			string show = Play.Show();
			// Earned achievement 3 shows item03 at (1, 5), and each of the other 19 cells shows
			// the standby stamp.
			Assert.Contains("AchievementCell(Clone) (1, 5) sprite=item03", show);
			Assert.Equal(19, show.Split('\n').Count(l => l.Contains("sprite=stamp_standby")));

			string shown = Play.Output(() => Play.Run("click ReturnToMain", "frames 5"));
			// The interstitial shows first and the scene change waits until it ends. After 40
			// frames the old scene is destroyed and the load of Scene/ingame is attempted, and the
			// test expects it to report that it couldn't be loaded.
			Assert.Contains("[Ad] interstitial 2 shown", shown);
			Assert.DoesNotContain("Scene/ingame", shown);
			string after = Play.Output(() => Play.Run("frames 40"));
			Assert.Contains("OnDestroy:Scene/ingame", after);
			Assert.Contains("Scene 'Scene/ingame' couldn't be loaded", after);
		}

		[Fact]
		public void J17_NextAndPrevTurnThePage()
		{
			// 25 earned stamps fill more than one page of 20, so item25 sits on the second page.
			StartStamps(Enumerable.Range(1, 25).ToArray());
			Play.Frames(300);
			Play.Run("click NextPage", "frames 300");
			string second = Play.Show();
			Assert.Equal(20, Cells().Length);
			Assert.Contains("sprite=item25", second);
			Assert.DoesNotContain("sprite=item03", second);
			// The table's last page has no next one, however many stamps are saved.
			Play.Run("click NextPage", "frames 300");
			Assert.Equal(20, Cells().Length);
			Assert.Contains("sprite=item25", Play.Show());
			Play.Run("click PrevPage", "frames 300");
			Assert.Contains("sprite=item03", Play.Show());
		}

		[Fact]
		public void J18_DebugOverlaysShowTasksAndLogAndResetTheSaveData()
		{
			Play.ToMain(false, null, 3);
			// Saves a life and an achievement so the debug reset can be seen to clear them.
			SaveData.Instance.playerData.Add("life", 3);
			SaveData.Instance.achievementData.Add(5, 1);
			SaveData.Instance.Save();
			Play.Frames(2);
			Debug.Log("a line for the log monitor");
			string show = Play.Output(() => Play.Run("frames 1", "show"));
			// The overlay prints memory use, the task count, an entry for each task and the lines
			// from the log.
			Assert.Matches(@"\[gui\] used:\d+/\d+ kb\(", show);
			Assert.Matches(@"\[gui\] number of tasks:\d+", show);
			Assert.Matches(@"\[gui\] task:\w*\(\w+\)\(\d+\)", show);
			Assert.Contains("[gui] a line for the log monitor", show);

			Play.Run("click DebugResetSaveData");
			// Restart shows the reset was saved: life is back to 10 and there are no achievements.
			Play.Restart();
			Assert.Equal(10, SaveData.Instance.playerData["life"]);
			Assert.Empty(SaveData.Instance.achievementData);
		}

		static GameObject Scaled(params System.Type[] components)
		{
			Play.Start("Achievement");
			return new GameObject("Pop", components);
		}

		static float PeakThenRest(GameObject go, out float rest)
		{
			float peak = 0f;
			// Records the largest x scale over 20 frames; the value after the last frame is
			// returned as rest.
			for (int i = 0; i < 20; i++) { Play.Frames(1); peak = Mathf.Max(peak, go.transform.localScale.x); }
			rest = go.transform.localScale.x;
			return peak;
		}

		[Fact]
		public void J19_CellAndDialogPopFromHalfOverOneBackToOneAndButtonsShrinkWhilePressed()
		{
			GameObject cell = Scaled(typeof(ButtonAnimatior), typeof(CellAnimator));
			Assert.Equal(0.5f, cell.transform.localScale.x);
			// The cell starts at 0.5, peaks at 1.2 and settles at 1.
			Assert.Equal(1.2f, PeakThenRest(cell, out float rest), 3);
			Assert.Equal(1f, rest, 3);
			var button = cell.GetComponent<ButtonAnimatior>();
			// Pointer down shrinks the cell to 0.9 in x and y with z kept at 1; pointer up
			// restores it to one.
			button.OnPointerDown(null);
			Assert.Equal(new Vector3(0.9f, 0.9f, 1f), cell.transform.localScale);
			Assert.Contains("Pop (0, 0) scale=(0.9, 0.9, 1)", Play.Show());
			button.OnPointerUp(null);
			Assert.Equal(Vector3.one, cell.transform.localScale);

			GameObject dialog = Scaled(typeof(DialogAnimator));
			Assert.Equal(0.5f, dialog.transform.localScale.x);
			// The dialog starts at 0.5, peaks lower than the cell, at 1.1, and also settles at 1.
			Assert.Equal(1.1f, PeakThenRest(dialog, out rest), 3);
			Assert.Equal(1f, rest, 3);
		}

		[Fact]
		public void J19_NumberTextImageMakesOneDigitObjectPerDigitClampedToItsMax()
		{
			Play.Start("Achievement");
			GameObject[] digits = Enumerable.Range(0, 10).Select(i => new GameObject("digit" + i)).ToArray();
			var number = new GameObject("Number", typeof(NumberTextImage)).GetComponent<NumberTextImage>();
			// Kit.Set returns its target, so the calls chain to set max to 250 and the ten digit
			// templates.
			Host.Kit.Set(Host.Kit.Set(number, "max", 250), "numberImage", digits);
			string Digits() { return string.Join(",", number.transform.Cast<Transform>().Select(t => t.name)); }
			// 205 gives three digit clones in order. 999 is clamped to 250 and -4 to 0; the frame
			// after each later Set lets the previous digit objects be removed before they are
			// counted.
			number.Set(205);
			Assert.Equal("digit2(Clone),digit0(Clone),digit5(Clone)", Digits());
			number.Set(999);
			Play.Frames(1);
			Assert.Equal("digit2(Clone),digit5(Clone),digit0(Clone)", Digits());
			number.Set(-4);
			Play.Frames(1);
			Assert.Equal("digit0(Clone)", Digits());
		}

		[Fact]
		public void J19_ChargeEffectAndGoGoGoShowOnlyWhileBothFlagsAllow()
		{
			Play.Start("Achievement");
			var charge = new GameObject("ChargeEffect", typeof(SpriteRenderer), typeof(ChargeEffect)).GetComponent<ChargeEffect>();
			// The object is shown only while both SetActive and SetActive2 allow it; clearing
			// either one hides it.
			charge.SetActive2(false);
			Assert.False(charge.gameObject.activeSelf);
			charge.SetActive(true);
			Assert.False(charge.gameObject.activeSelf);
			charge.SetActive2(true);
			Assert.True(charge.gameObject.activeSelf);
			charge.SetActive(false);
			Assert.False(charge.gameObject.activeSelf);

			var gogogo = new GameObject("Effect_GoGoGo", typeof(SpriteRenderer), typeof(Effect_GoGoGo)).GetComponent<Effect_GoGoGo>();
			// Effect_GoGoGo works the same way with SetActive1 and SetActive2.
			gogogo.SetActive1(true);
			Assert.False(gogogo.gameObject.activeSelf);
			gogogo.SetActive2(true);
			Assert.True(gogogo.gameObject.activeSelf);
			gogogo.SetActive1(false);
			Assert.False(gogogo.gameObject.activeSelf);
		}
	}
}
