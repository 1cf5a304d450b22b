/*
 * Moves this object every frame, also in edit mode, to follow a target in x and y while keeping
 * its own z.
 */
using UnityEngine;

[ExecuteInEditMode]
public class Follow2D : MonoBehaviour
{
    public Transform target;
    public float yOffset = 0.4f;

    // Update is called once per frame
    void Update()
    {
        if (target != null)
        {
            // With a Rigidbody2D, the follow point is its world centre of mass raised by yOffset.
            // Without one, the target's transform position is used and yOffset is ignored.
            var targetBody = target.GetComponent<Rigidbody2D>();
            if (targetBody != null)
            {
                var targetBodyCenterOfMass = targetBody.worldCenterOfMass;

                Vector3 newTarget = new Vector3(targetBodyCenterOfMass.x, targetBodyCenterOfMass.y + yOffset, transform.position.z);

                transform.position = newTarget;
            }
            else
            {
                Vector3 newTarget = new Vector3(target.position.x, target.position.y, transform.position.z);

                transform.position = newTarget;
            }
        }
    }
}
