/*
 * Draw-order data for world objects: characters re-sort every frame from their collider's top
 * edge, while other objects are sorted once by TexturePackager and disable themselves on enable.
 */
using UnityEngine;


public class WorldObject : MonoBehaviour
{
    public bool IsCharacter;
    public bool IgnoreZSorting;
    public bool HasShadow;
    public Renderer[] renderers;
    public Collider2D boundsCollider;
    public ParticleSystem connectedParticleSystem;
    public int particleSystemOrderOffset;
    public SpriteRenderer characterShadow;

    private void Update()
    {
        if (IsCharacter)
        {
            // A top y of 2.5 gives order -250 and shadow -251, so characters higher up draw
            // behind.
            var negY = (int)(boundsCollider.bounds.max.y * 100) * -1;
            characterShadow.sortingOrder = negY - 1;
            for (int i = 0; i < renderers.Length; i++)
            {
                renderers[i].sortingOrder = negY;
            }
        }
    }

    private void OnEnable()
    {
        if (connectedParticleSystem != null)
        {
            var partRend = connectedParticleSystem.GetComponent<ParticleSystemRenderer>();
            // Particles sit particleSystemOrderOffset orders in front of the sprite.
            partRend.sortingOrder = GetComponent<SpriteRenderer>().sortingOrder + particleSystemOrderOffset;
        }

        if (!IsCharacter)
        {
            this.enabled = false;
        }
    }
}
