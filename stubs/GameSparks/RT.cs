// Stand-in for the GameSparks SDK's real-time part: GameSparksManager imports the namespace; nothing in it is used.
namespace GameSparks.RT
{
	public class GameSparksRTUnity : UnityEngine.MonoBehaviour { }
}
