/*
 * After each frame's updates, in edit mode too, turns this object to face target, then applies
 * offset as an extra Euler rotation on top of the look direction.
 */
using UnityEngine;

[ExecuteInEditMode]
public class KeepLookingAtCamera : MonoBehaviour {

	public Vector3 offset;
	public Transform target;

	void Start () {
	
	}
	
	// Update is called once per frame
	void LateUpdate () {
        rotateTowards();
	}

	public void rotateTowards()
	{
		Vector3 directionVector = target.transform.position - transform.position;

		transform.rotation = Quaternion.LookRotation(directionVector) * Quaternion.Euler(offset);
	}
}
