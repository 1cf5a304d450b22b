// Stand-in for Unity's ParticleSystem: Play and Stop set isPlaying (with the child systems); no particles are made.
namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }

		public void Play() { Play(true); }
		public void Play(bool withChildren) { Set(true, withChildren); }
		public void Stop(bool withChildren) { Set(false, withChildren); }

		void Set(bool playing, bool withChildren)
		{
			if (!withChildren) { isPlaying = playing; return; }
			foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>(true)) p.isPlaying = playing;
		}
	}
}
