/*
 * Runs one enemy's turns in battle. Start caches the enemy's acts, animator and body, and
 * InitEnemyController prepares its EnemyData for the fight. Each turn, doActionsForTurn either
 * spends the turn stunned or picks an act and runs it as a coroutine. An act is chosen by
 * filtering out acts with no per-fight uses left or the wrong health band, then rolling weighted
 * by probability. The movement coroutines slide the creature transform between anchors while
 * firing the run and idle animator triggers.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using Random = UnityEngine.Random;
public class EnemyController : MonoBehaviour
{
	public Transform frontAnchor;
	public Transform backAnchor;
	public OverTurnsEffectManager oteManager;
	public Transform creatureTransform;
	public Transform defaultMessageAnchor;
	public EnemyData EnemyData;

	[HideInInspector]
	public Puppet2D_GlobalControl puppetController;
	
	private MonsterAct[] acts;

	public float runToEnemySpeed = 0.5f;
	
	[HideInInspector]
	public Animator animator;
    [HideInInspector]
    public Rigidbody2D rigidBody2D;
	private string animator_health = "health";
	private string animator_run = "Run";
	private string animator_idle = "Idle";
	private string animator_gethit = "gethit";

	public bool stunned = false;

	public void Start()
	{
		// Every MonsterAct component on this object goes into the pool that getNextAttack draws
		// from.
		acts = GetComponents<MonsterAct>();
		animator = GetComponent<Animator>();
        rigidBody2D = GetComponent<Rigidbody2D>();
        if(animator)
			animator.SetInteger(animator_health, EnemyData.Health);
		puppetController = GetComponent<Puppet2D_GlobalControl>();
	}
	
	public void Update(){
		// The health parameter is resynced every frame, so animator transitions follow damage
		// taken between turns.
		if(animator)
			animator.SetInteger(animator_health, EnemyData.Health);
	}

	public EnemyData InitEnemyController()
	{
		EnemyData.transformAnchor = defaultMessageAnchor;
		EnemyData.InitResistance();
		EnemyData.healMaxInstant();
		return EnemyData;
	}

	public IEnumerator doActionsForTurn(Transform attackEnemyAt, PlayerController playerController)
	{
		if (stunned)
		{
			MonoSingleton<InBattleText>.Instance.CreateText("STUNNED!", defaultMessageAnchor);
			// A stun costs exactly one turn: it is cleared here, so the next call acts normally.
			stunned = false;
			yield return new WaitForSeconds(2f);
		}
		else
		{
			MonsterAct mact = getNextAttack();
			yield return StartCoroutine(mact.PerformAct(attackEnemyAt, playerController, this));
		}
	}

	public MonsterAct getNextAttack()
	{
		// This is the health fraction; for example, 30 of 120 gives 0.25.
		float currentHealthPercent = EnemyData.Health / (float)EnemyData.maxHealth;

		List<MonsterAct> list = new List<MonsterAct>(acts);
		list.RemoveAll(x => x.hasLimitPerFight && !(x.limitPerFight >  0));
		// A threshold of zero means no limit. Otherwise the fraction must be strictly below it: at
		// 0.25, a threshold of 0.5 keeps the act and 0.2 drops it.
		list.RemoveAll(x => x.doOnlyBelowHealth > 0  &&  currentHealthPercent >= x.doOnlyBelowHealth);
		list.RemoveAll(x => x.doOnlyAboveHealth > 0  &&  currentHealthPercent <= x.doOnlyAboveHealth );

		return returnThisAttack( getRandomActFromList(list) );
		
	}

	private MonsterAct returnThisAttack(MonsterAct ma)
	{
		// Only limited acts use up a charge, and the charge is spent when the act is chosen,
		// before it is performed.
		if(ma.hasLimitPerFight)
			ma.limitPerFight--;
		H.print("Decreasing limitPerFight to "+ma.limitPerFight+" for attack "+ma.actName );
		if (ma.limitPerFight < 0)
			Debug.LogWarning("MonsterAct limit is below 0!");
		return ma;
	}

	public void gotHit()
	{
		setAnimatorTrigger(animator_gethit);
	}

	private MonsterAct getRandomActFromList(List<MonsterAct> acts)
	{
		// The roll is an integer in [0, sum), walked through the acts by subtracting each weight.
		// With weights 1 and 3, a roll of 0 picks the first act and rolls of 1 to 3 pick the
		// second.
		int probabilityAccumulate = 0;
		List<ObscuredInt> probabilities = acts.Select(x => x.probability).ToList();
		foreach (var item in probabilities)
		{
			probabilityAccumulate += item;
		}

		// Sorting ascending changes the walk order but not each act's odds.
		acts = acts.OrderBy(x => (int)x.probability).ToList();

		foreach (var item in acts)
		{
			H.print(item.actName + " " + item.probability);
		}

		int randomNumber = Random.Range(0, probabilityAccumulate);

		H.print("Sum: " + probabilityAccumulate + ". Enemy roll: " + randomNumber + ".");

		foreach (var act in acts)
		{
			if (randomNumber < act.probability)
			{
				return act;
			}
			randomNumber -= act.probability;
		}

		Debug.LogWarning ("Did not find any MonsterAct!");
		return acts.FirstOrDefault();
	}

	public IEnumerator runToPlayerRoutine(float runSpeed = 0){
		// A speed of zero stands for the default runToEnemySpeed.
		if(runSpeed == 0)
			runSpeed = runToEnemySpeed;
		yield return StartCoroutine(runTo(MonoSingleton<AnchorManager>.Instance.playerFrontPosition.position, runSpeed));
	}

    public void resetVelocity()
    {
        rigidBody2D.velocity = Vector2.zero;
    }

	public IEnumerator runToStartPosRoutine(float runSpeed = 0, bool waitForCurrentAnimation = false)
	{
		if(runSpeed == 0)
			runSpeed = runToEnemySpeed;
		// When asked, the enemy finishes the rest of its current animation state first.
		float timeLeft = waitForCurrentAnimation ? getTimeLeftForCurrentAnimation() : 0;
		if(timeLeft > 0) 
			yield return new WaitForSeconds(timeLeft);
		yield return StartCoroutine(runTo(MonoSingleton<AnchorManager>.Instance.enemyStartPosition.position, runSpeed));
	}
	
	public float getTimeLeftForCurrentAnimation()
	{
		if(animator == null)
			return 0;
		
		var info = animator.GetCurrentAnimatorStateInfo(0);
		// A 2-second state at normalizedTime 0.75 leaves 0.5 seconds. Looping states past 1 give a
		// negative value, which the caller's positive check skips.
		return info.length*(1-info.normalizedTime);
	}

	public IEnumerator runTo(Vector3 targetPosition, float speed)
	{
		// The direction is fixed at the start, and each step moves speed units (the last one only
		// what is left) and then waits 0.01 seconds.
		Vector3 direction = ( targetPosition - creatureTransform.position).normalized;
		float distance = (targetPosition - creatureTransform.position).magnitude;
		int i = 0;
		setAnimatorTrigger(animator_run);
		
		while(distance> 0.1f){
			creatureTransform.position += direction * Mathf.Min(speed, distance);
			
			distance = (targetPosition - creatureTransform.position).magnitude;
			
			i++;
			print(i);
			// After 3000 steps, the position snaps to the target and the loop exits.
			if(i > 3000){ Debug.LogError("Runaway while loop :("); distance=0; creatureTransform.position = targetPosition; }
			yield return new WaitForSeconds(0.01f);
		}
		
		// The loop stops within 0.1 of the target, so the position is set exactly here.
		creatureTransform.position = targetPosition;
		setAnimatorTrigger(animator_idle);
	}

	void setAnimatorTrigger(string trigger)
	{
		H.print("Trying to set enemy animator trigger "+trigger);
		if(animator != null)
			animator.SetTrigger(trigger);
	}

	public void flipPlayer(bool flip)
	{
		puppetController.flip = flip;
	}

}
