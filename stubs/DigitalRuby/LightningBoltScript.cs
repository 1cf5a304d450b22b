// Stand-in for DigitalRuby's lightning bolt: PlayerInArea imports the namespace; nothing in it is used.
namespace DigitalRuby.LightningBolt
{
	public class LightningBoltScript : UnityEngine.MonoBehaviour { }
}
