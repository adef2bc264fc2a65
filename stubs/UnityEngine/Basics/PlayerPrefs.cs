// Stand-in for Unity's engine (UnityEngine.PlayerPrefs): key/value prefs held in memory, read lazily from
// prefs.json in Application.persistentDataPath; Save writes that file.
using System.Collections.Generic;
using System.IO;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		// Each value is an int, a float or a string; a key holds one type at a time.
		static Dictionary<string, object> values;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "prefs.json"); } }

		static Dictionary<string, object> Values
		{
			get
			{
				if (values == null)
					values = Read();
				return values;
			}
		}

		// Drops what is in memory, so the next read loads the file again (as after a restart).
		internal static void Reload() { values = null; }

		public static void SetInt(string key, int value) { Values[key] = value; }
		public static void SetString(string key, string value) { Values[key] = value ?? ""; }

		public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
		public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }

		static T Get<T>(string key, T defaultValue)
		{
			object value;
			return Values.TryGetValue(key, out value) && value is T t ? t : defaultValue;
		}

		public static void DeleteAll() { Values.Clear(); }

		public static void Save()
		{
			using (FileStream stream = File.Create(FilePath))
			using (Utf8JsonWriter w = new Utf8JsonWriter(stream, new JsonWriterOptions { Indented = true, Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping }))
			{
				w.WriteStartObject();
				foreach (string section in new[] { "int", "float", "string" })
				{
					w.WriteStartObject(section);
					foreach (KeyValuePair<string, object> pair in Values)
					{
						if (pair.Value is int i && section == "int")
							w.WriteNumber(pair.Key, i);
						else if (pair.Value is float f && section == "float")
							w.WriteNumber(pair.Key, f);
						else if (pair.Value is string s && section == "string")
							w.WriteString(pair.Key, s);
					}
					w.WriteEndObject();
				}
				w.WriteEndObject();
			}
		}

		static Dictionary<string, object> Read()
		{
			Dictionary<string, object> result = new Dictionary<string, object>();
			if (!File.Exists(FilePath))
				return result;
			using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(FilePath)))
			{
				JsonElement section;
				if (doc.RootElement.TryGetProperty("int", out section))
					foreach (JsonProperty p in section.EnumerateObject())
						result[p.Name] = p.Value.GetInt32();
				if (doc.RootElement.TryGetProperty("float", out section))
					foreach (JsonProperty p in section.EnumerateObject())
						result[p.Name] = p.Value.GetSingle();
				if (doc.RootElement.TryGetProperty("string", out section))
					foreach (JsonProperty p in section.EnumerateObject())
						result[p.Name] = p.Value.GetString();
			}
			return result;
		}
	}
}
