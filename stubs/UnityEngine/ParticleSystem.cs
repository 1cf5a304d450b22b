// Stand-in for Unity's ParticleSystem: Play and Stop make no particles.
namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		public void Play() { }
		public void Play(bool withChildren) { }
		public void Stop(bool withChildren) { }
	}
}
