// The host's prefabs for the rare item: Screen/ResultAchievement (the achievement result with its share buttons) and
// ScreenMovie (the reward video that grants lives, with the ItemResultDialog prefab).
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;

namespace Host
{
	public static partial class Scenes
	{
		static partial void RegisterRarePrefabs()
		{
			Engine.RegisterPrefab("Prefabs/Screen/ResultAchievement", ResultAchievement);
			Engine.RegisterPrefab("Prefabs/ScreenMovie", () => MovieScreen<ScreenMovie>("ScreenMovie", "MovieBackButton", "MoviePlayButton"));
		}

		/// <summary>Title and text (UnityFont on a Text), icon and comment images, the back button (hidden in Awake) and the four share buttons.</summary>
		static GameObject ResultAchievement()
		{
			GameObject root = Canvas("ResultAchievement");
			ScreenAchievement screen = root.AddComponent<ScreenAchievement>();
			Button back = Kit.Button("AchievementBackButton", root.transform);
			screen.Set("mIcon", Kit.Obj("Icon", root, typeof(RectTransform), typeof(Image)).GetComponent<Image>())
				.Set("brivivioImage", Kit.Obj("Comment", root, typeof(RectTransform), typeof(Image)).GetComponent<Image>())
				.Set("mTextIcon", Kit.Text("Title", root.transform).gameObject.AddComponent<UnityFont>())
				.Set("mText", Kit.Text("Text", root.transform).gameObject.AddComponent<UnityFont>())
				.Set("backButton", back)
				.Set("backButtonObj", back.gameObject)
				.Set("TwitterOpenButton", Kit.Button("TwitterOpenButton", root.transform))
				.Set("LineOpenButton", Kit.Button("LineOpenButton", root.transform))
				.Set("TumblrOpenButton", Kit.Button("TumblrOpenButton", root.transform))
				.Set("moreOpenButton", Kit.Button("MoreOpenButton", root.transform));
			return root;
		}
	}
}
