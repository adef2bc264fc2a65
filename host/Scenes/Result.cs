// The host's result prefab: Screen/ScreenResult (ScreenResult, with a Canvas child that holds the SkillInfoView it opens).
using UnityEngine;
using UnityEngine.StandIn;

namespace Host
{
	public static partial class Scenes
	{
		static partial void RegisterResultPrefabs()
		{
			Engine.RegisterPrefab("Prefabs/Screen/ScreenResult", ScreenResult);
		}

		/// <summary>ScreenResult with its SkillInfoView prefab (the collection's) and the Canvas the view is placed under.</summary>
		static GameObject ScreenResult()
		{
			GameObject root = Kit.Obj("ScreenResult", (Transform)null, typeof(ScreenResult));
			Canvas("ResultCanvas").transform.SetParent(root.transform, false);
			GameObject view = Resources.Load<GameObject>("Prefabs/SkillInfoView");
			root.GetComponent<ScreenResult>().Set("skillInfoViewPrefab", view == null ? null : view.GetComponent<SkillInfoView>());
			return root;
		}
	}
}
