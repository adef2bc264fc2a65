// The host's scene and prefab registry: the names the scripts load (scenes TORTELIO, Title, main; prefabs under "Prefabs/").
using System;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;

namespace Host
{
	public static partial class Scenes
	{
		/// <summary>
		/// This runs before any of these names is looked up. The partial methods add each area's
		/// prefabs and scenes in that order, and a partial method that no file implements compiles
		/// away, so its call does nothing.
		/// </summary>
		public static void Register()
		{
			Engine.RegisterScene("TORTELIO", Boot);
			Engine.RegisterScene("Title", Title);
			// The lambda is needed because C# cannot make a delegate straight from a partial
			// method that has no implementation. With it, this line compiles whether or not some
			// file implements MainScene.
			Engine.RegisterScene("main", () => MainScene());
			Engine.RegisterPrefab("Prefabs/Sound", SoundPrefab);
			RegisterMainPrefabs();
			RegisterResultPrefabs();
			RegisterRarePrefabs();
			RegisterItemPrefabs();
			RegisterCollectionPrefabs();
			RegisterScreenPrefabs();
			RegisterRestScenes();
		}

		// Each area of the game registers its own prefabs (and scenes) in its own file.
		static partial void RegisterMainPrefabs();
		static partial void RegisterResultPrefabs();
		static partial void RegisterRarePrefabs();
		static partial void RegisterItemPrefabs();
		static partial void RegisterCollectionPrefabs();
		static partial void RegisterScreenPrefabs();
		static partial void RegisterRestScenes();

		static partial void MainScene();

		static GameObject Camera()
		{
			// The camera is a root object placed at x 0, y 0.
			GameObject cam = Kit.Obj("Main Camera", (Transform)null, typeof(Camera), typeof(MainCamera), typeof(AudioListener)).At(0f, 0f);
			// Camera.main finds a camera by this tag.
			cam.tag = "MainCamera";
			cam.GetComponent<Camera>().orthographic = true;
			// An orthographic size is half the view's height, so 10 shows 20 world units from
			// bottom to top.
			cam.GetComponent<Camera>().orthographicSize = 10f;
			return cam;
		}

		/// <summary>
		/// This makes a root object with no parent. Screens pass their own name, so each prefab
		/// root is a Canvas named after its screen.
		/// </summary>
		static GameObject Canvas(string name = "Canvas")
		{
			return Kit.Obj(name, (Transform)null, typeof(RectTransform), typeof(Canvas));
		}

		/// <summary>An SE or BGM object: Sound with its AudioSource.</summary>
		static GameObject SoundPrefab()
		{
			GameObject go = Kit.Obj("Sound", (Transform)null, typeof(AudioSource), typeof(Sound));
			// Sound is given the AudioSource on its own object.
			go.GetComponent<Sound>().Set("audioSource", go.GetComponent<AudioSource>());
			return go;
		}

		/// <summary>SoundManager with GoogleAnalyticsAgent and GoogleAnalyticsV3 on its object (it stays across loads).</summary>
		static void SoundManagerObject()
		{
			GameObject go = Kit.Obj("SoundManager", (Transform)null, typeof(AudioSource), typeof(SoundManager), typeof(GoogleAnalyticsAgent));
			// Only this manager's own source loops; each Sound object made from the prefab keeps
			// the AudioSource default.
			go.GetComponent<AudioSource>().loop = true;
			// Enum.GetNames lists names in value order, so each list keeps the order of its enum.
			// For example, the enum's second name X becomes the clip "bgm_X" at index 1.
			go.GetComponent<SoundManager>()
				.Set("audioSource", go.GetComponent<AudioSource>())
				.Set("bgmList", Array.ConvertAll(Enum.GetNames(typeof(SoundManager.BGMID)), n => Kit.Clip("bgm_" + n, 60f)))
				.Set("seList", Array.ConvertAll(Enum.GetNames(typeof(SoundManager.SEID)), n => Kit.Clip("se_" + n, 0.5f)))
				.Set("sound", Resources.Load<GameObject>("Prefabs/Sound"));
		}

		/// <summary>
		/// Only the boot scene builds the SoundManager object; Title builds a camera and canvas but
		/// no manager.
		/// </summary>
		static void Boot()
		{
			Camera();
			SoundManagerObject();
			GameObject canvas = Canvas();
			GameObject splash = Kit.Obj("TORTELIOScene", canvas, typeof(RectTransform), typeof(Image));
			splash.GetComponent<Image>().sprite = Kit.Sprite("tortelio_logo");
			splash.AddComponent<TORTELIOScene>().Set("image", splash.GetComponent<Image>());
		}

		static void Title()
		{
			Camera();
			GameObject canvas = Canvas();
			// The three buttons are children of the TitleScene object. The blinking image below is
			// a sibling under the canvas, not a child of it.
			GameObject title = Kit.Obj("TitleScene", canvas, typeof(RectTransform));
			title.AddComponent<TitleScene>()
				.Set("nextSceneButton", Kit.Button("StartButton", title.transform))
				.Set("reviewButton", Kit.Button("ReviewButton", title.transform))
				.Set("resetButton", Kit.Button("ResetButton", title.transform));
			GameObject blink = Kit.Obj("FadeAnimatior", canvas, typeof(RectTransform), typeof(Image));
			blink.GetComponent<Image>().sprite = Kit.Sprite("tap_to_start");
			blink.AddComponent<FadeAnimatior>().Set("image", blink.GetComponent<Image>());
		}
	}
}
