// The host's main scene (Manager with Main, the hero, bust-up gauge, cut-in, life panel, navigator, effects, spawn points,
// play area, ad and store objects) and the prefabs it spawns: Enemys/Enemy01..04, Enemys/Enemy10, TextScore,
// EnemyParticle, Particle, Effect/Hit1, Effect/Hit2.
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;

namespace Host
{
	public static partial class Scenes
	{
		// The camera's size at rest (Main's zoom formulas take 11 as the resting size); the UI canvas maps 2208 px to its height.
		const float MainCameraSize = 11f;

		static partial void RegisterMainPrefabs()
		{
			foreach (string name in new[] { "Enemy01", "Enemy02", "Enemy03", "Enemy04" })
				Engine.RegisterPrefab("Prefabs/Enemys/" + name, () => EnemyPrefab(name, EnemyType.NORMAL));
			Engine.RegisterPrefab("Prefabs/Enemys/Enemy10", () => EnemyPrefab("Enemy10", EnemyType.RAREITEM));
			Engine.RegisterPrefab("Prefabs/TextScore", TextScorePrefab);
			Engine.RegisterPrefab("Prefabs/EnemyParticle", () => ParticlePrefab("EnemyParticle", null));
			Engine.RegisterPrefab("Prefabs/Particle", () => ParticlePrefab("Particle", typeof(Particle)));
			Engine.RegisterPrefab("Prefabs/Effect/Hit1", () => HitPrefab("Hit1"));
			Engine.RegisterPrefab("Prefabs/Effect/Hit2", () => HitPrefab("Hit2"));
		}

		/// <summary>Root with Enemy, a kinematic body and its collider (tag Enemy); children walk (Animator), crash and roll.</summary>
		static GameObject EnemyPrefab(string name, EnemyType type)
		{
			GameObject root = Kit.Obj(name, (Transform)null, typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(Enemy));
			root.tag = "Enemy";
			root.GetComponent<Rigidbody2D>().isKinematic = true;
			foreach (string part in new[] { "walk", "crash", "roll" })
				Kit.Obj(part, root, typeof(SpriteRenderer)).GetComponent<SpriteRenderer>().sprite = Kit.Sprite(name + "_" + part);
			root.transform.Find("walk").gameObject.AddComponent<Animator>();
			Enemy enemy = root.GetComponent<Enemy>();
			enemy.enemyType = type;
			if (type == EnemyType.RAREITEM) enemy.Set("effectReraAppeal", Kit.Obj("effectReraAppeal", root, typeof(SpriteRenderer)));
			return root;
		}

		static GameObject TextScorePrefab()
		{
			GameObject go = Kit.Text("TextScore", null).gameObject;
			go.AddComponent<Score>();
			return go;
		}

		static GameObject ParticlePrefab(string name, System.Type script)
		{
			GameObject go = Kit.Obj(name, (Transform)null, typeof(ParticleSystem));
			go.GetComponent<ParticleSystem>().duration = 1f;
			if (script != null) go.AddComponent(script);
			return go;
		}

		static GameObject HitPrefab(string name)
		{
			GameObject go = Kit.Obj(name, (Transform)null, typeof(SpriteRenderer), typeof(HitEffect));
			go.GetComponent<SpriteRenderer>().sprite = Kit.Sprite("effect_" + name.ToLowerInvariant());
			return go;
		}

		static UnityFont Font(string name, Transform parent, string text = "")
		{
			return Kit.Text(name, parent, text).gameObject.AddComponent<UnityFont>();
		}

		static GameObject SpriteObj(string name, Transform parent, string sprite, params System.Type[] components)
		{
			GameObject go = Kit.Obj(name, parent, components);
			SpriteRenderer r = go.GetComponent<SpriteRenderer>() ?? go.AddComponent<SpriteRenderer>();
			r.sprite = Kit.Sprite(sprite);
			return go;
		}

		/// <summary>
		/// An Animator on the integer "State": a clipless entry state "null" (GameObjectExt.AnimatorSetState plays it, then the
		/// transition for the value set runs), and one state per value, its clip scaling the object by the curves given.
		/// </summary>
		static RuntimeAnimatorController StateAnimator(string name, params AnimationClip[] clips)
		{
			var controller = new RuntimeAnimatorController { name = name };
			controller.AddState("null", null);
			for (int i = 0; i < clips.Length; i++)
			{
				if (clips[i] == null) continue;
				controller.AddState(clips[i].name, clips[i]);
				controller.AddTransition("null", "State", i, clips[i].name);
			}
			return controller;
		}

		static AnimationClip ScaleClip(string name, float seconds, WrapMode wrap, string endEvent, AnimationCurve x, AnimationCurve y)
		{
			var clip = new AnimationClip { name = name, wrapMode = wrap };
			if (x != null) clip.SetCurve("", typeof(Transform), "localScale.x", x);
			clip.SetCurve("", typeof(Transform), "localScale.y", y);
			clip.AddEvent(new AnimationEvent { time = seconds, functionName = endEvent });
			return clip;
		}

		/// <summary>The hero's states 0 (no life), 1 (idle, ready) and 2 (attack): a breathing scale, AnimationEnd at each end.</summary>
		static RuntimeAnimatorController MainCharAnimator()
		{
			AnimationClip[] clips = new AnimationClip[3];
			for (int i = 0; i < 3; i++)
				clips[i] = ScaleClip("MainChar" + i, 1f, i == 2 ? WrapMode.Once : WrapMode.Loop, "AnimationEnd", null,
					new AnimationCurve(new Keyframe(0f, 1f), new Keyframe(0.5f, 1.05f), new Keyframe(1f, 1f)));
			return StateAnimator("MainChar", clips);
		}

		/// <summary>The charge ring (State 1): its scale shrinks from 1 to 0 over 4 s and loops, AnimationEnd at each end.</summary>
		static RuntimeAnimatorController ChargeRingAnimator()
		{
			AnimationClip clip = ScaleClip("ChargeRing", 4f, WrapMode.Loop, "AnimationEnd",
				AnimationCurve.Linear(0f, 1f, 4f, 0f), AnimationCurve.Linear(0f, 1f, 4f, 0f));
			return StateAnimator("ChargeRing", null, clip);
		}

		static partial void MainScene()
		{
			GameObject cam = Camera();
			cam.GetComponent<Camera>().orthographicSize = MainCameraSize;

			// Ads, store and screenshots. AdfurikunUtility rides under the banner manager, which stays across scene loads.
			GameObject banner = Kit.Obj("AdFullyBanner", (Transform)null, typeof(BannerManagerScript));
			Kit.Obj("AdfurikunUtility", banner, typeof(AdfurikunUtility));
			Kit.Obj("AdfurikunController", (Transform)null, typeof(AdfurikunController)).GetComponent<AdfurikunController>()
				.Set("returnResultToMain", 50).Set("returnAchievementToMain", 50).Set("returnItemToMain", 50)
				.Set("returnOptionToMain", 50).Set("returnHelpToMain", 50).Set("achievementPageChange", 30).Set("boot", 100);
			GameObject video = Kit.Obj("AdFullyVideo", (Transform)null, typeof(AdfurikunMovieRewardUtility), typeof(RewardVideoManagerScript));
			video.GetComponent<RewardVideoManagerScript>().Set("m_AdfuriUtilityScript", video.GetComponent<AdfurikunMovieRewardUtility>());
			Kit.Obj("ProductStore", (Transform)null, typeof(ProductStore));
			Kit.Obj("ScreenShotManager", (Transform)null, typeof(ScreenShotManager)).GetComponent<ScreenShotManager>()
				.Set("camera", cam.GetComponent<Camera>());

			// Where enemies walk: from each spawn point to its mirror across x = 0, through the charge area.
			Kit.Obj("EnemyParent", (Transform)null).At(0f, 0f);
			GameObject spawn1 = Kit.Obj("Spawnpoint1", (Transform)null).At(-8f, -5f);
			GameObject spawn2 = Kit.Obj("Spawnpoint2", (Transform)null).At(8f, -7f);
			GameObject ground = Kit.Obj("PlayGround", (Transform)null, typeof(BoxCollider2D)).At(0f, -5.5f);
			ground.tag = "PlayGround";
			ground.GetComponent<BoxCollider2D>().isTrigger = true;
			// Wider than the zoomed-out view, so that enemies knocked up and out of it fall back in (Hit1/Hit2 effects).
			ground.GetComponent<BoxCollider2D>().size = new Vector2(40f, 11f);
			GameObject charge = Kit.Obj("Charge", (Transform)null, typeof(BoxCollider2D)).At(0f, -6f);
			charge.tag = "Charge";
			charge.GetComponent<BoxCollider2D>().isTrigger = true;
			charge.GetComponent<BoxCollider2D>().size = new Vector2(6f, 4f);
			Kit.Obj("SkillLayer", (Transform)null, typeof(SkillLayer));

			// The hero and its growing spear (ChargeEffect first: MainChar's Awake looks it up and hides it).
			GameObject spear = SpriteObj("ChargeEffect", null, "charge_effect", typeof(ChargeEffect)).At(0f, 0.5f);
			spear.transform.localScale = new Vector3(1.2f, 1.2f, 1f);
			GameObject hero = SpriteObj("MainChar", null, "mainchar_0", typeof(Animator), typeof(MainChar)).At(0f, 0.5f);
			hero.GetComponent<Animator>().runtimeAnimatorController = MainCharAnimator();
			hero.GetComponent<MainChar>().Set("spriteRenderer", hero.GetComponent<SpriteRenderer>()).Set("sprite", Kit.Sprites("mainchar_", 3));

			// The bust-up with its charge ring (Animator, sound), the charge text and the speech balloon; it rises from y -25.
			GameObject bust = SpriteObj("BustUp", null, "bustup", typeof(BustUp), typeof(BustUpAnimator)).At(0f, -25f);
			GameObject ring = SpriteObj("ChargeRing", bust.transform, "charge_ring", typeof(Animator), typeof(AudioSource), typeof(ChargeRing)).At(0f, 3f);
			ring.GetComponent<Animator>().runtimeAnimatorController = ChargeRingAnimator();
			ring.GetComponent<ChargeRing>().Set("audioSource", ring.GetComponent<AudioSource>());
			bust.GetComponent<BustUp>()
				.Set("mChargeRing", ring.GetComponent<ChargeRing>())
				.Set("mTextCharge", Font("ChargeText", bust.transform, "0 %"))
				.Set("bustUpAnimator", bust.GetComponent<BustUpAnimator>())
				.Set("message", SpriteObj("Message", bust.transform, "bustup_message").At(2f, 6f));
			bust.transform.Find("Message").gameObject.SetActive(false);
			bust.GetComponent<BustUpAnimator>().Set("bustUp", bust.GetComponent<BustUp>());

			// The cut-in banner slides from x 15 to 0 with the skill's name.
			GameObject cutIn = SpriteObj("CutIn", null, "cutin", typeof(CutIn)).At(15f, 2f);
			cutIn.GetComponent<CutIn>().Set("mTextSkill", Font("SkillText", cutIn.transform));

			GameObject gogogo = SpriteObj("Effect_GoGoGo", null, "gogogo_0", typeof(Effect_GoGoGo)).At(0f, 5f);
			gogogo.GetComponent<Effect_GoGoGo>().Set("anime", Kit.Sprites("gogogo_", 2)).Set("image", gogogo.GetComponent<SpriteRenderer>());
			GameObject warning = SpriteObj("WaringEffect", null, "warning_0", typeof(WaringEffect)).At(-25f, 3.5f);
			warning.GetComponent<WaringEffect>().Set("anime", Kit.Sprites("warning_", 2)).Set("image", warning.GetComponent<SpriteRenderer>())
				.Set("effect_GoGoGo", gogogo.GetComponent<Effect_GoGoGo>());
			GameObject dogoon = SpriteObj("effectDogoon", null, "effect_dogoon").At(0f, 0f);
			dogoon.SetActive(false);

			// The UI canvas, as a camera canvas: 1242x2208 px over the camera's view (score popups are placed in world units).
			GameObject canvas = Canvas("GameCanvas");
			((RectTransform)canvas.transform).sizeDelta = new Vector2(1242f, 2208f);
			canvas.transform.localScale = Vector3.one * (MainCameraSize * 2f / 2208f);

			GameObject life = Kit.Obj("Life", canvas, typeof(RectTransform), typeof(Life)).At(-300f, 950f);
			GameObject gauge = Kit.Obj("Gauge", life, typeof(RectTransform), typeof(Image)).At(0f, -40f);
			Button lifeMovie = Kit.Button("LifeMovieButton", life.transform);
			lifeMovie.gameObject.At(250f, 0f);
			Sprite[] lifeMovieImages = Kit.Sprites("life_movie_", 4);
			lifeMovie.GetComponent<Image>().sprite = lifeMovieImages[0];
			life.GetComponent<Life>()
				.Set("mSpriteFontLifeNumber", Font("LifeNumber", life.transform))
				.Set("mSpriteFontLifeTimeM", Font("LifeTimeM", life.transform))
				.Set("mSpriteFontLifeTimeS", Font("LifeTimeS", life.transform))
				.Set("effect_Gogogo", gogogo.GetComponent<Effect_GoGoGo>())
				.Set("chargeEffect", spear.GetComponent<ChargeEffect>())
				.Set("_gauge_object", gauge);
			life.transform.Find("LifeTimeM").gameObject.At(-60f, -80f);
			life.transform.Find("LifeTimeS").gameObject.At(0f, -80f);

			GameObject naviBG = Kit.Obj("NaviTextBG", canvas, typeof(RectTransform), typeof(Image)).At(0f, 650f);
			GameObject navi = Kit.Obj("Navigator", canvas, typeof(RectTransform), typeof(Navigator)).At(0f, 650f);
			navi.GetComponent<Navigator>()
				.Set("waku", Font("NaviMessage", navi.transform))
				.Set("icon", Kit.Obj("NaviIcon", navi, typeof(RectTransform), typeof(Image)).At(-450f, 0f).GetComponent<Image>());

			GameObject buttons = Kit.Obj("ButtonList", canvas, typeof(RectTransform)).At(0f, -1000f);
			GameObject manager = Kit.Obj("Manager", (Transform)null, typeof(Main));
			Main main = manager.GetComponent<Main>();
			string[] handlers = { "onClickToItemMain", "onClickToAchievementMain", "onClickToRankingMain", "onClickToHelpMain", "onClickToOptionMain" };
			string[] names = { "ItemButton", "AchievementButton", "RankingButton", "HelpButton", "OptionButton" };
			for (int i = 0; i < handlers.Length; i++)
				Kit.Button(names[i], buttons.transform, main, handlers[i]).gameObject.At(-500f + 250f * i, 0f);

			main.Set("mSpawnpoint1", spawn1).Set("mSpawnpoint2", spawn2)
				.Set("mBustup", bust.GetComponent<BustUp>())
				.Set("mMainchar", hero.GetComponent<MainChar>())
				.Set("mCutIn", cutIn.GetComponent<CutIn>())
				.Set("mLife", life)
				.Set("mNavi", navi.GetComponent<Navigator>())
				.Set("buttonList", buttons)
				.Set("naviTextBG", naviBG)
				.Set("effectGogogo", gogogo.GetComponent<Effect_GoGoGo>())
				.Set("waringEffect", warning.GetComponent<WaringEffect>())
				.Set("lifeAddMovie", lifeMovie.GetComponent<Image>())
				.Set("lifeAddMovieButton", lifeMovie)
				.Set("lifeAddMovieImage", lifeMovieImages)
				.Set("enemyGenerateTimeMin", 60)
				.Set("enemyGenerateTimeMax", 180)
				.Set("reraEnemyGenerateTimePercent", 10)
				.Set("mChargeEffect", spear.GetComponent<ChargeEffect>())
				.Set("effectDogoon", dogoon)
				.Set("canvas", (RectTransform)canvas.transform)
				.Set("mScreenMoviePrefab", Resources.Load<GameObject>("Prefabs/ScreenMovie"))
				.Set("mScreenMovie2Prefab", Resources.Load<GameObject>("Prefabs/ScreenMovie2"))
				.AchievementPercent = 50;
			DebugOverlays(canvas.transform);
		}
	}
}
