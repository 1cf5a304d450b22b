/*
 * Base component for a player's battle action. Start decides whether the action's GameObject stays
 * active, and PerformAct is the coroutine that subclasses override to play animations and apply
 * costs and effects. Subclasses backed by an ability return its AbilityId. Start then fetches that
 * ability, copies its focus cost and fills the two child labels, and hides the object when the
 * ability is missing or its requirement is unmet. setupHHVariables finds the scene objects once,
 * and PerformActRoutineOnEnemy passes them to PerformAct.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class BattleAct : MonoBehaviour
{
	public HeldInHand inHand;
	public HandHeld handHeld;
	public HandHeldAction handHeldAction;
	[HideInInspector]
	public int StaminaCost;
	[HideInInspector]
	public int FocusCost;
	public Ability ability;

	private Transform hh_attackEnemyAt;
	private PlayerController hh_characterController;
	private EnemyController hh_enemyController;
	protected BattleController battleController;
	/// <summary>
	/// Only read in Start. When it is false, an action with AbilityId.None hides itself.
	/// </summary>
	protected bool IsHandHeldAction;
	public bool isFreeStrike;

	public virtual void Start()
	{
		// The lookups run once; a non-null hh_characterController marks them as done.
		if (hh_characterController == null) {
			setupHHVariables ();
		}
        if (GetAbilityId () != AbilityId.None) {
			ability = AbilityManager.Instance.GetAbility (GetAbilityId ());
			if (ability != null && ability.IsRequirmentFullfilled ()) {
				gameObject.SetActive (true);

				FocusCost = ability.FocusCost;
				SetLabelData ();
			} else {
				gameObject.SetActive (false);
			}
		} else {
			// With no ability, the object stays active only when IsHandHeldAction is true.
			if (!IsHandHeldAction) {
				gameObject.SetActive (false);
			}
		}
	}

	public void SetLabelData(){
		if (ability != null) {
			// Child 0 must carry the name label and child 1 the focus-cost label.
			transform.GetChild (0).GetComponent<UILabel> ().text = ability.Name.ToUpperInvariant();
			transform.GetChild (1).GetComponent<UILabel> ().text = ability.FocusCost.ToString ();
		}
	}

    public virtual AbilityId GetAbilityId()
    {
        return AbilityId.None;
    }

	public virtual IEnumerator PerformAct( Transform attackEnemyAt, PlayerController characterController, EnemyController enemyController) {
		//can use for regular attacks
		yield return characterController.StartCoroutine (characterController.characterAnimationController.runToEnemyRoutine (0f));
		yield return characterController.StartCoroutine (characterController.characterAnimationController.attack ());
		yield return characterController.StartCoroutine (characterController.characterAnimationController.runToStartPosRoutine (0f));
	}

	public void PerformActRoutineOnEnemy (){
		if (hh_characterController == null) {
			setupHHVariables ();
		}
		StartCoroutine (PerformAct(hh_attackEnemyAt, hh_characterController, hh_enemyController));
	}

	private void setupHHVariables(){
		hh_attackEnemyAt = AnchorManager.Instance.enemyFrontPosition;
		hh_characterController = FindObjectOfType<PlayerController>();
		hh_enemyController = FindObjectOfType <EnemyController>();
		battleController = FindObjectOfType <BattleController>();
	}

	protected void SetFocusAndRage(PlayerController characterController){
		// Deducts both costs directly, with no isFreeStrike check, unlike ReduceFocus and
		// ReduceStamina below.
		characterController.PlayerData.Focus = characterController.PlayerData.Focus - FocusCost;
		characterController.PlayerData.Stamina = characterController.PlayerData.Stamina - StaminaCost;
	}

	protected void ReduceFocus(PlayerData playerData){
		if (!isFreeStrike) {
			playerData.ReduceFocus (FocusCost);
		}
	}

	protected void ReduceStamina(PlayerData playerData){
		if (!isFreeStrike) {
			playerData.ReduceStamina (StaminaCost);
		}
	}

	protected void PostActEvent(){
	}

	public string getActName(){
		if (handHeldAction == null) {
			// Ability acts have no handHeldAction, so in that case the name comes from the
			// ability, which must then be set.
			return ability.Name;
		} else {
			return handHeldAction.ActionName;
		}

	}
}
