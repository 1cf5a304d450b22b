/*
 * Moves the player into a battle scene and back. StartFight records the fight and the character's
 * pose in a CarryOverData, stores it on GameInitilizer, then fades out and loads BattleScene.
 * EndFight reads that data back after the battle: it handles one special fight, pays rewards and
 * shows the victory view on a win, or applies death handling on a loss, then saves.
 * AfterVictoryScreen reuses the same stored data for kill quest checks and an optional after-fight
 * talk.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

public class FightInitializer
{

    /// <summary>
    /// Picks one of the area's battle backgrounds at random and passes the area's id along, so
    /// EndFight can later tell which area started the fight.
    /// </summary>
    public static void StartFight(EnemyEnum monsterId, AreaInteractable area)
    {
        GameObject randomBG = area.BattleBackgrounds.GetRandomFromList();
        StartFight(monsterId, randomBG, area.id);
    }

	public static void StartFight(EnemyEnum monsterId, GameObject nextBattleGround, WorldObjectId areaId)
	{
		CarryOverData cod = new CarryOverData();
		cod.HasWon = false;
		cod.IsFightDone = false;
		cod.NextMonsterId = monsterId;
		cod.NextBattleBackground = nextBattleGround;

		//Fallback
		if(cod.NextBattleBackground == null)
			cod.NextBattleBackground = Resources.Load("BG_Forest_01") as GameObject;

		cod.CharacterPosition = MonoSingleton<CharacterMovement>.Instance.GetPosition();
		cod.CharacterRotation = MonoSingleton<CharacterMovement>.Instance.GetRotation();

        cod.AreaLastInteractedWith = areaId;

		
		// Nothing is stored and no scene changes unless MonsterManager knows the monster id;
		// otherwise only a message is printed.
		if (Singleton<MonsterManager>.Instance.GetMonster(monsterId) != null)
		{
			MonoSingleton<GameInitilizer>.Instance.SetCarryOverData(cod);
            MonoSingleton<Hud>.Instance.ToogleButtons(false);
            // Runs after a half-second fade; the world parts are cleared and memory collected
            // before BattleScene is loaded.
            MonoSingleton<BasicUI>.Instance.startFadeToBlack(0.5f, () =>
            {
                WorldSceneLoader.SetClosestWorldPart();
                WorldSceneLoader.ClearAll();

                // Not ideal but i need all the memory i can get
                GC.Collect();
                GC.WaitForPendingFinalizers();

                SceneLoader.LoadScene("BattleScene");
            });
        }
		else
		{
			H.print("Fel confad monsterId");
		}
			
	}

	internal static void EndFight()
	{
		CarryOverData carryOverData = MonoSingleton<GameInitilizer>.Instance.GetCarryOverData();

		// Nothing to do without stored fight data, for example when no fight was started.
		if (carryOverData == null)
			return;

		// A special fight replaces all normal handling, including the HUD reset and the save at
		// the end.
		if (CheckIsSpecialFight(carryOverData))
			return;

		MonoSingleton<Hud>.Instance.InitHud();

        if (carryOverData.HasWon)
		{
			MonoSingleton<Hud>.Instance.ForceHideDynamicHud = true;

			//Finished a normal fight, Show victory screen!
			BattleResult battleResult = new BattleResult(carryOverData.BeatenEnemies);

            // Gold and Xp are summed over every defeated enemy that BattleResult resolved, asking
            // LootManager once per enemy.
            battleResult.enemyDefeated.ForEach(x => battleResult.Gold += Singleton<LootManager>.Instance.GetGold(x));
            battleResult.enemyDefeated.ForEach(x => battleResult.Xp += Singleton<LootManager>.Instance.getXP(x));

            // Winning at any of the six pillar areas also grants a might point for that pillar and
            // sets NewMightAttack on the result.
            if (IsPillarArea(carryOverData.AreaLastInteractedWith))
            {
                Singleton<AbilityManager>.Instance.AddMightPoint(carryOverData.AreaLastInteractedWith);
                battleResult.NewMightAttack = true;
            }

            CheckWorldInformation(carryOverData);

            MonoSingleton<ViewManager>.Instance.ActivateView (ViewType.Victory, battleResult, null);
		}
		else
		{
            if (IsPillarArea(carryOverData.AreaLastInteractedWith))
            {
                // A lost pillar fight resets that area's dynamic interactable through AreaManager.
                MonoSingleton<AreaManager>.Instance.ResetActiveDynamicInteractable(carryOverData.AreaLastInteractedWith);
            }

			//Death
			if (Singleton<Character>.Instance.lastValidDeathPlace == WorldPartId.Vampire && !Singleton<Character>.Instance.HasWorldEvent(WorldEventId.TurnedIntoVampire))
			{
				// Dying in the Vampire part before the TurnedIntoVampire event costs no gold: the
				// character is healed to full and a dialog is shown instead.
				DialogView dialogView = MonoSingleton<ViewManager>.Instance.ActivateView(ViewType.Dialog, null, null) as DialogView;

				Singleton<Character>.Instance.SetHealthTo(Singleton<Character>.Instance.MaxHealth);


				dialogView.SetText("To hard battle eh? Here, drink this potion and you will be okey. Buy some new equipment and maybe brew some healing potions and you'll do better next time. Help people in the village to get more coin so you can afford it.",
					null,
					0,
					"Recruit",
					false,
					true,
					TalkSpeedType.Normal, (DialogAnswer answer) => {});
			}
			else
			{
				// The cost is the character's level capped at the gold held: level 5 with 3 gold
				// gives diff -2 and a cost of 3; with 0 gold the cost is 0 and no message or
				// deduction happens.
				Int32 deathCost = Singleton<Character>.Instance.Level;
				Int32 diff = Singleton<Character>.Instance.Gold - deathCost;
				if (diff < 0)
				{
					deathCost += diff;
				}
					
                if (deathCost > 0)
                {

                    HudMessage m = new HudMessage();
                    m.Message = "You were defeated.\nCost to bring back the body:";
                    m.MessageType = HudMessageType.Death;
                    m.goldData = -deathCost;

                    MonoSingleton<HUDMessageQueue>.Instance.AddMessage(m);

                    Singleton<Character>.Instance.RemoveGold(deathCost);
                }

			}

            carryOverData = null;
		}

       // Reached after both a win and a loss, but not after either early return.
       PersistenceManager.SaveData();
    }

    /// <summary>
    /// Only the first beaten enemy that WorldInformationManager links to world information counts;
    /// it is added to the character and any achievement tied to it is reported with the current
    /// level.
    /// </summary>
    private static void CheckWorldInformation(CarryOverData carryOverData)
    {
        WorldInformation wi = null;
        foreach (int enemyId in carryOverData.BeatenEnemies)
        {
            wi = Singleton<WorldInformationManager>.Instance.GetWorldInformationFromFight((EnemyEnum)enemyId);
            if (wi != null)
                break;
        }

        //Add Wolrd information if fight leads to it:
        if (wi != null)
        {
            Singleton<Character>.Instance.AddWorldInformation(wi);

            //Analytics for achivement
            Achivement achivement = Singleton<AchivementsManager>.Instance.GetAchivementWorldInformation(wi);
            if (achivement != null)
                Singleton<AnalyticsController>.Instance.Achivement(achivement.Id, Singleton<Character>.Instance.Level);
        }
    }

    private static bool CheckIsSpecialFight(CarryOverData cod)
    {
        // Checked by the fight's monster id, not by the outcome, so this runs whether the fight
        // was won or lost.
        if (cod.NextMonsterId == EnemyEnum.WITCHMASTER_01)
        {
            Singleton<Character>.Instance.AddEvent(new WorldEvent(WorldEventId.TurnedIntoVampire, WorldEventStatus.Yes));
            MonoSingleton<CharacterMovement>.Instance.leftJoystick.SetJoyStickSprite();
            MonoSingleton<Hud>.Instance.SetVampireLabel();

            MonoSingleton<AnimationSequenceHandler>.Instance.StartAnimationSequence(AnimationSequenceHandler.WakeUpVampireAnimation);

            return true;
        }
        return false;
    }

    public static void AfterVictoryScreen(){

		CarryOverData cod = MonoSingleton<GameInitilizer>.Instance.GetCarryOverData ();
        AreaInteractable activeArea = MonoSingleton<AreaManager>.Instance.FetchArea(cod.AreaLastInteractedWith);

        QuestCheck questCheck = new QuestCheck ();
		questCheck.MonsterKilledId.AddRange (cod.BeatenEnemies);
		// Counts one kill per check, however many ids BeatenEnemies holds.
		questCheck.AmountOfMonstersKilled = 1;

        KillQuestPart interactWithThisArea = null;
        if (activeArea != null && activeArea.id != WorldObjectId.NoneImportant)
        {
            // The quest part wanting an after-fight talk is looked up before the kill check runs,
            // and only for an important area.
            interactWithThisArea = Singleton<QuestManager>.Instance.GetQuestPartThatWantsToTalkAfterFight(activeArea.id);
        }

		Singleton<QuestManager>.Instance.QuestFinsihedCheckMany (questCheck);

        if (interactWithThisArea != null)
        {
            // The flag is set only for the duration of this interaction and cleared right after
            // it.
            TalkArea.IsAfterFightTalk = true;
            MonoSingleton<AreaManager>.Instance.InteractWithInteractable(activeArea);
            TalkArea.IsAfterFightTalk = false;
        }
    }

    private static bool IsPillarArea(WorldObjectId id)
    {
        if (id == WorldObjectId.Pillar1 || id == WorldObjectId.Pillar2 || id == WorldObjectId.Pillar3 ||
           id == WorldObjectId.Pillar4 || id == WorldObjectId.Pillar5 || id == WorldObjectId.Pillar6)
            return true;
        return false;
    }
}
