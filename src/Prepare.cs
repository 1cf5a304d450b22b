/*
 * A buff spell. After the casting animation it adds an IncreaseStaminaRegenEffect that raises
 * stamina regen by GetBaseValue1 for BaseValue2 turns, then announces it over the player.
 */
using System.Collections;
using UnityEngine;

public class Prepare : BattleAct
{
    public Prepare()
    {
    }

    public override AbilityId GetAbilityId()
    {
        return AbilityId.Prepare;
    }

    public override IEnumerator PerformAct(Transform targetPosition, PlayerController characterController, EnemyController enemyController)
    {
        characterController.characterAnimationController.animator.SetTrigger("SpellPrepare");
        characterController.characterAnimationController.animator.SetTrigger("Spell01");
        // Only focus is spent; no stamina is deducted.
        ReduceFocus(characterController.PlayerData);

        yield return new WaitForSeconds(1.3f);

        IncreaseStaminaRegenEffect ote = new IncreaseStaminaRegenEffect(battleController);
        ote.increaseBy = ability.GetBaseValue1();
        ote.overTurns = ability.BaseValue2;

        // Enemy data comes first and player data second here, the reverse of the order the
        // damage-over-time spells use when they target the enemy.
        yield return battleController.StartCoroutine(characterController.oteManager.addEffect(enemyController.EnemyData, characterController.PlayerData, ote));
        MonoSingleton<InBattleText>.Instance.CreateText("Stamina regen increased!", characterController.transform);

        yield return new WaitForSeconds(1.0f);
    }
}
