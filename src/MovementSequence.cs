/*
 * Moves a scene object to a target point over several frames. PlaySequence only sets a flag. The
 * player's Update then calls DoUpdate each frame, which steps the object forward, turns it and
 * marks the step done once it is close enough.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class MovementSequence : AnimationSequence
{
    public Vector3 moveTo;
    public GameObject objectToMove;
    public GameObject movetoGameObject;

    public float Speed = 1f;
    public bool moveExact;

    private bool _moveObject = false;
    private Vector3 _direction;
    private Quaternion _lookRotation;

    public override void DoUpdate()
    {
        if (_moveObject)
        {
            // For example, Speed 2 at 60 frames per second moves about 0.033 units per frame.
            // MoveTowards never goes past moveTo.
            float step = Speed * Time.deltaTime; // calculate distance to move
            objectToMove.transform.position = Vector3.MoveTowards(objectToMove.transform.position, moveTo, step);
            _direction = (moveTo - objectToMove.transform.position).normalized;
            // Only the z part comes from the look rotation. x, y and w are kept from the current
            // rotation.
            _lookRotation = new Quaternion(objectToMove.transform.rotation.x, objectToMove.transform.rotation.y, Quaternion.LookRotation(_direction).z, objectToMove.transform.rotation.w);
            // At 60 frames per second this blends about 17% of the way towards the target rotation
            // each frame.
            objectToMove.transform.rotation = Quaternion.Slerp(objectToMove.transform.rotation, _lookRotation, Time.deltaTime * 10);
            if (CheckDistance())
            {
                sequenceDone = true;
                _moveObject = false;
            }
        }
    }

    /// <summary>
    /// The step counts as arrived within 0.4 units, or within 0.001 units when moveExact is set.
    /// </summary>
    private bool CheckDistance()
    {
        if (!moveExact)
        {
            return (Vector3.Distance(objectToMove.transform.position, moveTo) < 0.4f);
        }
        else
        {
            return (Vector3.Distance(objectToMove.transform.position, moveTo) < 0.001f);
        }
    }

    public override IEnumerator PlaySequence(SequenceJumper sequenceJumper)
    {
        _moveObject = true;
        return WaitForAnimationToFinish(sequenceJumper);
    }

    public override void DrawGizmo()
    {
        Gizmos.color = Color.blue;
        Gizmos.DrawSphere(moveTo, 0.05f);
    }
}
