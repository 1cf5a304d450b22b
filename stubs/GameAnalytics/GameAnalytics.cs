// Stand-in for the GameAnalytics SDK's event calls: each event is kept in sent and logged; nothing is uploaded.
// The enums are src/GameAnalyticsSDK.
using System.Collections.Generic;
using UnityEngine;

namespace GameAnalyticsSDK
{
	public class GameAnalytics : MonoBehaviour
	{
		// Stand-in only: the events of this run, in order, as logged.
		public static readonly List<string> sent = new List<string>();

		public static void NewProgressionEvent(GAProgressionStatus progressionStatus, string progression01, string progression02) { Send("progression " + progressionStatus + " " + progression01 + " " + progression02); }
		public static void NewDesignEvent(string eventName) { Send("design " + eventName); }
		public static void NewDesignEvent(string eventName, float eventValue) { Send("design " + eventName + " " + eventValue); }
		public static void SetCustomDimension01(string customDimension) { Send("custom dimension 01 " + customDimension); }

		static void Send(string gameEvent)
		{
			sent.Add(gameEvent);
			Debug.Log("GameAnalytics " + gameEvent);
		}
	}
}
