/*
 * Picks the battle background prefab, from carry-over data when loadDynamically is set and
 * otherwise the default. It clears backgroundParent's children and instantiates the prefab under
 * it.
 */
using UnityEngine;

public class BattleBackgroundManager : MonoBehaviour {

	public GameObject backgroundParent;
	public GameObject defaultBackground;
	public bool loadDynamically;

	void Start () {
		GameObject bg = null;
		if (loadDynamically) {
			CarryOverData cod = GameInitilizer.Instance.GetCarryOverData ();
			if (cod != null) {
				bg = cod.NextBattleBackground;
			}
			if (bg == null) {
				Debug.LogWarning ("No carry over BG found, taking default.");
				bg = defaultBackground;
			}
		} else {
			bg = defaultBackground;
		}
		NGUITools.DestroyChildren (backgroundParent.transform);
		// Passing false keeps the prefab's transform values local to the parent.
		Object.Instantiate (bg, backgroundParent.transform, false);

	}	
}
