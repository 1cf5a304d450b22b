// Stand-in only (no such class in the GameSparks SDK): the game's server, in process, that answers the requests.
// Its state (this device's player, display names, chat messages, the data of each analytics event by key) is kept in
// GameSparks.json under Application.persistentDataPath; the settings and minimum version come from
// GameSparks/GameSettings.json beside the stand-in.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using GameSparks.Api.Messages;
using UnityEngine;

namespace GameSparks.Core
{
	public class GSServer
	{
		public Dictionary<string, string> Players { get; set; } = new Dictionary<string, string>();
		public Dictionary<string, string> DisplayNames { get; set; } = new Dictionary<string, string>();
		public List<ChatMessage> Messages { get; set; } = new List<ChatMessage>();
		public Dictionary<string, List<string>> AnalyticsEvents { get; set; } = new Dictionary<string, List<string>>();

		public class ChatMessage
		{
			public string _id { get; set; }
			public string player { get; set; }
			public string message { get; set; }
			public long timestamp { get; set; }

			internal Dictionary<string, object> ToData()
			{
				return new Dictionary<string, object> { { "_id", _id }, { "player", player }, { "message", message }, { "timestamp", timestamp } };
			}
		}

		internal static string DeviceId { get { return Environment.MachineName; } }
		internal static long Now { get { return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(); } }
		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "GameSparks.json"); } }

		internal string PlayerId { get { string id; return Players.TryGetValue(DeviceId, out id) ? id : null; } }
		internal string DisplayName { get { string name; return PlayerId != null && DisplayNames.TryGetValue(PlayerId, out name) ? name : null; } }
		internal List<GSData> pushes = new List<GSData>();

		public static GSServer Load()
		{
			return File.Exists(FilePath) ? JsonSerializer.Deserialize<GSServer>(File.ReadAllText(FilePath)) : new GSServer();
		}

		internal void Save()
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllText(FilePath, JsonSerializer.Serialize(this));
		}

		internal static Dictionary<string, object> Settings()
		{
			using (var doc = JsonDocument.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "GameSparks", "GameSettings.json"))))
				return (Dictionary<string, object>)GSData.Plain(doc.RootElement);
		}

		internal static GSData Error(string key, string value)
		{
			return new GSData(new Dictionary<string, object> { { key, value } });
		}

		// Messages pushed by the server go to every script-message listener.
		internal void Deliver()
		{
			foreach (var data in pushes)
			{
				if (ScriptMessage.Listener != null)
				{
					foreach (Action<ScriptMessage> listener in ScriptMessage.Listener.GetInvocationList())
					{
						Call(listener, new ScriptMessage(data));
					}
				}
			}
		}

		// As the SDK runs callbacks from its update loop, an exception in one is logged, not thrown at the sender.
		internal static void Call<T>(Action<T> callback, T value)
		{
			if (callback == null) return;
			try { callback(value); }
			catch (Exception e) { Debug.LogError(e); }
		}
	}
}
