namespace GameSparks.Platforms
{
	/// <summary>
	/// A timer that has an Update method and can be triggered on an arbitrary update
	/// </summary>
	public interface IControlledTimer : IGameSparksTimer
	{
		/// <param name="ticks">Ticks since last tick arbitrary size do not use in conjunction with seconds</param>
		void Update(long ticks);
	}
}
