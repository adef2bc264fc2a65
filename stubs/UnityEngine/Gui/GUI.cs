// Stand-in for Unity's engine (UnityEngine.GUI, GUILayout, GUILayoutOption, GUIStyle, GUIStyleState): immediate-mode GUI
// called from OnGUI; nothing is drawn, the texts shown are reported to the core's GuiRecorder for the host's `show`.
namespace UnityEngine
{
	public static class GUI
	{
		public static void Box(Rect position, string text) { GuiText.Report(text); }
	}

	public static class GUILayout
	{
		public static void Label(string text, GUIStyle style, params GUILayoutOption[] options) { GuiText.Report(text); }

		public static void BeginArea(Rect screenRect) { }

		public static void EndArea() { }

		public static void BeginVertical(params GUILayoutOption[] options) { }

		public static void EndVertical() { }
	}

	public sealed class GUILayoutOption { }

	public class GUIStyleState
	{
		public Color textColor;
	}

	public class GUIStyle
	{
		public GUIStyleState normal = new GUIStyleState();
		public int fontSize;
	}

	static class GuiText
	{
		// An empty box or label shows no text, so it is not reported.
		internal static void Report(string text)
		{
			if (!string.IsNullOrEmpty(text))
				GuiRecorder.Label(text);
		}
	}
}
