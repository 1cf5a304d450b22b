// Stand-in for Unity's Time, driven by Engine.Frame.
namespace UnityEngine
{
	public static class Time
	{
		internal static double timeD;
		public static float time { get { return (float)timeD; } }
		public static float deltaTime { get; internal set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float unscaledTime { get; internal set; }
		public static float timeScale { get; set; } = 1f;
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static int frameCount { get; internal set; }

		internal static void Advance(float dt)
		{
			unscaledDeltaTime = dt;
			// Unlike Unity, this stub does not cap deltaTime at maximumDeltaTime.
			deltaTime = dt * timeScale;
			timeD += deltaTime;
			unscaledTime += dt;
			frameCount++;
		}
	}
}
