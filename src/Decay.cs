/*
 * Casts a fixed damage-over-time curse. After the animation it adds a SimpleDOTMagic effect on the
 * enemy through the player's effect manager, then announces it.
 */
using System.Collections;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class Decay : BattleAct
{
    public Decay()
    {
    }

    public override AbilityId GetAbilityId()
    {
        return AbilityId.Bite;
    }

    public override IEnumerator PerformAct(Transform targetPosition, PlayerController characterController, EnemyController enemyController)
    {
        characterController.characterAnimationController.animator.SetTrigger("SpellPrepare");
        characterController.characterAnimationController.animator.SetTrigger("Spell02");
        ReduceStamina(characterController.PlayerData);
        ReduceFocus(characterController.PlayerData);

        yield return new WaitForSeconds(2f);

        SimpleDOTMagic ote = new SimpleDOTMagic(battleController);
        // Damage 30 and a duration of 3 turns are constants here; they are not read from the
        // ability's base values.
        ote.damage = 30;
        ote.overTurns = 3;

        // The announcement waits until addEffect has completed.
        yield return battleController.StartCoroutine(characterController.oteManager.addEffect(characterController.PlayerData, enemyController.EnemyData, ote));
        MonoSingleton<InBattleText>.Instance.CreateText("Afflicted by Decay!", enemyController.transform);

        yield return new WaitForSeconds(1.3f);
    }
}
