/*
 * Casts a dark damage-over-time spell. After the casting animation and the swarm effect at the
 * enemy, it registers a DOTBatSwarm effect with the player's effect manager, then shows a label
 * over the enemy.
 */
using System.Collections;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class BatSwarm : BattleAct
{
    public BatSwarm()
    {
    }

    public override AbilityId GetAbilityId()
    {
        return AbilityId.BatSwarm;
    }

    public override IEnumerator PerformAct(Transform targetPosition, PlayerController characterController, EnemyController enemyController)
    {
        characterController.characterAnimationController.animator.SetTrigger("SpellPrepare");
        characterController.characterAnimationController.animator.SetTrigger("Spell01");
        ReduceStamina(characterController.PlayerData);
        ReduceFocus(characterController.PlayerData);
        yield return new WaitForSeconds(0.5f);

        characterController.StartCoroutine(MonoSingleton<FXManager>.Instance.batSwarmStartFXPlay(enemyController.creatureTransform));

        yield return new WaitForSeconds(0.8f);

        DOTBatSwarm dot = new DOTBatSwarm(battleController);
        dot.damage = ability.GetBaseValue1();
        dot.overTurns = ability.BaseValue2;

        dot.attackData = new AttackData();
        // Total damage is spread across the turns: 60 over 3 turns gives each tick an AttackData
        // of 20 dark damage, shown at the enemy's message anchor.
        dot.attackData.damage = ability.GetBaseValue1() / dot.overTurns;
        dot.attackData.damageType = DamageType.Dark;
        dot.attackData.pointOfImpact = enemyController.defaultMessageAnchor;

        // The label waits until the effect manager has finished adding the effect.
        yield return battleController.StartCoroutine(characterController.oteManager.addEffect(characterController.PlayerData, enemyController.EnemyData, dot));


        MonoSingleton<InBattleText>.Instance.CreateText("Bat Swarm", enemyController.defaultMessageAnchor);

        yield return new WaitForSeconds(1.0f);
    }
}
