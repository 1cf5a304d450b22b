// Stand-in for the magic-projectile effect script: holds the projectile's particle object; nothing is drawn.
public class MagicProjectileScript2D : UnityEngine.MonoBehaviour
{
	public UnityEngine.GameObject projectileParticle;
}
