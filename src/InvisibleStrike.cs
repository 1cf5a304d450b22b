/*
 * Waits half a second and returns; it spends no stamina or focus and deals no damage.
 */
using System.Collections;
using UnityEngine;

public class InvisibleStrike : BattleAct
{
    public InvisibleStrike()
    {
    }

    public override IEnumerator PerformAct(Transform targetPosition, PlayerController characterController, EnemyController enemyController)
    {
        yield return new WaitForSeconds(0.5f);
    }
}
