/*
 * Fades the alpha of every renderer material on this object and its children, over a given time on
 * a smoothstep curve. fadeOut and fadeIn both start the same coroutine. The isFading flag makes a
 * call during a running fade do nothing instead of waiting or restarting.
 */
using UnityEngine;
using System.Collections;

public class FadeAllRenderers : MonoBehaviour
{
    public Renderer[] renderers;

    private bool isFading;

    void Start()
    {
        // Replaces any renderers assigned in the inspector, and renderers added after Start are
        // not faded.
        renderers = GetComponentsInChildren<Renderer>();
    }

    public void fadeOut(float inTime = 0.5f)
    {
        if (!isFading)
            StartCoroutine(fade(inTime, 1.0f, 0));
	}

    public void fadeIn(float inTime = 0.5f)
    {
        if (!isFading)
            StartCoroutine(fade(inTime, 0, 1.0f));
    }

    System.Collections.IEnumerator fade(float inTime, float fadeFrom, float fadeTo)
    {
        isFading = true;


        float timePassed = 0;



        while (timePassed <= inTime)
        {
            // The fraction runs from 0 towards 1; for example, with inTime 0.5 and 0.25 seconds
            // passed it is 0.5, which smoothstep maps to 0.5 halfway between the two alphas.
            var newFadeValue = Mathf.SmoothStep(fadeFrom, fadeTo, timePassed / inTime);

            foreach (var renderer in renderers)
            {
                if (!renderer.material.HasProperty("_Color"))
                    continue;
                var col = renderer.material.color;
                col.a = newFadeValue;
                renderer.material.color = col;
            }

            yield return null;

            timePassed += Time.deltaTime;

        }

        // The loop usually ends just before the fraction reaches 1, so this pass sets the target
        // alpha exactly.
        foreach (var renderer in renderers)
        {
            if (!renderer.material.HasProperty("_Color"))
                continue;
            var col = renderer.material.color;
            col.a = fadeTo;
            renderer.material.color = col;
        }

        isFading = false;

        yield return null;
    }
}
