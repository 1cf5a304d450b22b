/*
 * Loads the monster prefab whose Resources path equals the enemy's enum name.
 */
using UnityEngine;

public class MonsterManager : Singleton<MonsterManager>
{
	public GameObject GetMonster(EnemyEnum enemy)
	{
		H.print("GetMonster: " + enemy.ToString());
		// Resources.Load returns null when no prefab has that name.
		return Resources.Load<GameObject>(enemy.ToString());
	}
}
