/*
 * Asks the camera follower to animate towards a point, which is either fixed or the character's
 * position at play time. The step is marked done from the camera's completion callback.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class CameraSequence : AnimationSequence
{
    public Vector3 panTo;
    public GameObject GameObjectHelper;

    public bool panToCharacter;

    public float SmoothTransitionValue;

    public bool InstaMove;

    public override IEnumerator PlaySequence(SequenceJumper sequenceJumper)
    {
        if (panToCharacter)
        {
            // Writes over the stored panTo, so the gizmo then shows the character's last position.
            panTo = MonoSingleton<CharacterMovement>.Instance.transform.position;
        }

        // The fixed vector is passed unchanged. sequenceDone is set only when the camera calls the
        // callback.
        MonoSingleton<CameraFollow>.Instance.SetCameraAnimationData(panTo,
        new Vector3(0.03f, 0.03f, 0),
        InstaMove, SmoothTransitionValue,
        () =>
        {
            sequenceDone = true;
            return;
        });
        return WaitForAnimationToFinish(sequenceJumper);
    }

    public override void DrawGizmo()
    {
        Gizmos.color = Color.yellow;
        Gizmos.DrawSphere(panTo, 0.05f);
    }
}
