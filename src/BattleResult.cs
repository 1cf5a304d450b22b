/*
 * Collects what a won battle yields: the enemy data for each beaten enemy id, plus gold,
 * experience and whether a new might attack was earned.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

using CodeStage.AntiCheat.ObscuredTypes;

public class BattleResult
{
	public List<EnemyData> enemyDefeated = new List<EnemyData> ();

	public BattleResult ()
	{
	}

	public BattleResult (List<ObscuredInt> enemies)
	{
		if (enemies != null) {
			// Any exception, such as an id MonsterManager cannot resolve, ends the whole loop
			// after a warning, so ids after it are not added.
			try {
				foreach (ObscuredInt enemy in enemies) {
					
					EnemyData enemyData = Singleton<MonsterManager>.Instance
                        .GetMonster((EnemyEnum)(int)enemy)
                        .GetComponent<EnemyController>().EnemyData;
					enemyData.enemyId = enemy;
					enemyDefeated.Add (enemyData);
				}
			} catch (Exception) {
				Debug.LogWarning ("Could not find enemy");
			}
		}
	}

	public ObscuredInt Gold { get; set; }

	public bool NewMightAttack { get; set; }

	public ObscuredInt Xp { get; set; }
}
