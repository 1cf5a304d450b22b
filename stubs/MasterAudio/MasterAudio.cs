// Stand-in for MasterAudio (DarkTonic): the sound manager's static calls; no sound is played.
namespace DarkTonic.MasterAudio
{
	public class MasterAudio : UnityEngine.MonoBehaviour
	{
		public static void PlaySound(string sType) { }
		public static void MuteEverything() { }
		public static void UnmuteEverything() { }
	}
}
