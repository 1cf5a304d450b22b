/*
 * Rolls at random every intervalSeconds and fires the Animator trigger with a chance of about
 * probability percent.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(Animator))]
public class BlinkBehaviour : MonoBehaviour
{
    public string trigger;
    [Range(1, 60)]
    public int intervalSeconds = 3;
    
    [Range(0, 100)]
    public int probability = 50;
    
    private Animator animationController;

    private void Start()
    {
        animationController = gameObject.GetComponent<Animator>();
        StartCoroutine(idleVariantChecker());
    }

    IEnumerator idleVariantChecker()
    {
        yield return new WaitForSeconds(intervalSeconds);

        // With int arguments the upper bound is excluded, giving 0 to 99; probability 50 fires on
        // 50 of 100 values, and 0 never fires.
        var randomNumber = Random.Range(0, 100);
        if (randomNumber < probability)
        {
            animationController.SetTrigger(trigger);
        }

        // Each pass starts a new copy of itself, so the checks continue until the GameObject is
        // deactivated or destroyed.
        StartCoroutine(idleVariantChecker());
    }
}
