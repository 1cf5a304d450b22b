/*
 * Fires the named Animator trigger once on Start; RequireComponent ensures the Animator exists.
 */
using UnityEngine;

[RequireComponent(typeof(Animator))]
public class SimpleAnimationTrigger : MonoBehaviour {
    public string trigger;

	// Use this for initialization
	void Start () {
        gameObject.GetComponent<Animator>().SetTrigger(trigger);
    }
}
