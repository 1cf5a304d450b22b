/*
 * Enemy attack whose base damage is fixed in Init from the enemy's level and inspector offsets,
 * then randomised on each attack. Melee attacks run to the player, use the player's dodge and
 * block chances, and run back. Ranged attacks stay in place and skip those chances.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class MonsterAttack : MonsterAct {

	public ObscuredInt damageOffset;
	public ObscuredFloat damageRangeOffset;
	private ObscuredInt damage;
	private ObscuredFloat damageRange;
	public DamageType DamageType; 

	/// <summary>
	/// Overrides the base Init without calling it, so battleController is not looked up here. An
	/// EnemyController must sit on the same GameObject.
	/// </summary>
	public override void Init()
	{
		int level = gameObject.GetComponent <EnemyController> ().EnemyData.Level;
		// Level 3 with damageOffset 2 gives 3 × MonsterAttackValuePerLevel + 2 +
		// MonsterAttackValueBase.
		damage = level * GameConstants.MonsterAttackValuePerLevel + damageOffset + GameConstants.MonsterAttackValueBase;
		damageRange = GameConstants.MonsterDamageRangePerLevel + damageRangeOffset;
		// None is replaced by Blunt, so every attack carries a damage type.
		if (DamageType == DamageType.None) {
			DamageType = DamageType.Blunt;
		}
	}

	public override IEnumerator PerformAct(Transform attackEnemyAt, PlayerController playerController, EnemyController enemyController)
	{
		printActName ();
		if (!isRanged) {
			yield return StartCoroutine (enemyController.runToPlayerRoutine (enemyController.runToEnemySpeed));
		}
		if (enemyController.animator != null) {
			enemyController.animator.SetTrigger (triggerName);
		}
		yield return new WaitForSeconds (secondsDelay);
		AttackData ad = new AttackData ();
		ad.damage = H.getRandomInRange(damage, damageRange);
		ad.damageType = DamageType;
		if (!isRanged) {
			ad.dodgeChance = playerController.PlayerData.DodgeChance;
			ad.blockChance = playerController.PlayerData.BlockChance;
		}
		// Monster attacks never crit.
		ad.critChance = 0f;
		ad.pointOfImpact = playerController.defaultMessageAnchor;
		// Damage goes to the player data first. The processAttackOnPlayer coroutine is then
		// started but not awaited.
		playerController.PlayerData.takeDamage (ad);
		StartCoroutine (ad.processAttackOnPlayer (playerController));
		if (!isRanged) {
			yield return StartCoroutine (enemyController.runToStartPosRoutine (0f, true));
		}
	}
}
