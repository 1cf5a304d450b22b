/*
 * A MonoBehaviour with empty Start and Update methods; it holds no data and does nothing.
 */
using UnityEngine;

public class ItemPrefabDataFeetArmor : MonoBehaviour {

	void Start () {
		
	}

	void Update () {
		
	}
}
