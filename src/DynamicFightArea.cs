/*
 * A fight zone that starts random fights while the player walks in it instead of on interaction.
 * Its chance per step comes from the configured monster presence.
 */
using UnityEngine;

public class DynamicFightArea : FightArea
{
    public DynamicFightAreaMonsterPresence threshold;

    void Start()
    {
        // IsDynamic makes AreaManager keep this zone as the dynamic interactable rather than the
        // static one.
        IsDynamic = true;
    }

    public override void OnMoveOn()
    {
        // The integer Random.Range excludes 100000, so the chance per call is threshold / 100000.
        // For Normal, 65 gives 0.065% per physics step.
        if (UnityEngine.Random.Range(0, 100000) < GetThresHoldValue())
        {
            // Resetting the step count means the steps threshold in AreaManager must be passed
            // again before the next roll.
            CharacterMovement.Instance.StepsSinceDynamicFight = 0;
            FightInitializer.StartFight(GetMonsterId(), this);
        }
    }

    public int GetThresHoldValue()
    {
        int baseValue = 5;
        switch (threshold)
        {
            case DynamicFightAreaMonsterPresence.VeryLittle:
                return baseValue * 1;
            case DynamicFightAreaMonsterPresence.Little:
                return baseValue * 6;
            case DynamicFightAreaMonsterPresence.Normal:
                return baseValue * 13;
            case DynamicFightAreaMonsterPresence.Much:
                return baseValue * 30;
            case DynamicFightAreaMonsterPresence.VeryMuch:
                return baseValue * 200;
            default:
                throw new System.Exception("Value not implemented");
        }
    }
}
