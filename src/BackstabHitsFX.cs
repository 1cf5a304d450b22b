/*
 * Plays one of five hit-count effects by activating its object and starting every UITweener on it
 * forward. tweenAlphaFinished tears an effect down: half a second later it rewinds every tweener
 * and deactivates the object, so the next call to the same effect replays from the start.
 */
using System.Collections;
using System.Linq;
using UnityEngine;

public class BackstabHitsFX : MonoBehaviour {

    #region Vars
    public GameObject hits1x;
    public GameObject hits2x;
    public GameObject hits3x;
    public GameObject hits4x;
    public GameObject hits5x;
    #endregion

    #region Methods
    public void hits1fx()
    {
        // The object is activated before playing because tweeners on an inactive object do not
        // update.
        hits1x.SetActive(true);
        hits1x.GetComponents<UITweener>().ToList().ForEach(x =>
        {
            x.PlayForward();
        });
    }

    public void hits2fx()
    {
        hits2x.SetActive(true);
        hits2x.GetComponents<UITweener>().ToList().ForEach(x =>
        {
            x.PlayForward();
        });
    }

    public void hits3fx()
    {
        hits3x.SetActive(true);
        hits3x.GetComponents<UITweener>().ToList().ForEach(x =>
        {
            x.PlayForward();
        });
    }

    public void hits4fx()
    {
        hits4x.SetActive(true);
        hits4x.GetComponents<UITweener>().ToList().ForEach(x =>
        {
            x.PlayForward();
        });
    }

    public void hits5fx()
    {
        hits5x.SetActive(true);
        hits5x.GetComponents<UITweener>().ToList().ForEach(x =>
        {
            x.PlayForward();
        });
    }

    public void tweenAlphaFinished(GameObject go)
    {
        // Deactivation runs in a coroutine so the half-second delay does not block the caller.
        StartCoroutine(tweenAlphaFinishedRoutine(go));
    }

    public IEnumerator tweenAlphaFinishedRoutine(GameObject go)
    {
        yield return new WaitForSeconds(0.5f);
        // ResetToBeginning returns each tweener to its start value, so the next PlayForward
        // animates from the beginning rather than from the end state.
        go.GetComponents <UITweener>().ToList().ForEach(x =>
        {
            x.ResetToBeginning();
        });
        go.SetActive(false);
    }

    #endregion
    
}
