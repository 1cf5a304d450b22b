/*
 * Base component for enemy actions. It holds the inspector settings for one act and caches the
 * BattleController through Init, which Awake calls and subclasses may override. PerformAct is the
 * coroutine subclasses supply; the base version returns null.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class MonsterAct : MonoBehaviour {
	public string actName;
	public ObscuredInt probability;
	public ObscuredFloat doOnlyBelowHealth;
	public ObscuredFloat doOnlyAboveHealth;
	public ObscuredInt limitPerFight;
	public ObscuredBool hasLimitPerFight;
	public ObscuredBool isRanged;
	public ObscuredString triggerName;

	[HideInInspector]
	public ObscuredFloat calculatedProbability;

	public float secondsDelay;

	protected BattleController battleController;

    private void Awake()
    {
		Init ();
    }

    public virtual void Init () {
		battleController = FindObjectOfType <BattleController>();
	}

	public virtual IEnumerator PerformAct(Transform attackEnemyAt, PlayerController playerController, EnemyController enemyController) {
		return null;
	}

	protected virtual void printActName(){
		if (actName != null) {
			H.print ("Performing act " + actName + "!");
		}
	}
}
