// Stands in for Anti-Cheat Toolkit's ObscuredPrefs: stores plainly through PlayerPrefs (a bool as 1 or 0).
using System;
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	public static class ObscuredPrefs
	{
		public static bool HasKey(string key) { return PlayerPrefs.HasKey(key); }
		public static void DeleteKey(string key) { PlayerPrefs.DeleteKey(key); }
		public static void DeleteAll() { PlayerPrefs.DeleteAll(); }

		public static string GetString(string key, string defaultValue = "") { return PlayerPrefs.GetString(key, defaultValue); }
		public static void SetString(string key, string value) { PlayerPrefs.SetString(key, value); }

		public static bool GetBool(string key, bool defaultValue = false) { return PlayerPrefs.GetInt(key, defaultValue ? 1 : 0) == 1; }
		public static void SetBool(string key, bool value) { PlayerPrefs.SetInt(key, value ? 1 : 0); }

		// Byte arrays are kept as base64 text; a missing key gives an empty array.
		public static byte[] GetByteArray(string key) { return Convert.FromBase64String(PlayerPrefs.GetString(key, "")); }
	}
}
