// Stand-in for Unity's UnityEngine.SocialPlatforms namespace: src/ imports it and uses none of its types.
namespace UnityEngine.SocialPlatforms
{
	public enum UserState { Online, OnlineAndAway, OnlineAndBusy, Offline, Playing }
}
