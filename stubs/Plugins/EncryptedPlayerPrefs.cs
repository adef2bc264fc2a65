// Stand-in for EncryptedPlayerPrefs: each value goes into PlayerPrefs with an MD5 check made with one of `keys`; a value
// whose check fails (changed behind its back) reads as the default.
using System;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public static class EncryptedPlayerPrefs
{
	public static string[] keys;

	const string CheckSuffix = "__check";

	static string Check(string key, string value)
	{
		var secret = keys[(key.Length + value.Length) % keys.Length];
		using (var md5 = MD5.Create()) {
			return Convert.ToBase64String(md5.ComputeHash(Encoding.UTF8.GetBytes(key + "\n" + value + "\n" + secret)));
		}
	}

	public static void SetString(string key, string value)
	{
		PlayerPrefs.SetString(key, value);
		PlayerPrefs.SetString(key + CheckSuffix, Check(key, value));
	}

	public static string GetString(string key, string defaultValue)
	{
		var check = PlayerPrefs.GetString(key + CheckSuffix, null);
		if (string.IsNullOrEmpty(check)) return defaultValue;
		var value = PlayerPrefs.GetString(key, null);
		if (value == null || check != Check(key, value)) return defaultValue;
		return value;
	}

	public static void SetInt(string key, int value)
	{
		SetString(key, value.ToString());
	}

	public static int GetInt(string key, int defaultValue)
	{
		int value;
		return int.TryParse(GetString(key, null), out value) ? value : defaultValue;
	}
}
