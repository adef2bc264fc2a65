// Tests of the attack and its result: tap, charge, cut-in, rolling enemies, zoom (J5); result, save, post, skill view (J6);
// interstitials, banners and analytics along the way (J8).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Host;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
	/// <summary>
	/// Every test shares one game through Play's static state, so each begins with ToMain, which
	/// makes a fresh data folder and resets objects, the clock and game statics; the assembly
	/// disables parallel runs.
	/// </summary>
	public class AttackTests
	{
		/// <summary>Boot, Title, start as a returning player with `life`; runs past the boot interstitial (always shown here).
		/// The rare warning is kept away, so that each round ends on the result.</summary>
		static string ToMain(int life = 10, int frames = 99)
		{
			// All console output from boot to Main is captured and returned, so J8 can search it
			// for the banner, interstitial and screen lines.
			return Play.Output(() =>
			{
				// The life is written inside the `before` callback, which runs after the Title
				// frames and before StartButton is clicked; Set is then applied to the Main that
				// ToMain returns.
				Play.ToMain(true, () => SaveData.Instance.playerData["life"] = life).Set("reraEnemyGenerateTimePercent", 1000000);
				Play.Frames(frames);
			});
		}

		/// <summary>
		/// Each call makes a fresh snapshot, so an enemy removed since the last call is no longer
		/// in the array.
		/// </summary>
		static Enemy[] Enemies() { return UnityEngine.Object.FindObjectsOfType<Enemy>(); }

		/// <summary>
		/// Looks up the enemy's score_direct column by its name in enemy_master, loading the table
		/// again on every call.
		/// </summary>
		static int ScoreOf(Enemy e) { return new CsvLoader("enemy_master").FindGetDataFromKey<int>("name", e.GetName(), "score_direct"); }

		/// <summary>What one round showed: the charge, the enemies charged, the score popups, hit effects and particle bursts, the camera's size.</summary>
		class Round
		{
			/// <summary>
			/// lifeAfterTap is read one frame after the first tap; charge is read after the second.
			/// </summary>
			public int charge, lifeAfterTap;
			public string cutIn, output = "";
			public List<Enemy> charged = new List<Enemy>();
			/// <summary>
			/// Popups are kept in the order they were first seen, so callers can Skip the first
			/// ones.
			/// </summary>
			public List<string> popups = new List<string>();
			/// <summary>
			/// Sets, because the same effect object is found again on each frame it lives.
			/// </summary>
			public HashSet<HitEffect> hits = new HashSet<HitEffect>();
			public HashSet<ParticleSystem> bursts = new HashSet<ParticleSystem>();
			public float maxSize;
		}

		/// <summary>Waits for an enemy well inside the charge area, taps the play area, taps again once `fix` holds for the
		/// gauge, and runs until `end` (by default: the result shows the skill), calling `each` every frame.</summary>
		static Round Attack(Func<BustUp, bool> fix, Func<bool> end = null, Action<Round> each = null)
		{
			var r = new Round();
			// Waits up to 1500 frames for a charged enemy within 2 units of x = 0; FramesUntil
			// fails the test if none comes.
			Play.FramesUntil(() => Enemies().Any(e => e.isInCharge() && Math.Abs(e.transform.position.x) < 2f), 1500);
			r.output += Play.Output(() => Play.Run("tap 621 500", "frames 1"));
			r.lifeAfterTap = SaveData.Instance.playerData["life"];
			// The gauge exists only after the first tap, so it is looked up here and handed to
			// `fix` on each frame.
			BustUp bust = Play.Find<BustUp>();
			r.output += Play.Output(() =>
			{
				Play.FramesUntil(() => fix(bust), 600);
				Play.Run("tap 621 500", "frames 2");
			});
			// ChargePower is read two frames after the second tap, so it is the fixed value and
			// not one still moving.
			r.charge = bust.ChargePower;
			// This snapshot is what the tests later compare with bursts and popups; enemies
			// charged after this point are not included.
			r.charged = Enemies().Where(e => e.isInCharge()).ToList();
			// The Text component is taken once, and its text is polled on each frame below.
			Text cutIn = ((UnityFont)Play.Find<CutIn>().Get("mTextSkill")).Text;
			var seen = new HashSet<Score>();
			r.output += Play.Output(() => Play.FramesUntil(() =>
			{
				// Only the first non-empty text is kept; later changes to it are ignored.
				if (cutIn.text != "") r.cutIn = r.cutIn ?? cutIn.text;
				// `seen` stops a popup that lives for several frames from being added more than
				// once.
				foreach (Score s in UnityEngine.Object.FindObjectsOfType<Score>())
					if (seen.Add(s)) r.popups.Add(s.Text.text);
				r.hits.UnionWith(UnityEngine.Object.FindObjectsOfType<HitEffect>());
				r.bursts.UnionWith(UnityEngine.Object.FindObjectsOfType<ParticleSystem>().Where(p => p.name.StartsWith("EnemyParticle")));
				r.maxSize = Math.Max(r.maxSize, Camera.main.orthographicSize);
				each?.Invoke(r);
				// With no `end` given, the round ends once the skill view exists; it fails after
				// 3000 frames.
				return (end ?? (() => Play.Find<SkillInfoView>() != null))();
			}, 3000));
			return r;
		}

		static Round Attack(int atLeast) { return Attack(b => b.ChargeText.gameObject.activeInHierarchy && b.ChargePower >= atLeast); }

		[Fact]
		public void J5_ATapSpendsALifeTheSecondFixesTheChargeAndChargedEnemiesRollScoreAndTheCameraZooms()
		{
			ToMain();
			// The seed is set after boot, so the rolls, the charge range and the camera sizes
			// below repeat on every run.
			UnityEngine.Random.InitState(3);
			Round r = Attack(50);
			Assert.Equal(9, r.lifeAfterTap);
			Assert.Contains("action=施行", r.output);
			Assert.Contains("[Sound] play bgm_Skill", r.output);
			Assert.InRange(r.charge, 50, 58);
			Assert.Equal(new SkillSchemaContainer().GetSchema(r.charge).SkillName, r.cutIn);
			Assert.NotEmpty(r.charged);
			foreach (Enemy e in r.charged) Assert.Contains("" + ScoreOf(e), r.popups);
			Assert.Equal(r.charged.Count, r.bursts.Count);
			// The popups added together must match the score the result screen holds.
			Assert.Equal(r.popups.Sum(int.Parse), (int)Play.Find<ScreenResult>().Get("mCurrentScore"));
			Assert.Equal(18f, r.maxSize);
			Assert.Equal(11f, Camera.main.orthographicSize);
		}

		[Fact]
		public void J5_WithNoLifeATapStartsNothing()
		{
			ToMain(0);
			// Waits 200 frames before tapping, as Attack would wait for an enemy, then gives the
			// tap 60 frames to start something.
			string output = Play.Output(() => Play.Run("frames 200", "tap 621 500", "frames 60"));
			Assert.DoesNotContain("施行", output);
			// The gauge stays at its starting height because no attack began.
			Assert.Equal(-25f, Play.Find<BustUp>().transform.position.y);
			Assert.Equal(0, SaveData.Instance.playerData["life"]);
		}

		[Fact]
		public void J5_ARollingEnemyKnocksAWalkingOneItTouchesWhichRollsHitsThePlayAreaAndScoresToo()
		{
			ToMain();
			UnityEngine.Random.InitState(3);
			Enemy walker = null;
			bool placed = false;
			// Once a charged enemy rolls, a new pair spawns; one of them, walking, is put where the roller is.
			Round r = Attack(b => b.ChargeText.gameObject.activeInHierarchy && b.ChargePower >= 50, null, round =>
			{
				// Takes the first enemy from the charged snapshot that is not null and is rolling.
				Enemy roller = round.charged.FirstOrDefault(e => e != null && e.isRolling());
				// Once the walker has been placed, later frames do nothing.
				if (roller == null || placed) return;
				if (walker == null)
				{
					// Calls the private GenerateEnemy by reflection and takes the last enemy found
					// as the new one.
					typeof(Main).GetMethod("GenerateEnemy", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Play.Find<Main>(), null);
					walker = Enemies().Last();
				}
				else if (walker.transform.Find("walk").gameObject.activeSelf)
				{
					// The walker is moved onto the roller only after its walk child is active, and
					// only once.
					walker.transform.position = roller.transform.position;
					placed = true;
				}
			});
			Assert.True(placed);
			Assert.Contains("[Sound] play se_Collision1", r.output);
			Assert.True(r.hits.Count >= 3); // one at each side of the knock, one when the knocked enemy falls back onto the play area
			Assert.True(r.popups.Count > r.charged.Count);
			// The walker's score must be among the popups after the first charged.Count ones.
			Assert.Contains("" + ScoreOf(walker), r.popups.Skip(r.charged.Count));
		}

		[Fact]
		public void J6_TheResultAddsTheScoreRaisesTheHighScoreSavesPostsRecordsTheSkillAndClosingAdsThenANewRound()
		{
			ToMain();
			UnityEngine.Random.InitState(5);
			// A score of 500 and a high score of 1 mean that any positive round raises the high
			// score, and the new total is checked as 500 + score.
			SaveData.Instance.playerData["score"] = 500;
			SaveData.Instance.playerData["highscore"] = 1;
			Play.Find<AdfurikunController>().Set("returnResultToMain", 100);
			// Clicked before the round; the result is later expected to print a GPG ReportScore
			// line.
			Play.Run("click RankingButton", "frames 2");
			Round r = Attack(30);
			// One more frame is run after the skill view appears, and its output is kept as well.
			r.output += Play.Output(() => Play.Frames(1));
			int score = r.popups.Sum(int.Parse);
			Assert.Equal(500 + score, SaveData.Instance.playerData["score"]);
			Assert.Equal(score, SaveData.Instance.playerData["highscore"]);
			Assert.Contains("[Sound] play se_HighScore", r.output);
			Assert.Contains("[GPG] ReportScore " + score + " to ", r.output);
			Assert.Contains("[GA] screen Result", r.output);
			Assert.Contains("category=必殺技 action=回収 label=" + r.cutIn + " value=" + r.charge, r.output);
			Assert.Equal(1, SaveData.Instance.skillData[r.charge]);
			SkillInfoView view = Play.Find<SkillInfoView>();
			Assert.Equal(r.cutIn, ((Text)view.Get("nameText")).text);
			// Each digit child's name has its digit at index 5; joined in order, these must spell
			// the score.
			Assert.Equal("" + score, string.Concat(((NumberTextImage)view.Get("scoreText")).transform.Cast<Transform>().Select(d => d.name[5])));
			string show = Play.Show();
			Assert.Contains("sprite=skill" + r.charge + "\n", show);
			Assert.Contains("sprite=comment" + r.charge + "\n", show);

			string output = Play.Output(() => Play.Run("click SkillBackButton", "frames 10"));
			Assert.Contains("[Ad] interstitial 0 shown", output);
			Assert.NotNull(Play.Find<ScreenResult>());
			// Thirty more frames let the interstitial close; then the result has gone and Main's
			// screen, music and Life are back.
			output = Play.Output(() => Play.Frames(30));
			Assert.Contains("[Ad] interstitial 0 closed", output);
			Assert.Null(Play.Find<ScreenResult>());
			Assert.Contains("[GA] screen Main", output);
			Assert.Contains("[Sound] play bgm_Main", output);
			Assert.True(GameObject.Find("Life").activeInHierarchy);
			// Restart reads the saved prefs again, so the score and the skill count must have been
			// saved.
			Play.Restart();
			Assert.Equal(500 + score, SaveData.Instance.playerData["score"]);
			Assert.Equal(1, SaveData.Instance.skillData[r.charge]);
		}

		[Fact]
		public void J6_AChargeOfZeroShowsSukaAndGoesStraightToTheAdWithoutASkill()
		{
			ToMain();
			Play.Find<AdfurikunController>().Set("returnResultToMain", 100);
			bool shown = false;
			int after = 0;
			// One frame after the balloon goes, so that the tap lands on the gauge's first frame, when the ring is whole.
			Round r = Attack(b =>
			{
				// `shown` becomes true on the first frame the balloon is active; `after` counts
				// the frames after it is hidden.
				if (((GameObject)b.Get("message")).activeSelf) shown = true;
				else if (shown) after++;
				return after >= 2;
			}, () => Play.Find<ScreenResult>() != null);
			Assert.Equal(0, r.charge);
			Assert.Equal("スカ", r.cutIn);
			Assert.Empty(r.popups);
			Assert.Contains("[Ad] interstitial 0 shown", Play.Output(() => Play.Frames(2)));
			Assert.Null(Play.Find<SkillInfoView>());
			Assert.Empty(SaveData.Instance.skillData);
			Assert.Equal(0, SaveData.Instance.playerData["score"]);
			Play.Frames(30);
			Assert.Null(Play.Find<ScreenResult>());
		}

		[Fact]
		public void J6_AnEqualScoreIsNoNewHighScore()
		{
			ToMain();
			// The loop first uses 300, equal to the high score, then 301, one above it.
			SaveData.Instance.playerData["highscore"] = 300;
			foreach (int score in new[] { 300, 301 })
			{
				ScreenResult result = Util.CreateInstance("Screen/ScreenResult").master.GetComponent<ScreenResult>();
				result.SetScore(score);
				// An empty list of enemies and one frame are enough for the result to judge the
				// high score and add to the total.
				string output = Play.Output(() => { result.SetDestoryEnemys(new ArrayList()); Play.Frames(1); });
				Assert.Equal(score == 301, output.Contains("se_HighScore"));
				Assert.Equal(score, SaveData.Instance.playerData["highscore"]);
			}
			// Fresh data starts at 0, so the two results add up to 300 + 301 = 601.
			Assert.Equal(601, SaveData.Instance.playerData["score"]);
		}

		[Fact]
		public void J8_BannersShowAtStartAndTheBootInterstitialHoldsTheGameUntilItCloses()
		{
			string output = ToMain(frames: 70);
			Assert.Contains("[Ad] banner 0 shown", output);
			Assert.Contains("[Ad] banner 1 shown", output);
			Assert.Contains("[GA] screen Main", output);
			Assert.Contains("[Ad] interstitial 0 shown", output);
			// No enemy spawns while the boot interstitial is open.
			Assert.Empty(Enemies());
			output = Play.Output(() => Play.Frames(30));
			int closed = output.IndexOf("[Ad] interstitial 0 closed");
			// The close line has to come before bootInterstitialIsOver in the output.
			Assert.True(closed >= 0 && output.IndexOf("bootInterstitialIsOver") > closed);
			Play.FramesUntil(() => Enemies().Length > 0, 200);
		}
	}
}
