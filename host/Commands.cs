// The host's commands: frames, tap, click, key, show, quit.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;

namespace Host
{
	/// <summary>
	/// Turns each typed line into engine actions: "frames" advances the engine, "tap" and "key"
	/// queue input, "click" presses a matching named Selectable, "show" prints the active hierarchy
	/// and "quit" saves PlayerPrefs and makes Run return false. Show prints only root objects
	/// itself and leaves their active children to Describe, which calls itself one depth deeper,
	/// indenting two spaces per level.
	/// </summary>
	public static class Commands
	{
		/// <summary>Runs one command line; false once it is quit.</summary>
		public static bool Run(string line)
		{
			// Splitting on spaces and tabs with empty entries removed means runs of whitespace
			// still give clean words, and a blank line gives none.
			string[] words = line.Trim().Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) return true;
			switch (words[0].ToLowerInvariant())
			{
				case "frames":
					// Without a count one frame runs; "frames 30" runs 30.
					Engine.RunFrames(words.Length > 1 ? int.Parse(words[1], CultureInfo.InvariantCulture) : 1);
					break;
				case "tap":
					// Invariant culture makes "1.5" parse the same under any locale.
					Input.QueueTap(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture));
					break;
				case "click":
					int n;
					// A trailing integer is read as the index only when a name comes before it:
					// "click Next Page 2" presses the second "Next Page", while "click 2" looks
					// for an object named "2".
					if (words.Length > 2 && int.TryParse(words[words.Length - 1], out n)) Click(string.Join(" ", words.Skip(1).Take(words.Length - 2)), n);
					else Click(string.Join(" ", words.Skip(1)));
					break;
				case "key":
					// Parsing ignores case, so "key escape" gives KeyCode.Escape.
					Input.QueueKey((KeyCode)Enum.Parse(typeof(KeyCode), words[1], true));
					break;
				case "show":
					Console.Write(Show());
					break;
				case "quit":
					PlayerPrefs.Save();
					return false;
				default:
					Console.WriteLine("unknown command: " + words[0] + " (frames N, tap X Y, click NAME, key K, show, quit)");
					break;
			}
			return true;
		}

		/// <summary>Presses the active, interactable Button or Selectable on the active object of that name (the latest made, or the Nth of them from 1 where several share it).</summary>
		public static bool Click(string name, int nth = 0)
		{
			Selectable[] matches = Engine.AllObjects()
				.Where(g => g.name == name && g.activeInHierarchy)
				.Select(g => g.GetComponent<Selectable>())
				.Where(s => s != null && s.interactable && s.enabled).ToArray();
			// Zero or less takes the last match; an index past the matches gives null and the
			// failure message.
			Selectable target = nth <= 0 ? matches.LastOrDefault() : matches.ElementAtOrDefault(nth - 1);
			if (target == null)
			{
				Console.WriteLine("click: no active button named " + name);
				return false;
			}
			target.Press();
			return true;
		}

		/// <summary>Each active object with its position, Text, sprite name and OnGUI labels.</summary>
		public static string Show()
		{
			var sb = new StringBuilder();
			sb.AppendLine("scene " + Engine.CurrentScene + ", frame " + Engine.FrameCount);
			foreach (GameObject go in Engine.AllObjects().Where(g => g.transform.parent == null && g.activeInHierarchy))
				Describe(go, 0, sb);
			return sb.ToString();
		}

		static void Describe(GameObject go, int depth, StringBuilder sb)
		{
			Vector3 p = go.transform.position;
			sb.Append(new string(' ', depth * 2)).Append(go.name).Append(string.Format(CultureInfo.InvariantCulture, " ({0:0.##}, {1:0.##})", p.x, p.y));
			Text text = go.GetComponent<Text>();
			if (text != null && text.enabled) sb.Append(" text=\"").Append(text.text.Replace("\n", "\\n")).Append('"');
			// The SpriteRenderer's sprite wins; the Image's is used when there is no renderer or
			// its sprite is null.
			Sprite sprite = go.GetComponent<SpriteRenderer>()?.sprite ?? go.GetComponent<Image>()?.sprite;
			if (sprite != null) sb.Append(" sprite=").Append(sprite.name);
			Graphic graphic = go.GetComponent<Graphic>();
			if (graphic != null && graphic.color != Color.white) sb.Append(string.Format(CultureInfo.InvariantCulture, " color=({0:0.##}, {1:0.##}, {2:0.##}, {3:0.##})", graphic.color.r, graphic.color.g, graphic.color.b, graphic.color.a));
			Vector3 scale = go.transform.localScale;
			// Scale is printed only when its squared distance from one exceeds 1e-10.
			if ((scale - Vector3.one).sqrMagnitude > 1e-10f) sb.Append(string.Format(CultureInfo.InvariantCulture, " scale=({0:0.##}, {1:0.##}, {2:0.##})", scale.x, scale.y, scale.z));
			sb.AppendLine();
			// OnGUI labels sit one indent deeper than their object's line.
			foreach (Component c in go.GetComponents<Component>())
				foreach (string label in Engine.GuiLabels(c))
					sb.Append(new string(' ', depth * 2 + 2)).Append("[gui] ").AppendLine(label);
			foreach (Transform child in go.transform)
				if (child.gameObject.activeInHierarchy) Describe(child.gameObject, depth + 1, sb);
		}
	}
}
