/*
 * Fills the battle screen's weapon panel from a hand-held item, or from a generated fist when
 * nothing is held. Each of the item's actions is bound to a GUIElements slot showing name, damage,
 * damage-type sprite and stamina cost, and unused slots are hidden. The attack button gets the
 * item's default action; in the left hand it instead gets a dual strike pairing the HandRight item
 * (or a fist) with this one. Every binding adds a BattleAct component of the type named by
 * BattleActClass and wires clicks to BattleController.
 */
using System;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class HandHeldGUIElements : MonoBehaviour
{


	[Serializable]
	public class HandHeldGUIElement
	{
		public UIButton handHeldActionButton;
		public UILabel handHeldActionNameLabel;
		public UILabel handHeldActionDamageLabel;
		public UILabel handHeldActionCostLabel;
		public UISprite handheldActionSprite;
	}

	public HandHeldGUIElement[] GUIElements;

	public HeldInHand inHand;

	public BattleController battleController;

	public UILabel attackLabelDamage;
	public UITexture primarySprite;
	public UITexture secondarySprite;
	public UILabel costLabel;
	public UIButton attackButton;

	public BattleAct defaultBattleAct;

	/// <summary>
	/// Number of slots checked for hiding; GUIElements needs at least this many entries.
	/// </summary>
	private int numberOfHHActions = 2;

	public void setHandHeldActions(HandHeld hh, bool justThrewRight = false)
	{
		// Indices of slots that got an action, so the final loop hides the rest.
		var filledSlots = new List<int>();
		if (hh == null)
		{
			// Unarmed shows one Punch in the first slot. A second fist, built with its default
			// action, feeds the attack button.
			var punch = getPunchHandHeld();
			bindHandHeldActionToGUI(punch, punch.actions[0], GUIElements[0]);
			filledSlots.Add(0);
			var fistHH = getPunchHandHeld(true);
			setDefaultWeaponAction(fistHH, attackLabelDamage, justThrewRight);

		}
		else
		{
			for (int i = 0; i < hh.actions.Count; i++)
			{
				// Actions beyond the available slots are not displayed.
				if (GUIElements.Length > i)
				{
					bindHandHeldActionToGUI(hh, hh.actions[i], GUIElements[i]);
				}
				if (!filledSlots.Contains(i))
				{
					filledSlots.Add(i);
				}
			}
			setDefaultWeaponAction(hh, attackLabelDamage, justThrewRight);
		}

		for (int i = 0; i < numberOfHHActions; i++)
		{
			if (!filledSlots.Contains(i))
			{
				GUIElements[i].handHeldActionButton.gameObject.SetActive(false);
			}
		}


	}

    public Texture2D GetTextureFromHandHeld(HandHeld hh)
    {
        return hh.GetIconTexture();
    }

    public void setDefaultWeaponAction(HandHeld hh, UILabel damageLabel, bool justThrewRightWeapon = false)
	{
		// Shows one number when min equals max, otherwise a range: 4 and 7 give "4-7 DMG".
		if (hh.defaultAction.GetMinDamage(hh) == hh.defaultAction.GetMaxDamage(hh))
		{
			attackLabelDamage.text = hh.defaultAction.GetMinDamage(hh) + " DMG";
		}
		else
		{
            attackLabelDamage.text = hh.defaultAction.GetMinDamage(hh) + "-" + hh.defaultAction.GetMaxDamage(hh) + " DMG";
		}
        primarySprite.mainTexture = GetTextureFromHandHeld(hh);

		// The acts of the last call are destroyed, so the panel keeps only those it adds now.
		foreach (BattleAct existingAct in gameObject.GetComponents<BattleAct>())
		{
			Destroy(existingAct);
		}
		// The BattleActClass name is resolved with Type.GetType, so it must match a BattleAct type
		// name.
		defaultBattleAct = (BattleAct)gameObject.AddComponent(Type.GetType(hh.defaultAction.BattleActClass.ToString()));
		defaultBattleAct.handHeld = hh;
		defaultBattleAct.handHeldAction = hh.defaultAction;
		defaultBattleAct.inHand = inHand;

		if (inHand == HeldInHand.Right)
		{
			// Clearing first stops repeated calls from stacking click handlers.
			attackButton.onClick.Clear();
			EventDelegate.Add(attackButton.onClick, () => { battleController.primaryClicked(defaultBattleAct); });
		}
		else
		{
			var hhRight = Singleton<CharacterEquipment>.Instance.GetEquipedItem(ItemSlotType.HandRight) as HandHeld;
			// After justThrewRightWeapon the right-hand item is ignored and a fist is used.
			if (hhRight == null || justThrewRightWeapon)
			{
				hhRight = getPunchHandHeld(true);
			}

			primarySprite.mainTexture = GetTextureFromHandHeld(hhRight);

            secondarySprite.mainTexture = GetTextureFromHandHeld(hh);

            costLabel.text = GameConstants.SPCostDualStrike.ToString();
            // Dual damage adds both default ranges: 2-3 plus 4-6 gives "6-9 DMG".
            int minDmg = hh.defaultAction.GetMinDamage(hh) + hhRight.defaultAction.GetMinDamage(hhRight);
			int maxDmg = hh.defaultAction.GetMaxDamage(hh) + hhRight.defaultAction.GetMaxDamage(hhRight);
			if (minDmg == maxDmg)
			{
				attackLabelDamage.text = maxDmg + " DMG";
			}
			else
			{
				attackLabelDamage.text = minDmg + "-" + maxDmg + " DMG";
			}

			var primaryBattleAct = (BattleAct)gameObject.AddComponent(Type.GetType(hhRight.defaultAction.BattleActClass.ToString()));
			primaryBattleAct.handHeld = hhRight;
			primaryBattleAct.handHeldAction = hhRight.defaultAction;
			primaryBattleAct.inHand = HeldInHand.Right;

			attackButton.onClick.Clear();
			EventDelegate.Add(attackButton.onClick, () => { battleController.dualClicked(primaryBattleAct, defaultBattleAct); });
		}

	}

	public void bindHandHeldActionToGUI(HandHeld hh, HandHeldAction hAction, HandHeldGUIElement guiElement)
	{
		guiElement.handHeldActionButton.gameObject.SetActive(true);
		guiElement.handHeldActionNameLabel.text = hAction.ActionName;
		if (hAction.GetMinDamage(hh) == hAction.GetMaxDamage(hh))
		{
			guiElement.handHeldActionDamageLabel.text = hAction.GetMinDamage(hh).ToString() + " DMG";
		}
		else
		{
			guiElement.handHeldActionDamageLabel.text = hAction.GetMinDamage(hh).ToString()
			                                            + "-" + hAction.GetMaxDamage(hh).ToString() + " DMG";
		}

        guiElement.handheldActionSprite.spriteName = hAction.DamageType.ToString().ToLowerInvariant();
		// Punch overrides the damage-type sprite.
		if (hAction.ActionName == "Punch")
		{
			guiElement.handheldActionSprite.spriteName = "punch";
		}

        guiElement.handHeldActionCostLabel.text = hAction.StaminaCost.ToString();
		var button = guiElement.handHeldActionButton;
		button.onClick.Clear();
		// Old acts are destroyed, so the button keeps only the act for its current action.
		foreach (BattleAct existingAct in button.gameObject.GetComponents<BattleAct>())
		{
			Destroy(existingAct);
		}
		var battleAct = (BattleAct)guiElement.handHeldActionButton.gameObject.AddComponent(Type.GetType(hAction.BattleActClass.ToString()));
		battleAct.handHeld = hh;
		battleAct.handHeldAction = hAction;
		battleAct.FocusCost = hAction.StaminaCost;
		battleAct.inHand = inHand;
		EventDelegate.Add(button.onClick, () => { battleController.playerAddActionToQueue(battleAct); });
	}

	public HandHeld getPunchHandHeld(bool defaultAction = false)
	{
		var punch = new HandHeld();
		punch.DamagePer10SP = 1;
		punch.Name = "Fist";
		punch.Prefab = "fist";
		punch.PrimaryType = PrimaryType.HandHeld;
		punch.actions = new List<HandHeldAction>();
		punch.actions.Add(getPunchAction(defaultAction));
		// Both fists passed to setDefaultWeaponAction are built with defaultAction true.
		if (defaultAction)
		{
			punch.createHandHeldDefaultAction();
		}
        punch.Bonuses.Add(new ItemBonusCritChance(5));
        return punch;
	}

	public HandHeldAction getPunchAction(bool defaultAction = false)
	{

		// Punch: 10 stamina, blunt, no spread, modifier 1.
		return new HandHeldAction
		{
			ActionName = "Punch",
			DamageModifier = 1f,
			DamageSpread = 0,
			BattleActClass = BattleActClass.Punch,
			DamageType = DamageType.Blunt,
			StaminaCost = 10,
			isDefaultAction = defaultAction
		};
	}
}
