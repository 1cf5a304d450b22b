/*
 * Plays random idle animation variants on a character's animator. On enable, each configured
 * variant gets its own coroutine loop. Each loop waits intervalSeconds, rolls a percentage, and
 * sets the variant's trigger and integer parameter. It does so only when the roll passes and the
 * character is in combat idle, is not hidden, and has something in the left hand.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(CharacterAnimationController))]
public class CharacterIdleVariantController : MonoBehaviour {

    CharacterAnimationController animationController;
    CharacterAppearanceController appearanceController;

    [System.Serializable]
    public class IdleVariant
    {
        public string trigger;
        public string triggerTypeKey;
        /// <summary>
        /// Value written to the animator integer named by triggerTypeKey.
        /// </summary>
        [Range(0, 10)]
        public int triggerType;
        [Range(1, 60)]
        public int intervalSeconds;
        /// <summary>
        /// Percent chance, checked once per interval.
        /// </summary>
        [Range(0, 100)]
        public int probability;
    }

    public IdleVariant[] variants;

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

    }

    void Awake()
    {
        animationController = transform.GetComponent<CharacterAnimationController>();
        appearanceController = transform.GetComponent<CharacterAppearanceController>();
    }

    void OnEnable()
    {
        initIdleVariants();
    }

    void initIdleVariants()
    {
        foreach (var varient in variants)
        {
            StartCoroutine(idleVariantChecker(varient));
        }
    }

    IEnumerator idleVariantChecker(IdleVariant iv)
    {
        yield return new WaitForSeconds(iv.intervalSeconds);

        // The integer overload returns 0 to 99, so a probability of 100 always passes and 0 never
        // does. A probability of 30 passes on 30 of the 100 values.
        var randomNumber = Random.Range(0, 100);
        
        if (randomNumber < iv.probability && shouldTriggerIdleAnimations())
        {
            animationController.animator.SetTrigger(iv.trigger);
            animationController.animator.SetInteger(iv.triggerTypeKey, iv.triggerType);
        }
        
        // Each cycle ends by starting a fresh coroutine for the same variant instead of looping in
        // place.
        StartCoroutine(idleVariantChecker(iv));
    }

    bool shouldTriggerIdleAnimations()
    {
        // The animator state check looks at layer 0 only, by the state name "CombatIdle".
        return Singleton<CharacterEquipment>.Instance.HasAnythingEquipped(ItemSlotType.HandLeft)
            && !appearanceController.isHidden
            && animationController.animator.GetCurrentAnimatorStateInfo(0).IsName("CombatIdle")
            ;
    }
}
