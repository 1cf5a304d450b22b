// Stand-in for MasterAudio's PlaylistController (DarkTonic): no music; a fade ends at once.
using System;

namespace DarkTonic.MasterAudio
{
	public class PlaylistController : UnityEngine.MonoBehaviour
	{
		public void FadeToVolume(float targetVolume, float fadeTime, Action callback = null)
		{
			if (callback != null) callback();
		}
	}
}
