// Stand-in for Puppet2D's rig control: holds the flip switch; nothing is drawn.
public class Puppet2D_GlobalControl : UnityEngine.MonoBehaviour
{
	public bool flip;
}
