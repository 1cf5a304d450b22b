/*
 * Casts a direct damage spell. After the casting animation it deals GetBaseValue1 damage of the
 * ability's type to the enemy and shows the hit feedback.
 */
using System.Collections;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class Conjure : BattleAct
{
    public Conjure()
    {
    }

    public override AbilityId GetAbilityId()
    {
        return AbilityId.Conjure;
    }

    public override IEnumerator PerformAct(Transform targetPosition, PlayerController characterController, EnemyController enemyController)
    {
        characterController.characterAnimationController.animator.SetTrigger("SpellPrepare");
        characterController.characterAnimationController.animator.SetTrigger("SpellDarkness");
        ReduceStamina(characterController.PlayerData);
        ReduceFocus(characterController.PlayerData);

        yield return new WaitForSeconds(1.75f);

        AttackData ad = new AttackData();
        ad.damage = ability.GetBaseValue1();
        ad.damageType = ability.DamageType;
        ad.pointOfImpact = enemyController.defaultMessageAnchor;

        enemyController.EnemyData.takeDamage(ad);
        // processAttackOnEnemy shows actualDamageTaken and the crit and stun flags, and this
        // method sets none of them, so it runs after takeDamage.
        ad.processAttackOnEnemy(enemyController);

        yield return new WaitForSeconds(1.3f);
    }
}
