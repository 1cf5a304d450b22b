// Stand-in for Unity's Application, RuntimePlatform and SystemLanguage.
using System;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public enum RuntimePlatform { OSXPlayer = 1, WindowsPlayer = 2, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }

	public enum SystemLanguage
	{
		Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese, Finnish, French, German,
		Greek, Hebrew, Hugarian, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian,
		SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown, Hungarian = 18
	}

	public static class Application
	{
		static string dataDir, assetsDir;

		public static RuntimePlatform platform
		{
			get { return OperatingSystem.IsWindows() ? RuntimePlatform.WindowsPlayer : OperatingSystem.IsMacOS() ? RuntimePlatform.OSXPlayer : RuntimePlatform.LinuxPlayer; }
		}
		/// <summary>
		/// Always false here, while Unity gives true when the game runs inside the Unity Editor.
		/// </summary>
		public static bool isEditor { get { return false; } }
		public static bool isPlaying { get { return true; } }
		public static bool runInBackground { get; set; }
		/// <summary>
		/// A fixed version string; Unity returns the version set in the player settings.
		/// </summary>
		public static string version { get { return "1.0.0"; } }
		public static string installerName { get { return null; } }
		public static string dataPath { get { return assetsDir != null ? assetsDir : AppContext.BaseDirectory.TrimEnd('/', '\\'); } }

		// Stand-in only: moves dataPath (null: back to the program's folder).
		public static void SetDataPath(string path) { assetsDir = path; }

		public static string persistentDataPath
		{
			get
			{
				if (dataDir == null)
				{
					var local = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
					var dataPathVariable = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
					SetPersistentDataPath(dataPathVariable != null ? dataPathVariable : Path.Combine(local == "" ? Path.GetTempPath() : local, "Game"));
				}
				return dataDir;
			}
		}

		public static void SetPersistentDataPath(string path)
		{
			Directory.CreateDirectory(path);
			dataDir = path;
		}

		public static SystemLanguage systemLanguage
		{
			get
			{
				var c = CultureInfo.CurrentUICulture;
				if (c.Name == "zh-Hans" || c.Parent.Name == "zh-Hans") return SystemLanguage.ChineseSimplified;
				while (!c.IsNeutralCulture && c.Parent.Name != "")
				{
					c = c.Parent;
				}
				SystemLanguage l;
				return Enum.TryParse(c.EnglishName.Split(' ')[0], out l) && c.Name != "" ? l : SystemLanguage.Unknown;
			}
		}

		/// <summary>
		/// Only sets Engine.QuitRequested; Unity closes the player.
		/// </summary>
		public static void Quit() { Engine.QuitRequested = true; }
		public static void OpenURL(string url) { Console.WriteLine("Open URL: " + url); }
	}
}
