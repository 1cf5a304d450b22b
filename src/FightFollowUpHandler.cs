/*
 * Maps an enemy id to the fight that directly follows it in a chained encounter, or to
 * EnemyEnum.NONE when the fight has no follow-up.
 */
using UnityEngine;

using CodeStage.AntiCheat.ObscuredTypes;

public class FightFollowUpHandler : MonoBehaviour {

	//Hardcoded
	public static EnemyEnum GetFollowUpFight(ObscuredInt enemyEnum)
	{
		// Chains traced: SPIRIT_4SEALS 1 to 2 to 3 to 4, HOODEDFIGURE_HOODEDTENTAREA 1 to 2 to 3,
		// and GANGMEMBER_NORTHKAARJA 01 through 04 then GANGLEADER_NORTHKAARJA; the last of each
		// chain falls through to NONE.
		EnemyEnum enemy = (EnemyEnum)(int)enemyEnum;

		if (enemy == EnemyEnum.SPIRIT_4SEALS_1)
			return EnemyEnum.SPIRIT_4SEALS_2;

		if (enemy == EnemyEnum.SPIRIT_4SEALS_2)
			return EnemyEnum.SPIRIT_4SEALS_3;

		if (enemy == EnemyEnum.SPIRIT_4SEALS_3)
			return EnemyEnum.SPIRIT_4SEALS_4;

		if (enemy == EnemyEnum.HOODEDFIGURE_HOODEDTENTAREA_1)
			return EnemyEnum.HOODEDFIGURE_HOODEDTENTAREA_2;

		if (enemy == EnemyEnum.HOODEDFIGURE_HOODEDTENTAREA_2)
			return EnemyEnum.HOODEDFIGURE_HOODEDTENTAREA_3;

		//Bandit camp
		if (enemy == EnemyEnum.GANGMEMBER_NORTHKAARJA_01)
			return EnemyEnum.GANGMEMBER_NORTHKAARJA_02;

		if (enemy == EnemyEnum.GANGMEMBER_NORTHKAARJA_02)
			return EnemyEnum.GANGMEMBER_NORTHKAARJA_03;

		if (enemy == EnemyEnum.GANGMEMBER_NORTHKAARJA_03)
			return EnemyEnum.GANGMEMBER_NORTHKAARJA_04;

		if (enemy == EnemyEnum.GANGMEMBER_NORTHKAARJA_04)
			return EnemyEnum.GANGLEADER_NORTHKAARJA;

		

		return EnemyEnum.NONE;
	}
}
