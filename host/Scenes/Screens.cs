// The host's prefabs for the option, help and life-refill screens: Screen/ScreenOption, Screen/ScreenHelp, ScreenMovie2.
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;

namespace Host
{
	public static partial class Scenes
	{
		static partial void RegisterScreenPrefabs()
		{
			Engine.RegisterPrefab("Prefabs/Screen/ScreenOption", ScreenOption);
			Engine.RegisterPrefab("Prefabs/Screen/ScreenHelp", ScreenHelp);
			Engine.RegisterPrefab("Prefabs/ScreenMovie2", () => MovieScreen<ScreenMovie2>("ScreenMovie2", "Movie2BackButton", "Movie2MovieButton"));
		}

		/// <summary>Sound toggle (on/off sprites, on by default), return, terms and privacy buttons; the controller wires them in Awake.</summary>
		static GameObject ScreenOption()
		{
			GameObject root = Canvas("ScreenOption");
			GameObject toggle = Kit.Obj("SoundToggle", root, typeof(RectTransform), typeof(Image), typeof(ToggleButton));
			toggle.GetComponent<ToggleButton>()
				.Set("onImage", Kit.Sprite("option_sound_on"))
				.Set("offImage", Kit.Sprite("option_sound_off"))
				.Set("value", true)
				.targetGraphic = toggle.GetComponent<Image>();
			root.AddComponent<ScreenOptionController>()
				.Set("soundToggle", toggle.GetComponent<ToggleButton>())
				.Set("returnButton", Kit.Button("OptionReturnButton", root.transform))
				.Set("kiyakuButton", Kit.Button("TermsButton", root.transform))
				.Set("ppButton", Kit.Button("PrivacyButton", root.transform));
			return root;
		}

		/// <summary>Help pages shown, story pages hidden; the story button calls onStoryView, the back button is wired in Awake.</summary>
		static GameObject ScreenHelp()
		{
			GameObject root = Canvas("ScreenHelp");
			ScreenHelpController help = root.AddComponent<ScreenHelpController>();
			GameObject[] helpObjects = new GameObject[2];
			GameObject[] storyObjects = new GameObject[2];
			for (int i = 0; i < 2; i++)
			{
				helpObjects[i] = Kit.Obj("Help" + (i + 1), root, typeof(RectTransform), typeof(Image));
				helpObjects[i].GetComponent<Image>().sprite = Kit.Sprite("help_" + (i + 1));
				storyObjects[i] = Kit.Obj("Story" + (i + 1), root, typeof(RectTransform), typeof(Image));
				storyObjects[i].GetComponent<Image>().sprite = Kit.Sprite("story_" + (i + 1));
				storyObjects[i].SetActive(false);
			}
			help.Set("helpObjects", helpObjects)
				.Set("storyObjects", storyObjects)
				.Set("stroyButton", Kit.Button("StoryButton", root.transform, help, "onStoryView").gameObject)
				.Set("backButton", Kit.Button("HelpBackButton", root.transform));
			return root;
		}

		/// <summary>A reward-video screen (ScreenMovie, ScreenMovie2): close and movie buttons (wired in Start) and the result dialog prefab.</summary>
		internal static GameObject MovieScreen<T>(string name, string backButton, string movieButton) where T : Component
		{
			GameObject root = Canvas(name);
			GameObject dialog = Resources.Load<GameObject>("Prefabs/ItemResultDialog");
			root.AddComponent<T>()
				.Set("backButton", Kit.Button(backButton, root.transform))
				.Set("movieButton", Kit.Button(movieButton, root.transform))
				.Set("itemResultDialogPrefab", dialog == null ? null : dialog.GetComponent<Item.ItemResultDialog>());
			return root;
		}
	}
}
