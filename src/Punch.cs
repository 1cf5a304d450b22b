/*
 * A bare-hand blunt attack. The player runs to the enemy unless move is cleared, swings with the
 * hand the act is held in, then deals damage computed from the hand-held item and its action.
 */
using System.Collections;
using UnityEngine;

public class Punch : HandHeldAct
{
    public Punch()
    {
    }

    public override IEnumerator PerformAct(Transform targetPosition, PlayerController playerController, EnemyController enemyController)
    {
        if (this.move)
        {
            yield return playerController.StartCoroutine(playerController.characterAnimationController.runToEnemyRoutine(0.0f));
        }

        if (this.inHand == HeldInHand.Left)
        {
            playerController.characterAnimationController.animator.SetTrigger("PunchL");
        }
        else
        {
            playerController.characterAnimationController.animator.SetTrigger("PunchR");
        }
        ReduceStamina(playerController.PlayerData);
        ReduceFocus(playerController.PlayerData);

        // Damage is applied half a second after the trigger, before the animation ends.
        yield return new WaitForSeconds(0.5f);

        AttackData ad = new AttackData();
        ad.damage = playerController.PlayerData.getHandHeldDamage(this.handHeld, this.handHeldAction);
        ad.damageType = DamageType.Blunt;
        // Crit chance comes from the character's stats, not from the hand-held item.
        ad.critChance = Singleton<Character>.Instance.CriticalChance;
        ad.pointOfImpact = enemyController.defaultMessageAnchor;

        enemyController.EnemyData.takeDamage(ad);

        ad.processAttackOnEnemy(enemyController);

        // PostActEvent fires only after the punch animation has fully finished.
        yield return playerController.StartCoroutine(playerController.characterAnimationController.waitForCurrentAnimationToFinish());

        PostActEvent();
    }
}
