// Stand-in for the GameSparks SDK's timer interface, the base of src/GameSparks/Platforms/IControlledTimer.cs.
namespace GameSparks.Platforms
{
	public interface IGameSparksTimer { }
}
