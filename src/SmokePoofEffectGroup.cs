/*
 * Starts every SmokePoofEffect on this object or its children at once; the set is collected in
 * Start.
 */
using UnityEngine;

public class SmokePoofEffectGroup : MonoBehaviour {
    private SmokePoofEffect[] poofs;

	// Use this for initialization
	void Start () {
        poofs = GetComponentsInChildren<SmokePoofEffect>();
	}

    public void startPoofGroup()
    {
        foreach (var poof in poofs)
        {
            poof.startEffect();
        }
    }
}
