/*
 * A draining bite: it deals ability damage to the enemy, then heals the player by that damage
 * times BaseValue2.
 */
using System.Collections;
using UnityEngine;

public class Bite : BattleAct
{
    public Bite()
    {
    }

    public override AbilityId GetAbilityId()
    {
        return AbilityId.Bite;
    }

    public override IEnumerator PerformAct(Transform targetPosition, PlayerController characterController, EnemyController enemyController)
    {
        characterController.characterAnimationController.animator.SetTrigger("SpellPrepare");
        characterController.characterAnimationController.animator.SetTrigger("SpellBite");
        ReduceStamina(characterController.PlayerData);
        ReduceFocus(characterController.PlayerData);

        yield return new WaitForSeconds(1.75f);

        int dmg = ability.GetBaseValue1();

        AttackData ad = new AttackData();
        ad.damage = dmg;
        ad.damageType = ability.DamageType;
        // Crit chance is forced to zero. processAttackOnEnemy is not called, so AttackData
        // produces no hit text or camera shake.
        ad.critChance = 0;
        ad.pointOfImpact = enemyController.defaultMessageAnchor;

        enemyController.EnemyData.takeDamage(ad);

        yield return new WaitForSeconds(1.0f);

        // Healing uses the base damage, not the damage the enemy actually took: 20 damage with a
        // BaseValue2 of 2 heals 40, even if the enemy took less.
        characterController.PlayerData.heal(dmg * ability.BaseValue2, characterController.transform);

        yield return new WaitForSeconds(2.0f);
    }
}
