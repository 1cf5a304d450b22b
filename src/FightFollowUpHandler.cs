using UnityEngine;

using CodeStage.AntiCheat.ObscuredTypes;

public class FightFollowUpHandler : MonoBehaviour {

	//Hardcoded
	public static EnemyEnum GetFollowUpFight(ObscuredInt enemyEnum)
	{
		// Returns the next fight in a scripted chain, or NONE when the chain ends or the enemy has
		// no follow-up.
		EnemyEnum enumam = (EnemyEnum)(int)enemyEnum;

		if (enumam == EnemyEnum.SPIRIT_4SEALS_1)
			return EnemyEnum.SPIRIT_4SEALS_2;

		if (enumam == EnemyEnum.SPIRIT_4SEALS_2)
			return EnemyEnum.SPIRIT_4SEALS_3;

		if (enumam == EnemyEnum.SPIRIT_4SEALS_3)
			return EnemyEnum.SPIRIT_4SEALS_4;

		if (enumam == EnemyEnum.HOODEDFIGURE_HOODEDTENTAREA_1)
			return EnemyEnum.HOODEDFIGURE_HOODEDTENTAREA_2;

		if (enumam == EnemyEnum.HOODEDFIGURE_HOODEDTENTAREA_2)
			return EnemyEnum.HOODEDFIGURE_HOODEDTENTAREA_3;

		//Bandit camp
		if (enumam == EnemyEnum.GANGMEMBER_NORTHKAARJA_01)
			return EnemyEnum.GANGMEMBER_NORTHKAARJA_02;

		if (enumam == EnemyEnum.GANGMEMBER_NORTHKAARJA_02)
			return EnemyEnum.GANGMEMBER_NORTHKAARJA_03;

		if (enumam == EnemyEnum.GANGMEMBER_NORTHKAARJA_03)
			return EnemyEnum.GANGMEMBER_NORTHKAARJA_04;

		if (enumam == EnemyEnum.GANGMEMBER_NORTHKAARJA_04)
			return EnemyEnum.GANGLEADER_NORTHKAARJA;

		

		return EnemyEnum.NONE;
	}
}
