/*
 * Sets the assigned object's active state from the flag at Start, when one is assigned.
 */
using UnityEngine;

public class ActivateChildOnStart : MonoBehaviour 
{

	public GameObject activateThis;
	public bool active = true;

	void Start () 
	{
		if(activateThis == null) return;

		activateThis.SetActive(active);
	}
}
