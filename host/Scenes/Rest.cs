// The stamp screen's scene ("Achievement": AchievementMain, its cell prefab and buttons) and the main scene's debug overlays.
using UnityEngine;
using UnityEngine.StandIn;

namespace Host
{
	public static partial class Scenes
	{
		static partial void RegisterRestScenes()
		{
			Engine.RegisterScene("Achievement", StampScene);
			Engine.RegisterPrefab("Prefabs/AchievementCell", AchievementCellPrefab);
		}

		/// <summary>A stamp: AchievementCell on a SpriteRenderer, showing the standby sprite until an earned stamp replaces it.</summary>
		static GameObject AchievementCellPrefab()
		{
			GameObject go = Kit.Obj("AchievementCell", (Transform)null, typeof(SpriteRenderer), typeof(AchievementCell));
			go.GetComponent<AchievementCell>().StandbySprite = Kit.Sprite("stamp_standby");
			return go;
		}

		/// <summary>AchievementMain with its 20 slots (pos1..pos20, 4 by 5), the page and return buttons, and the banner objects.</summary>
		static void StampScene()
		{
			Camera();
			GameObject main = Kit.Obj("AchievementMain", (Transform)null, typeof(AchievementMain));
			for (int i = 0; i < 20; i++)
				Kit.Obj("pos" + (i + 1), main).At(-3f + 2f * (i % 4), 5f - 2f * (i / 4));
			GameObject canvas = Canvas();
			AchievementMain stamps = main.GetComponent<AchievementMain>();
			Kit.Button("PrevPage", canvas.transform, stamps, "onPrevPage");
			Kit.Button("NextPage", canvas.transform, stamps, "onNextPage");
			Kit.Button("ReturnToMain", canvas.transform, stamps, "onClickReturnToMain");
			Kit.Obj("AdFullyBanner", (Transform)null, typeof(BannerManagerScript));
			Kit.Obj("AdfurikunUtility", (Transform)null, typeof(AdfurikunUtility));
		}

		/// <summary>The main scene's debug overlays: TaskMonitor, LogMonitor, and debugMain with its reset button.</summary>
		internal static void DebugOverlays(Transform parent)
		{
			Kit.Obj("TaskMonitor", parent, typeof(TaskMonitor));
			Kit.Obj("LogMonitor", parent, typeof(LogMonitor));
			GameObject debug = Kit.Obj("debugMain", parent, typeof(debugMain));
			Kit.Button("DebugResetSaveData", debug.transform, debug.GetComponent<debugMain>(), "OnResetSaveData");
		}
	}
}
