// Stand-in for DigitalRuby's RainMaker 2D rain: holds the intensity; nothing is drawn.
namespace DigitalRuby.RainMaker
{
	public class RainScript2D : UnityEngine.MonoBehaviour
	{
		public float RainIntensity;
	}
}
