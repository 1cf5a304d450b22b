// Stand-in for the GameSparks SDK's requests. No network: Send is answered at once by the in-process GSServer,
// whose state is saved before the callback runs; messages the server pushes are delivered after it.
// Every request but the device registration needs this device to be registered. An analytics event is logged.
using System;
using System.Collections.Generic;
using System.Linq;
using GameSparks.Api.Responses;
using GameSparks.Core;
using UnityEngine;

namespace GameSparks.Api.Requests
{
	public abstract class GSTypedRequest<TResponse> where TResponse : GSTypedResponse, new()
	{
		protected GSRequestData attributes = new GSRequestData();

		/// <summary>
		/// The timeout is ignored and the callback runs before Send returns, whereas the SDK
		/// answers later from its update loop.
		/// </summary>
		public void Send(Action<TResponse> callback, int timeout = 0)
		{
			var server = GSServer.Load();
			var response = new TResponse();
			if (server.PlayerId == null && !(this is DeviceAuthenticationRequest))
				response.Errors = GSServer.Error("authentication", "NOTAUTHORIZED");
			else
				Answer(server, response);
			server.Save();
			GSServer.Call(callback, response);
			server.Deliver();
		}

		protected abstract void Answer(GSServer server, TResponse response);
	}

	public class DeviceAuthenticationRequest : GSTypedRequest<GSTypedResponse>
	{
		protected override void Answer(GSServer server, GSTypedResponse response)
		{
			// The response carries no user id, token or new-player flag, unlike the SDK's
			// authentication response; the id kept for this machine is reused.
			if (server.PlayerId == null)
				server.Players[GSServer.DeviceId] = Guid.NewGuid().ToString("N");
		}
	}

	public class AccountDetailsRequest : GSTypedRequest<AccountDetailsResponse>
	{
		protected override void Answer(GSServer server, AccountDetailsResponse response)
		{
			// Only the display name is filled in; the SDK's response also carries the user id,
			// currencies and other account data.
			response.DisplayName = server.DisplayName;
		}
	}

	public class ChangeUserDetailsRequest : GSTypedRequest<GSTypedResponse>
	{
		string displayName;

		public ChangeUserDetailsRequest SetDisplayName(string displayName) { this.displayName = displayName; return this; }

		protected override void Answer(GSServer server, GSTypedResponse response)
		{
			if (displayName != null)
				server.DisplayNames[server.PlayerId] = displayName;
		}
	}

	public class AnalyticsRequest : GSTypedRequest<AnalyticsResponse>
	{
		string key;

		public AnalyticsRequest SetData(GSRequestData data) { attributes = data; return this; }
		public AnalyticsRequest SetKey(string key) { this.key = key; return this; }

		protected override void Answer(GSServer server, AnalyticsResponse response)
		{
			List<string> sent;
			if (!server.AnalyticsEvents.TryGetValue(key, out sent))
				server.AnalyticsEvents[key] = sent = new List<string>();
			sent.Add(attributes.JSON);
			Debug.Log("GameSparks analytics " + key + " " + attributes.JSON);
		}
	}

	public class LogEventRequest : GSTypedRequest<GSTypedResponse>
	{
		string eventKey;

		public LogEventRequest SetEventKey(string eventKey) { this.eventKey = eventKey; return this; }
		public LogEventRequest SetEventAttribute(string key, string value) { attributes.AddString(key, value); return this; }
		public LogEventRequest SetEventAttribute(string key, long value) { attributes.AddNumber(key, value); return this; }

		// The server scripts of the events GameSparkBackend sends.
		protected override void Answer(GSServer server, GSTypedResponse response)
		{
			var data = new Dictionary<string, object>();
			switch (eventKey)
			{
				case "sendglobalmessage":
					var message = new GSServer.ChatMessage { _id = Guid.NewGuid().ToString("N"), player = server.DisplayName != null ? server.DisplayName : "", message = attributes.GetString("message"), timestamp = GSServer.Now };
					server.Messages.Add(message);
					data["messageID"] = message._id;
					data["timestamp"] = message.timestamp;
					data["messagejson"] = message.ToData();
					server.pushes.Add(new GSData(message.ToData()));
					break;
				case "getmessages":
					// Newest first: the chat reverses the list to show the newest last.
					long? requestedSince = attributes.GetLong("timestamp");
					var since = requestedSince.HasValue ? requestedSince.Value : 0;
					data["messages"] = server.Messages.Where(m => m.timestamp > since).Reverse().Select(m => (object)m.ToData()).ToList();
					break;
				case "currenttime":
					data["currenttime"] = GSServer.Now;
					break;
				case "isVersionOK":
					if (CompareVersions(attributes.GetString("version"), (string)GSServer.Settings()["minimumVersion"]) < 0)
						response.Errors = GSServer.Error("version", "OUTDATED");
					break;
				case "getGameSettings":
					data["GameSettings"] = GSServer.Settings()["GameSettings"];
					break;
				default:
					response.Errors = GSServer.Error("eventKey", "INVALID");
					break;
			}
			response.ScriptData = new GSData(data);
		}

		static int CompareVersions(string a, string b)
		{
			Func<string, int[]> parts = v => (v == null ? "" : v).Split('.').Select(p =>
			{
				int n;
				return int.TryParse(p, out n) ? n : 0;
			}).ToArray();
			int[] x = parts(a), y = parts(b);
			for (int i = 0; i < Math.Max(x.Length, y.Length); i++)
			{
				int c = (i < x.Length ? x[i] : 0).CompareTo(i < y.Length ? y[i] : 0);
				if (c != 0) return c;
			}
			return 0;
		}
	}
}
