/*
 * Creates a particle prefab at a fixed point or at the character's position plus an offset. It
 * plays the particle system if one exists and marks the step done at once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class ParticleSequence : AnimationSequence
{
    public GameObject GameObjectHelper;
    public Vector3 position;
    public GameObject particlesPrefab;
    public bool IsOnCharacter;

    public Vector3 OnCharacterOffset;


    public override IEnumerator PlaySequence(SequenceJumper sequenceJumper)
    {
        // A new instance is created every time the step plays, and nothing in this class destroys
        // it.
        GameObject particlesObject = Object.Instantiate(particlesPrefab);

        particlesObject.transform.position = this.position;
        ParticleSystem particles = particlesObject.GetComponent<ParticleSystem>();
        particles = particlesObject.GetComponent<ParticleSystem>();

        if (IsOnCharacter)
        {
            particlesObject.transform.position = MonoSingleton<CharacterMovement>.Instance.transform.position;
            // For example, a character at (2, 1, 0) with an offset of (0, 0.5, 0) places the
            // particles at (2, 1.5, 0).
            particlesObject.transform.position = particlesObject.transform.position + OnCharacterOffset;
        }
        else
        {
            particlesObject.transform.position = position;
        }

        // A prefab with no ParticleSystem on its root is only placed and not played.
        if (particles != null)
        {
            particles.Play();
        }
        sequenceDone = true;

        return WaitForAnimationToFinish(sequenceJumper);
    }

    public override void DrawGizmo()
    {
        // The gizmo shows only the fixed position, not where the particles appear when placed on
        // the character.
        Gizmos.color = Color.cyan;
        Gizmos.DrawSphere(position, 0.08f);
    }
}
