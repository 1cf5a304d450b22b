// Stand-in for the GameSparks SDK's script message: what the server pushes, handed to Listener.
using System;
using GameSparks.Core;

namespace GameSparks.Api.Messages
{
	public class ScriptMessage
	{
		public static Action<ScriptMessage> Listener;
		public GSData Data { get; private set; }

		internal ScriptMessage(GSData data) { Data = data; }
	}
}
