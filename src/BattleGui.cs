/*
 * Drives an NGUI battle screen: it binds to a player and an opponent in SetupGui and subscribes to
 * their OnCreatureDataChange events, so each change starts coroutines that animate the health,
 * focus and stamina bars. Bars show the missing share of each value. Preview sliders and labels
 * project focus and stamina after every act queued in a BattleController. The class also builds a
 * clickable button per queued act, switches skill tabs, shows the bleed and poison meters each
 * frame, and plays shake and message tweens.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class BattleGui : MonoBehaviour
{
	[HideInInspector]
	public TweenPosition shakeStaminaPreviewTween;
	[HideInInspector]
	public TweenPosition shakeFocusPreviewTween;
	
	public GameObject bleedMeterGameObject;
	public GameObject poisonMeterGameObject;
	public UISprite bleedFilling;
	public UISprite poisonFilling;
	public UIGrid battleActsTable;
	public GameObject BattleActButtonPrefab;

	public UISlider playerHealthSlider;
	public UISlider opponentHealthSlider;
	public UILabel playerHealthSliderLabel;
	public UILabel opponentHealthSliderLabel;
	public UILabel playerNameLabel;
	public UILabel opponentNameLabel;

	public UILabel playerFocusLabel;
	public UILabel playerStaminaLabel;
	public UISlider playerFocusSlider;
	public UISlider playerStaminaSlider;
	public UISlider playerStaminaPreviewSlider;
	public UISlider playerFocusPreviewSlider;

	public GameObject actButtons;
	/// <summary>
	/// Resting local position of actButtons, captured on first setup; ShowAttackingGUI tweens the
	/// panel to this point or 300 units below it.
	/// </summary>
	private Vector3 startPos;

	public SkillsButton[] skillsbuttons;
	public Color skillsButtonColorNormal;
	public Color skillsButtonColorSelected;
	public Color skillsLabelColorNormal;
	public Color skillsLabelColorSelected;

	public CreatureData playerData;
	public EnemyData enemyData;

	public GameObject charHealthBar;
	public GameObject oppHealthBar;

	public GameObject Settings;

	public UIButton goSkipButton;
	public UILabel goSkipButtonLabel;
	static string GO = "GO";
	static string SKIP = "SKIP TURN";
	public static string STRIKE = "STRIKE";


	public Color goColor;
	public Color skipColor;

	public GameObject weaponActionsMenu;

	public UIButton weaponButton;

	public static readonly string TEXT_NOT_ENOUGH_FP = "NOT ENOUGH FOCUS!";
	public static readonly string TEXT_CANNOT_DO_THAT = "CANNOT DO THAT!";
	public static readonly string TEXT_EXTENDED_COMBO = "EXTENDED COMBO!";

	/// <summary>
	/// Tab selected by skillsButtonClicked, so ShowAttackingGUI can reopen it after the menu is
	/// rebuilt.
	/// </summary>
	public UIButton activeUiButton;

	public GameObject[] queueTurnItems;
	public GameObject[] directTurnItems;

	//bop system labels
	public GameObject comboLabelGameObject;
	public GameObject bigMessageLabelGameObject;
	private UITweener[] comboLabelTweens;
	private UITweener[] bigMessageLabelTweens;
	private UILabel bigMessageLabel;

	//New Act Overview
	public GameObject[] adminButtons;
	
	//Hand held Stuff
	public HandHeldGUIElements leftHandGUI;
	public HandHeldGUIElements rightHandGUI;

	public void Start()
	{
		// Each label's tweens are cached once so the play methods can restart them all without
		// looking them up again.
		comboLabelTweens = comboLabelGameObject.GetComponents<UITweener>();
		bigMessageLabelTweens = bigMessageLabelGameObject.GetComponents<UITweener>();
		bigMessageLabel = bigMessageLabelGameObject.GetComponent<UILabel>();
		createFocusAndStaminaTweens();
		// weaponButton must match the button of an entry in skillsbuttons; otherwise
		// FirstOrDefault yields null and skillsButtonClicked throws.
		skillsButtonClicked(weaponButton);

		foreach(var adminButton in adminButtons)
		{
			adminButton.SetActive(false);
		}
	}

	public void Update()
	{
		// A meter shows only while its value is above zero, and its fill is value over max;
		// bleedMeter 3 of 10 gives a fill of 0.3.
		if(enemyData.bleedMeter > 0)
		{
			bleedMeterGameObject.SetActive(true);
			bleedFilling.fillAmount = enemyData.bleedMeter / (float)enemyData.bleedMeterMax; 
		}
		else
		{
			bleedMeterGameObject.SetActive(false);
		}

		if(enemyData.poisonMeter > 0)
		{
			poisonMeterGameObject.SetActive(true);
			poisonFilling.fillAmount = enemyData.poisonMeter / (float)enemyData.poisonMeterMax;
		}
		else
		{ 
			poisonMeterGameObject.SetActive(false);
		}
	}

	void createFocusAndStaminaTweens()
	{
		shakeStaminaPreviewTween = playerStaminaLabel.gameObject.AddComponent<TweenPosition>();
		// Shake runs from the label's current local position to a target built from its x plus 2,
		// ping-ponging every 0.08 s; the tween is disabled until shakeRoutine plays it.
		shakeStaminaPreviewTween.from = shakeStaminaPreviewTween.transform.localPosition;
		shakeStaminaPreviewTween.to = H.putInVectorAtX(shakeStaminaPreviewTween.transform.localPosition.x + 2, shakeStaminaPreviewTween.transform.localPosition);
		shakeStaminaPreviewTween.duration = 0.08f;
		shakeStaminaPreviewTween.style = UITweener.Style.PingPong;
		shakeStaminaPreviewTween.method = UITweener.Method.EaseInOut;
		shakeStaminaPreviewTween.enabled = false;

		shakeFocusPreviewTween = playerFocusLabel.gameObject.AddComponent<TweenPosition> ();
		shakeFocusPreviewTween.from = shakeFocusPreviewTween.transform.localPosition;
		shakeFocusPreviewTween.to = H.putInVectorAtX(shakeFocusPreviewTween.transform.localPosition.x + 2, shakeFocusPreviewTween.transform.localPosition);
		shakeFocusPreviewTween.duration = 0.08f;
		shakeFocusPreviewTween.style = UITweener.Style.PingPong;
		shakeFocusPreviewTween.method = UITweener.Method.EaseInOut;
		shakeFocusPreviewTween.enabled = false;
	}

	public void SetupGui(CreatureData player, EnemyData opponent, bool addingAnotherOpponent = false)
	{
		playerData = player;
		enemyData = opponent;

		// Syncing the animated baselines makes setHealthSlider exit early until health actually
		// changes.
		player.previousHealthValueAnimated = playerData.Health;
		enemyData.previousHealthValueAnimated = enemyData.Health;

		setHealthSliderInstant(playerHealthSlider, playerHealthSliderLabel, player);
		setHealthSliderInstant(opponentHealthSlider, opponentHealthSliderLabel, opponent);

		setSliderInstant(playerFocusSlider,playerFocusLabel, player.Focus, player.maxFocus, true);
		// Passing maxFocus minus Focus without inversion gives the same ratio as the inverted main
		// slider; Focus 6 of 10 sets both to 0.4.
		setSliderInstant(playerFocusPreviewSlider, null, player.maxFocus - player.Focus, player.maxFocus, false);

		SetPlayerNameLabel(player.Name);
		SetOpponentNameLabel(opponent.Name);
		if(!addingAnotherOpponent)
		{
			// On a re-setup startPos is kept, because actButtons may sit 300 units lower after
			// ShowAttackingGUI and re-reading it would store the hidden position.
			startPos = actButtons.transform.localPosition;		
		}
		else
		{
			// Clearing the delegates drops every subscriber, not only this GUI's, so the += below
			// does not stack a second handler on the same data.
			player.OnCreatureDataChange = null;
			opponent.OnCreatureDataChange = null;	

				
		}		
		player.OnCreatureDataChange += StartUpdatePlayerGui;
		opponent.OnCreatureDataChange += StartUpdateOpponentGui;
		clearActionQueueTable();
		// Resets the opponent bar colour, which setHealthSlider turns black when health reaches
		// zero.
		opponentHealthSlider.transform.Find("healthbar").GetComponent<UISprite>().color = Color.white;

	}

	public void playComboLabelTweens()
	{
		comboLabelGameObject.SetActive(true);
		foreach(var tween in comboLabelTweens)
		{
			// Rewinding before PlayForward restarts the tween from the beginning even if it is
			// still running.
			tween.ResetToBeginning();
			tween.PlayForward();
		}
	}

	public void playNotEnoughFPLabelTweens()
	{
		bigMessageLabelGameObject.SetActive(true);
		bigMessageLabel.text = TEXT_NOT_ENOUGH_FP;
		foreach(var tween in bigMessageLabelTweens)
		{
			tween.ResetToBeginning();
			tween.PlayForward();
		}
	}

	public void playBigMessageLabelTweens(string message)
	{
		bigMessageLabelGameObject.SetActive(true);
		bigMessageLabel.text = message;
		foreach(var tween in bigMessageLabelTweens)
		{
			tween.ResetToBeginning();
			tween.PlayForward();
		}
	}

	public void changeDirectTurnElementsActive(bool active)
	{
		foreach (var go in directTurnItems)
		{
			go.SetActive(active);			
		}
	}

	public void changeQueueTurnElementsActive(bool active)
	{
		foreach(var go in queueTurnItems)
		{
			go.SetActive(active);
		}
	}

	public void ShowAttackingGUI(bool isActive)
	{
		goSkipButtonLabel.text = SKIP;
		goSkipButton.defaultColor = skipColor;
		weaponActionsMenu.SetActive(true);
		weaponButton.gameObject.SetActive(true);
		if(activeUiButton != null)
		{
			skillsButtonClicked(activeUiButton);
		}
		else
		{
			skillsButtonClicked(weaponButton);
		}
		if(!isActive)
		{
			// Hidden position keeps startPos x, drops y by 300 and uses z 0; the slide takes 0.1
			// s.
			TweenPosition.Begin(actButtons, 0.1F, new Vector3(startPos.x, startPos.y - 300, 0));
		}
		else
		{
			TweenPosition.Begin(actButtons, 0.1F, startPos);
		}

	}

	public void AddBattleActionToGUI(BattleAct battleAct,BattleController bc, int battleActItemID)
	{
		goSkipButtonLabel.text = GO;
		goSkipButton.defaultColor = goColor;

		// Preview shows stamina spent plus the cost of every act in bc.actsQueue: max 10, Stamina
		// 8, queued 3 gives (10-8+3)/10 = 0.5.
		setSliderInstant(playerStaminaPreviewSlider, null, playerData.maxStamina - playerData.Stamina + bc.actsQueue.Sum(x => x.act.StaminaCost), playerData.maxStamina, false);
		// Focus preview is inverted: Focus 6, max 10, queued 2 writes "4 / 10" to the main focus
		// label and sets the preview to 0.6.
		setSliderInstant(playerFocusPreviewSlider, playerFocusLabel, playerData.Focus - bc.actsQueue.Sum(x => x.act.FocusCost), playerData.maxFocus, true);
		setStaminaLabelToQueueText(bc);
		
		var actButton = NGUITools.AddChild(battleActsTable.gameObject, BattleActButtonPrefab);
		var buttonComponent = actButton.GetComponent<UIButton>();
		buttonComponent.normalSprite = GetBackgroundSprite(battleAct);
		var actLabel = actButton.GetComponentInChildren<UILabel>();
		actLabel.text = battleAct.getActName() + GetCostText(battleAct);
		// Clearing onClick leaves the delete delegate as the only handler; the lambda captures
		// this act's id and button for bc.battleActDeleteClicked.
		buttonComponent.onClick.Clear();
		EventDelegate.Add(buttonComponent.onClick, ()=>{bc.battleActDeleteClicked(battleActItemID, actButton);});
		battleActsTable.Reposition();
	}

	string GetBackgroundSprite(BattleAct battleAct)
	{
		// Acts without an ability get the red sprite; ability types other than Weapon and Instinct
		// get an empty sprite name.
		if (battleAct.ability == null)
		{
			return "queue buttonred";
			
		}
		if (battleAct.ability.Type == AbilityType.Weapon)
		{
			return "queue button purple";
		}
		else if (battleAct.ability.Type == AbilityType.Instinct)
		{
			return "queue button blue";	
		}
		return string.Empty;
	}

	string GetCostText(BattleAct battleAct)
	{
		// Stamina cost wins when both costs are positive; StaminaCost 3 yields " - " plus the cost
		// wrapped in NGUI colour markup, with "[-]" closing the colour.
		if(battleAct.StaminaCost > 0)
		{
			return " - [6E9DD8FF]" + battleAct.StaminaCost + " Stamina[-]";
		}
		else if(battleAct.FocusCost > 0)
		{
			return " - [6E9DD8FF]" + battleAct.FocusCost + " Focus[-]";
		}
		return string.Empty;
	}

	public void clearActionQueueTable()//when fight ended flush ui
	{
		NGUITools.DestroyChildren(battleActsTable.transform);
		battleActsTable.Reposition();

	}


	public void removeActButtonFromQueueGUI(GameObject go)
	{
		// Unity defers Destroy to the end of the frame, so the immediate Reposition still counts
		// this child; repositionNow has the grid lay itself out again on its next update.
		Destroy(go);
		battleActsTable.Reposition();
		battleActsTable.repositionNow = true;
	}


	public void SetPlayerNameLabel(string text)
	{
		playerNameLabel.text = text;
	}
	public void SetOpponentNameLabel(string text)
	{
		opponentNameLabel.text = text;
	}

	public void setHealthSliderInstant(UISlider slider, UILabel label, CreatureData cData)
	{
		H.print("setHEalthSliderInstant");
		// Slider holds the lost share of health: Health 30 of 100 gives 0.7.
		slider.value = ((cData.maxHealth - cData.Health)/(float)cData.maxHealth);
		label.text = cData.Health + " / " + cData.maxHealth;
	}

	public void setSliderInstant(UISlider slider, UILabel label, int current, int max, bool invertRatio = false)
	{
		if(!invertRatio)
		{
			slider.value = (current/(float)max);
		}
		else
		{
			slider.value = 1 - (current/(float)max);
		}
		if (label != null)
		{
			label.text = current + " / " + max;

		}
	}


	public IEnumerator setHealthSlider(UISlider slider, UILabel label, CreatureData cData)
	{
		// Equal values mean nothing changed since the last animation, so no frames are spent.
		if(cData.previousHealthValueAnimated == cData.Health)
		{
			yield break;
		}
		slider.value = ((cData.maxHealth - cData.Health)/(float)cData.maxHealth);
		float from = cData.previousHealthValueAnimated;
		float to = cData.Health;
		float timePassed = 0;

		float time = 0.5f;

		// Over 0.5 s SmoothStep eases from the old value to the new one: 80 to 50 of 100 shows "65
		// / 100" and 0.35 halfway. Only values above max are clamped.
		while(timePassed <= time)
		{
			
			float f = Mathf.SmoothStep(from, to, timePassed/time);
			if(f > cData.maxHealth)
			{
				f = cData.maxHealth;
			}
			label.text = Mathf.RoundToInt(f) + " / " + cData.maxHealth;
			slider.value = ((cData.maxHealth - f)/cData.maxHealth);
			yield return null;
			timePassed += Time.deltaTime;
		}

		if(cData.Health == 0)
		{
			slider.transform.Find("healthbar").GetComponent<UISprite>().color = Color.black;
		}

		// The last loop frame can end short of t = 1, so the exact values are written afterwards
		// and the baseline is stored for the next change.
		slider.value = (cData.maxHealth - cData.Health)/(float)cData.maxHealth;
		label.text = cData.Health + " / " + cData.maxHealth;
		cData.previousHealthValueAnimated = cData.Health;

		yield return null;
	}

	public void setStaminaLabelToQueueText(BattleController bc)
	{
		// Label shows stamina left after the queue: Stamina 8 and queued cost 3 show "5 / max".
		playerStaminaLabel.text = (playerData.Stamina - bc.actsQueue.Sum(x => x.act.StaminaCost)) + " / " + playerData.maxStamina;
	}

	public IEnumerator setFocusSlider(UISlider slider, UISlider previewSlider, UILabel label, CreatureData cData)
	{
		if(cData.previousFocusValueAnimated == cData.Focus)
		{
			yield break;
		}

		// Preview follows only when focus rises; on a drop it keeps the projection set by
		// AddBattleActionToGUI or SetupGui.
		bool updatePreview = cData.previousFocusValueAnimated < cData.Focus;

		slider.value = ((cData.maxFocus - cData.Focus)/(float)cData.maxFocus);
		if(updatePreview)
		{
			previewSlider.value = ((cData.maxFocus - cData.Focus)/(float)cData.maxFocus);
		}
		float from = cData.previousFocusValueAnimated;
		float to = cData.Focus;
		float timePassed = 0;

		float time = 0.5f;

		while(timePassed <= time)
		{
			float f = Mathf.SmoothStep(from, to, timePassed/time);
			label.text = Mathf.RoundToInt(f) + " / " + cData.maxFocus;
			slider.value = ((cData.maxFocus - f)/cData.maxFocus);
			if(updatePreview)
			{
				previewSlider.value = ((cData.maxFocus - f)/cData.maxFocus);
			}
			yield return null;
			timePassed += Time.deltaTime;
		}

		slider.value = ((cData.maxFocus - cData.Focus)/(float)cData.maxFocus);
		if(updatePreview)
		{
			previewSlider.value = ((cData.maxFocus - cData.Focus)/(float)cData.maxFocus);
		}
		cData.previousFocusValueAnimated = cData.Focus;

		yield return null;
	}

	public IEnumerator setStaminaSlider(UISlider slider, UISlider previewSlider, UILabel label, CreatureData cData)
	{
		if(cData.previousStaminaValueAnimated == cData.Stamina)
		{
			yield break;
		}

		// Same rule as focus: the stamina preview is animated only when stamina rises.
		bool updatePreview = cData.previousStaminaValueAnimated < cData.Stamina;

		slider.value = ((cData.maxStamina - cData.Stamina)/(float)cData.maxStamina);
		if(updatePreview)
		{
			previewSlider.value = ((cData.maxStamina - cData.Stamina)/(float)cData.maxStamina);
		}
		float from = cData.previousStaminaValueAnimated;
		float to = cData.Stamina;
		float timePassed = 0;

		float time = 0.5f;

		while(timePassed <= time)
		{
			float f = Mathf.SmoothStep(from, to, timePassed/time);
			label.text = Mathf.RoundToInt(f) + " / " + cData.maxStamina;
			slider.value = ((cData.maxStamina - f)/cData.maxStamina);
			if(updatePreview)
			{
				previewSlider.value = ((cData.maxStamina - f)/cData.maxStamina);
			}
			yield return null;
			timePassed += Time.deltaTime;
		}
		slider.value = ((cData.maxStamina - cData.Stamina)/(float)cData.maxStamina);
			if(updatePreview)
			{
				previewSlider.value = ((cData.maxStamina - cData.Stamina)/(float)cData.maxStamina);
			}
		cData.previousStaminaValueAnimated = cData.Stamina;

		yield return null;
	}

	public void shakeStaminaPreview()
	{
		StartCoroutine(shakeRoutine(shakeStaminaPreviewTween));
	}

	public void shakeFocusPreview()
	{
		StartCoroutine(shakeRoutine(shakeFocusPreviewTween));
		// Focus shakes also flash the "not enough focus" message; stamina shakes do not.
		playNotEnoughFPLabelTweens();
	}

	public IEnumerator shakeRoutine(TweenPosition tp)
	{
		// World position is stored so it can be restored after the ping-pong; it is set again two
		// frames after the tween is disabled, so the label ends where it started.
		Vector3 originalPos = tp.transform.position;
		tp.PlayForward();
		yield  return new WaitForSeconds (0.4f);
		tp.transform.position = originalPos;
		tp.enabled = false;
		yield return null;
		yield return null;
		tp.transform.position = originalPos;
	}

	void SetHealthLabel(UILabel label, EnemyData cData)
	{
		label.text = cData.Health  + " / " + cData.maxHealth;
	}

	public void StartUpdatePlayerGui(CreatureData player)
	{
		// Wrappers let the void OnCreatureDataChange events start coroutines.
		StartCoroutine(UpdatePlayerGui(player));
	}

	public void StartUpdateOpponentGui(CreatureData opponent)
	{
		StartCoroutine(UpdateOpponentGui(opponent));
	}


	public IEnumerator UpdatePlayerGui(CreatureData player)
	{

		// Stamina and focus animate alongside health without being awaited; only the health
		// animation is yielded on.
		StartCoroutine(setStaminaSlider(playerStaminaSlider, playerStaminaPreviewSlider, playerStaminaLabel, player));
		StartCoroutine(setFocusSlider(playerFocusSlider, playerFocusPreviewSlider, playerFocusLabel, player));
		
		yield return StartCoroutine(setHealthSlider(playerHealthSlider, playerHealthSliderLabel, player));
	}

	public IEnumerator UpdateOpponentGui(CreatureData opponent)
	{
		yield return StartCoroutine(setHealthSlider(opponentHealthSlider, opponentHealthSliderLabel, opponent));
	}

	public void skillsButtonClicked(UIButton clickedButton)
	{
		activeUiButton = clickedButton;
		// Tabs act as a radio group: all are re-enabled and their children hidden, then the
		// clicked one is disabled so it can't be clicked again and its child buttons are shown.
		foreach(var skillsButton in skillsbuttons)
		{
			skillsButton.button.isEnabled = true;
			skillsButton.childButtons.SetActive(false);			
		}
		var clickedSkillsButton = skillsbuttons.Where(x => x.button == clickedButton).FirstOrDefault();
		clickedSkillsButton.button.isEnabled = false;
		clickedSkillsButton.childButtons.SetActive(true);
	}

	public void ToogleSettinfsGUI()
	{
		// Init on the MenuView runs on every toggle, when closing as well as opening.
		Settings.SetActive(!Settings.activeInHierarchy);
		Settings.GetComponent<MenuView>().Init(null, null);
	}
}


/// <summary>
/// Serializable so arrays of these can be edited in the Unity inspector.
/// </summary>
[Serializable]
public class SkillsButton
{
	public GameObject childButtons;
	public UIButton button;
	public UILabel label;
}
