// Stand-in for Unity's engine (UnityEngine.Resources, TextAsset): the game's src/Resources folder and the host's registered prefabs.
using System;
using System.IO;
using System.Linq;
using UnityEngine.StandIn;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		readonly string content;
		public TextAsset(string text) { content = text; }
		public string text { get { return content; } }
	}

	public static class Resources
	{
		static string root;

		/// <summary>src/Resources, found upward from the program's folder.</summary>
		public static string Root
		{
			get
			{
				if (root != null) return root;
				for (string dir = AppContext.BaseDirectory; root == null && dir != null; dir = Path.GetDirectoryName(dir))
					if (Directory.Exists(Path.Combine(dir, "src", "Resources"))) root = Path.Combine(dir, "src", "Resources");
				return root ?? (root = Path.Combine(Directory.GetCurrentDirectory(), "src", "Resources"));
			}
		}

		public static Object Load(string path) { return Load(path, typeof(Object)); }

		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

		public static Object Load(string path, Type type)
		{
			GameObject prefab = Engine.LoadPrefab(path);
			if (prefab != null)
				return typeof(Component).IsAssignableFrom(type) ? prefab.GetComponent(type) : prefab;
			// Unity's Resources.Load reads assets out of Resources folders. This stub first asks
			// the host for a registered prefab, then tries the file with each listed extension in
			// turn.
			string file = Path.Combine(Root, path);
			if (type == typeof(Sprite) || type == typeof(Texture2D))
				return File.Exists(file + ".png") ? LoadImage(file + ".png", type) : null;
			foreach (string ext in new[] { ".csv", ".txt", ".json", ".bytes" })
				if (File.Exists(file + ext) && type.IsAssignableFrom(typeof(TextAsset)))
					return new TextAsset(File.ReadAllText(file + ext)) { name = Path.GetFileName(path) };
			if (File.Exists(file + ".png") && type.IsAssignableFrom(typeof(Sprite))) return LoadImage(file + ".png", typeof(Sprite));
			return null;
		}

		public static T[] LoadAll<T>(string path) where T : Object { return LoadAll(path, typeof(T)).Cast<T>().ToArray(); }

		public static Object[] LoadAll(string path, Type type)
		{
			string dir = Path.Combine(Root, path);
			// Unlike Unity's LoadAll, which returns every asset of the requested type, only .png
			// files are gathered here, in ordinal name order. Each one becomes a blank Sprite or
			// Texture2D.
			if (!Directory.Exists(dir)) return File.Exists(dir + ".png") ? new[] { LoadImage(dir + ".png", type) } : new Object[0];
			return Directory.GetFiles(dir, "*.png").OrderBy(f => f, StringComparer.Ordinal).Select(f => LoadImage(f, type)).ToArray();
		}

		static Object LoadImage(string file, Type type)
		{
			byte[] head = new byte[24];
			using (FileStream s = File.OpenRead(file)) s.ReadExactly(head, 0, head.Length);
			// Only the width and height are taken from the PNG header, big-endian at bytes 16 to
			// 23, so the sprite has the file's size but no pixels, unlike Unity.
			int w = (head[16] << 24) | (head[17] << 16) | (head[18] << 8) | head[19];
			int h = (head[20] << 24) | (head[21] << 16) | (head[22] << 8) | head[23];
			string name = Path.GetFileNameWithoutExtension(file);
			Sprite sprite = Sprite.Create(name, w, h);
			return type == typeof(Texture2D) ? (Object)sprite.texture : sprite;
		}
	}
}
