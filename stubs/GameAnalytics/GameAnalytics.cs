// Stand-in for the GameAnalytics SDK's event calls; nothing is uploaded. The enums are src/GameAnalyticsSDK.
namespace GameAnalyticsSDK
{
	public class GameAnalytics : UnityEngine.MonoBehaviour
	{
		public static void NewProgressionEvent(GAProgressionStatus progressionStatus, string progression01, string progression02) { }
		public static void NewDesignEvent(string eventName) { }
		public static void NewDesignEvent(string eventName, float eventValue) { }
		public static void SetCustomDimension01(string customDimension) { }
	}
}
