/*
 * Keeps a smoke sprite hidden until startEffect is called, then shows it and replays its NGUI
 * tweens from the beginning.
 */
using UnityEngine;
using System.Collections;
using System.Linq;

public class SmokePoofEffect : MonoBehaviour {

    private SpriteRenderer spriteRenderer;

    private UITweener[] startTweens;

    // Use this for initialization
    void Start () {
        spriteRenderer = GetComponent<SpriteRenderer>();

        // Only tweens on this object that are in tweenGroup 1 are replayed; tweens in other groups
        // are left alone.
        startTweens = GetComponents<UITweener>().Where(x => x.tweenGroup == 1).ToArray();

        spriteRenderer.enabled = false;
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    public void startEffect()
    {
        StartCoroutine(startEffectRoutine());
    }

    public IEnumerator startEffectRoutine()
    {
        // Any non-null yield value other than a wait instruction waits one frame, like yield
        // return null.
        yield return true;
        spriteRenderer.enabled = true;
        foreach (var tween in startTweens)
        {
            // Resetting first makes each call replay the tween from its start even if an earlier
            // play had finished.
            tween.ResetToBeginning();
            tween.PlayForward();
        }
        yield return null;
    }
}
