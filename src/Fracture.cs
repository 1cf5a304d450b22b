/*
 * A thrown attack that scales with the right-hand item. It deals damage based on the item's DPS,
 * then lowers the enemy's blunt, piercing and slashing resistances for 200 turns. Start hides the
 * act when nothing is equipped in the right hand.
 */
using System.Collections;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections.Generic;

public class Fracture : BattleAct
{
    public override void Start()
    {
        base.Start();

        // se om handheld finnes, hvis ikke de sa ta vekk battleact.
        if (Singleton<CharacterEquipment>.Instance.GetEquipedItem(ItemSlotType.HandRight) == null)
        {
            this.gameObject.SetActive(false);
        }
    }

    public override AbilityId GetAbilityId()
    {
        return AbilityId.Fracture;
    }

    public override IEnumerator PerformAct(Transform targetPosition, PlayerController characterController, EnemyController enemyController)
    {
        // The player first returns to its start position and throws from there.
        yield return characterController.StartCoroutine(characterController.characterAnimationController.runToStartPosRoutine(0));

        characterController.characterAnimationController.animator.SetTrigger("SpellFractureThrow");
        // Only focus is spent; unlike the other attacks, no stamina is deducted.
        ReduceFocus(characterController.PlayerData);

        yield return new WaitForSeconds(1.17f);

        float dps = 0;
        Item item = Singleton<CharacterEquipment>.Instance.GetEquipedItem(ItemSlotType.HandRight);
        if (item != null)
        {
            dps = ((HandHeld)item).getDPS();
        }
        // Damage is the item's DPS times BaseValue2, rounded: DPS 12.4 with a BaseValue2 of 2
        // gives 24.8, which rounds to 25. With no item, DPS stays 0 and so does the damage.
        int dmg = Mathf.RoundToInt(ability.BaseValue2 * dps);

        AttackData ad = new AttackData();
        ad.damage = dmg;
        ad.damageType = ability.DamageType;
        if (item != null)
        {
            // The held item's default damage type replaces the ability's type.
            ad.damageType = ((HandHeld)item).defaultAction.DamageType;
        }
        ad.pointOfImpact = enemyController.defaultMessageAnchor;

        enemyController.EnemyData.takeDamage(ad);
        ad.processAttackOnEnemy(enemyController);

        yield return new WaitForSeconds(1.0f);

        ReduceResistancesFractureEffect rre = new ReduceResistancesFractureEffect(battleController);
        // The reduction is GetBaseValue1, which the label below shows as a percentage.
        rre.reduceBy = ability.GetBaseValue1();
        rre.overTurns = 200;
        rre.resistances = new List<DamageType> { DamageType.Blunt, DamageType.Piercing, DamageType.Slashing };

        yield return battleController.StartCoroutine(characterController.oteManager.addEffect(characterController.PlayerData, enemyController.EnemyData, rre));

        MonoSingleton<InBattleText>.Instance.CreateText("Armor reduced by " + rre.reduceBy + "%!", enemyController.defaultMessageAnchor);

        // The enemy runs back to its own start position before the act ends.
        yield return enemyController.StartCoroutine(enemyController.runToStartPosRoutine(0.2f));


        yield return new WaitForSeconds(0.4f);
    }
}
