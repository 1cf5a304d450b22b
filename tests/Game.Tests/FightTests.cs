/*
 * Plays battles end to end through the engine: each test starts a new game, starts or walks into a
 * fight, drives it with taps, and checks the battle controller, the carried-over fight result and
 * the character afterwards. The static properties read live state on every access: the controller
 * is looked up in the scene, its waiting flag is read by reflection, and the result comes from the
 * initializer singleton, so they stay current across scene loads. Act, WinBattle, LoseBattle and
 * CloseVictory wrap the tap-then-run-frames pattern and expect a battle already running, which
 * Fight or InBattleWaiting waits for.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class FightTests : GameTest
{
	/// <summary>
	/// Looked up anew on each access, so it is null whenever no battle controller exists, and
	/// callers that dereference it need a battle running.
	/// </summary>
	static BattleController Bc { get { return UnityEngine.Object.FindObjectOfType<BattleController>(); } }
	/// <summary>
	/// A battle counts as over as soon as any scene other than BattleScene is active.
	/// </summary>
	static bool InBattle { get { return SceneManager.GetActiveScene().name == "BattleScene"; } }
	/// <summary>
	/// Reads the controller's non-public waitingForPlayerInput field by reflection. With no
	/// controller the instance is null and GetValue throws, so callers test InBattle first and rely
	/// on the left-to-right &amp;&amp; and || in InBattleWaiting and Act.
	/// </summary>
	static bool Waiting { get { return (bool)typeof(BattleController).GetField("waitingForPlayerInput", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(Bc); } }
	static CarryOverData Carry { get { return MonoSingleton<GameInitilizer>.Instance.GetCarryOverData(); } }
	static Character Ch { get { return Singleton<Character>.Instance; } }
	/// <summary>
	/// Cast to int so the result compares with expected EnemyEnum arrays cast the same way in
	/// Assert.Equal.
	/// </summary>
	static int[] Beaten { get { return Carry.BeatenEnemies.Select(x => (int)x).ToArray(); } }
	/// <summary>
	/// Finds the named object, or the child path under it such as "1/Label", and returns its
	/// UILabel text; a missing object or child throws, so callers wait for the object first.
	/// </summary>
	static string Label(string name, string child = null) { var t = GameObject.Find(name).transform; return (child == null ? t : t.Find(child)).GetComponent<UILabel>().text; }

	/// <summary>
	/// Gives the XP needed to reach the given level on top of the fresh game, so the level is
	/// reached through AddXP rather than set directly.
	/// </summary>
	static void NewGame(int level = 1)
	{
		GameTest.NewGame();
		Ch.AddXP(CharacterXpHandler.GetXpRequiredToReachLevel(level), true);
	}

	/// <summary>
	/// The item goes into the inventory before it is equipped; whether TryAddItem succeeded is not
	/// checked.
	/// </summary>
	static void Equip(int id, ItemSlotType slot)
	{
		var item = Singleton<ItemRepository>.Instance.GetItem(id);
		Singleton<CharacterInventory>.Instance.TryAddItem(item);
		Singleton<CharacterEquipment>.Instance.EquipItem(item, slot);
	}

	/// <summary>
	/// Waits up to 30 seconds of game time. The conditions are tested left to right, so Waiting is
	/// only read once the battle scene is active and the controller has its player data.
	/// </summary>
	static void InBattleWaiting() { RunUntil(() => InBattle && Bc.playerData != null && Waiting, 30); }

	static void Fight(EnemyEnum enemy)
	{
		// Starts the fight directly, with no world object behind it, and returns only once the
		// player can take the first action.
		FightInitializer.StartFight(enemy, null, WorldObjectId.NoneImportant);
		InBattleWaiting();
	}

	/// <summary>A tap in the battle, then frames until the player may act again or the battle is over.</summary>
	static void Act(string tap)
	{
		Program.Tap(tap);
		// RunUntil tests the condition before the first frame, so when a tap is refused and the
		// flag stays set, as with too little focus, it returns without running a frame. Otherwise
		// it runs up to 60 seconds until the player may act again, which in these tests covers the
		// enemy's reply too, or the battle scene is left.
		RunUntil(() => !InBattle || Waiting, 60);
	}

	/// <summary>Attacks an enemy left with 1 HP until the battle scene is left.</summary>
	static void WinBattle()
	{
		// Health is set to 1 before each attack so any hit ends the current enemy. The loop goes
		// on while the battle scene is active, so fights that bring in further enemies one after
		// another are won in the same call.
		while (InBattle)
		{
			if (Waiting)
			{
				Bc.enemyData.Health = 1;
				Act("RightHandAttack OnClick");
			}
			else
			{
				// Moves game time on while an enemy acts; without it the loop would spin without
				// advancing the game.
				Run(0.1f);
			}
		}
	}

	static void CloseVictory()
	{
		// Waits for the victory screen and its close button, then closes it. The pop-up is
		// confirmed only if one came up, and the final second lets the world come back before
		// callers read XP, gold or position.
		RunUntil(() => GameObject.Find("Victory") != null && GameObject.Find("CloseButton") != null, 60);
		Program.Tap("Victory PressCloseButton");
		Run(0.1f);
		if (GameObject.Find("ConfirmPopUp") != null) Program.Tap("ConfirmButton OnClick");
		Run(1);
	}

	static void LoseBattle()
	{
		// Health is set to 1 once, before the loop, and each skipped turn lets the enemy attack
		// until a hit ends the fight.
		Bc.playerData.Health = 1;
		while (InBattle)
		{
			Act("GoSkipButton OnClick");
		}
		// Leaving the battle scene is not enough: it waits until the result is marked done and the
		// world HUD exists, then two more seconds so the defeat's aftermath, which callers check,
		// has taken place.
		RunUntil(() => Carry.IsFightDone && MonoSingleton<Hud>.Instance != null, 30);
		Run(2);
	}

	[Fact]
	public void FightAreaBattleWonByAttacksGivesXpAndGoldBackInTheWorld()
	{
		NewGame();
		Equip(43, ItemSlotType.HandRight);
		// The player is put on the training ground and the interact tap starts whatever fight the
		// area picks; the name check pins it to the soldier.
		var area = GameObject.Find("Training Ground").transform.position;
		GameObject.Find("Player").transform.position = area;
		Run(0.5f);
		Program.Tap("InteractButton OnPress false");
		InBattleWaiting();
		Assert.Equal("Soldier", Bc.enemyData.Name);
		// Health is not lowered here, so the bound of ten attacks also limits how many hits the
		// equipped weapon may need.
		for (int turn = 0; InBattle; turn++)
		{
			Assert.True(turn < 10);
			Act("RightHandAttack OnClick");
		}
		Assert.Equal(new[] { (int)EnemyEnum.SOLDIER_01 }, Beaten);
		Assert.True(Carry.HasWon);
		// Gold and XP are read before the victory screen is closed, so the checks below are
		// deltas: exactly 7 XP and 1 or 2 gold.
		int gold = Ch.Gold, xp = Ch.Xp;
		CloseVictory();
		Assert.Equal(xp + 7, (int)Ch.Xp);
		Assert.InRange(Ch.Gold - gold, 1, 2);
		// The player is back at the exact position it had before the fight.
		Assert.Equal(area, GameObject.Find("Player").transform.position);
	}

	[Fact]
	public void MonsterPrefabLoadedIntoABattleActsInItsTurn()
	{
		NewGame();
		Fight(EnemyEnum.SOLDIER_01);
		var enemy = Bc.enemyController;
		Assert.Equal("Soldier", enemy.EnemyData.Name);
		Assert.Equal(25, (int)enemy.EnemyData.maxHealth);
		Assert.Equal(25, (int)enemy.EnemyData.Health);
		Assert.Equal(50f, enemy.EnemyData.GetResistances().First(r => r.DamageType == DamageType.Slashing).GetResistance);
		// The two attack components come in this order, with probabilities 3 and 1.
		Assert.Equal(new[] { 3, 1 }, enemy.GetComponents<MonsterAttack>().Select(a => (int)a.probability));
		Assert.Same(enemy.frontAnchor, MonoSingleton<AnchorManager>.Instance.enemyFrontPosition);
		enemy.runToEnemySpeed = 0.4f; // steps that do not add up to the 5 units to the player
		Act("GoSkipButton OnClick");
		// After one skipped turn the enemy has run in, attacked and ended exactly on its start
		// anchor even though its steps do not add up to the distance.
		Assert.Equal(MonoSingleton<AnchorManager>.Instance.enemyStartPosition.position, enemy.transform.position);
		// The enemy's gethit triggers are left out, so only its run, attack and return are
		// compared as a sequence.
		Assert.Equal(new[] { "Run", "Idle", "Attack", "Run", "Idle" }, enemy.animator.triggers.Where(t => t != "gethit"));
		// The player's last reaction other than idling or running must be a hit, dodge or block,
		// and health is below maximum exactly when it was a hit.
		var reaction = Bc.playerCharacter.characterAnimationController.animator.triggers.Last(t => t != "CombatIdle" && t != "Run");
		Assert.Contains(reaction, new[] { "GetHit", "Dodge", "ShieldBlockL" });
		Assert.Equal(reaction == "GetHit", Bc.playerData.Health < Bc.playerData.maxHealth);
	}

	[Fact]
	public void TheSealsOfGontBringInEachNextSpiritCountEveryWinAndUnlockTheAchievement()
	{
		NewGame();
		var player = GameObject.Find("Player");
		player.transform.position = new Vector3(150, 150, 0);
		// The seals object is only looked for after the move, and is waited for before interacting
		// with it.
		RunUntil(() => GameObject.Find("Seals of Gont") != null, 30);
		InteractAt("Seals of Gont");
		InBattleWaiting();
		var names = new List<string>();
		// Same loop as WinBattle, but the enemy's name is recorded each time the player may act; a
		// spirit can be recorded more than once, so only distinct names are counted.
		while (InBattle)
		{
			if (Waiting)
			{
				names.Add(Bc.enemyData.Name);
				Bc.enemyData.Health = 1;
				Act("RightHandAttack OnClick");
			}
			else
			{
				Run(0.1f);
			}
		}
		Assert.Equal(4, names.Distinct().Count());
		Assert.Equal(new[] { EnemyEnum.SPIRIT_4SEALS_1, EnemyEnum.SPIRIT_4SEALS_2, EnemyEnum.SPIRIT_4SEALS_3, EnemyEnum.SPIRIT_4SEALS_4 }.Select(x => (int)x), Beaten);
		CloseVictory();
		// Compared as a total, not a delta, so it also needs the XP that NewGame leaves at level 1
		// to fit this sum.
		Assert.Equal(7 * (5 + 5 + 6 + 7), (int)Ch.Xp);
		Program.Tap("VampireMenu OnClick");
		Program.Tap("CharacterTab OnClick");
		Run(0.1f);
		// The second achievement counts as unlocked when its Unlocked child is active on the
		// character tab.
		Assert.True(GameObject.Find("Achievement2").transform.Find("Unlocked").gameObject.activeSelf);
	}

	[Fact]
	public void TheBanditCampGangFightsOnFromTheThirdMemberToTheLeader()
	{
		NewGame();
		Fight(EnemyEnum.GANGMEMBER_NORTHKAARJA_03);
		// One WinBattle covers the fourth member and the leader too, and all three are beaten in
		// this order.
		WinBattle();
		Assert.Equal(new[] { EnemyEnum.GANGMEMBER_NORTHKAARJA_03, EnemyEnum.GANGMEMBER_NORTHKAARJA_04, EnemyEnum.GANGLEADER_NORTHKAARJA }.Select(x => (int)x), Beaten);
	}

	[Fact]
	public void FightAreaWhoseMonstersAllFailTheirQuestsGivesTheFallbackFight()
	{
		NewGame();
		var area = GameObject.Find("Training Ground").GetComponent<FightArea>();
		// monsters[0] gets a quest requirement, and the area is then expected to hand back the rat
		// as its monster.
		area.monsters[0].monsterRequirment = new DialogRequirement { RequiredActiveQuest = QuestId.FindingTheMedallions };
		Assert.Equal(EnemyEnum.RAT_01, area.GetMonsterId());
	}

	[Fact]
	public void FractureCastTwiceGivesBothReductionsBackWhenItEnds()
	{
		NewGame(8);
		Equip(43, ItemSlotType.HandRight);
		Fight(EnemyEnum.WITCHMASTER_01);
		// Resistances before any cast, compared with those after the effect ends.
		var before = Bc.enemyData.GetResistances().Select(r => r.GetResistance).ToArray();
		for (int cast = 0; cast < 2; cast++)
		{
			Bc.playerData.AddFocus(100); // the second cast whatever the enemy's turn did (its Curse lowers focus regen)
			Program.Tap("BattleGui skillsButtonClicked AbilityTab");
			Act("WorldScripts playerAddActionToQueue Fracture");
		}
		// Two casts leave a single fracture effect, and the blunt offset is twice its reduction,
		// so the second cast stacks into the same effect.
		var fracture = (ReduceResistancesFractureEffect)Assert.Single(Bc.enemyData.dots);
		Assert.Equal(-2 * fracture.reduceBy, Bc.enemyData.GetResistances().First(r => r.DamageType == DamageType.Blunt).Offset);
		// With one turn left the effect ends after the next skip, which must give back both
		// reductions.
		fracture.turnsLeft = 1;
		Act("GoSkipButton OnClick");
		Assert.Empty(Bc.enemyData.dots);
		Assert.Equal(before, Bc.enemyData.GetResistances().Select(r => r.GetResistance));
	}

	[Fact]
	public void BackstabKillingBlowEndsTheFightOnce()
	{
		NewGame(2);
		Fight(EnemyEnum.SOLDIER_01);
		// One turn is skipped first. Program.Tap is used for the Backstab instead of Act because
		// the battle leaves the scene, and the extra three seconds give a second fight end time to
		// add a second beaten entry.
		Act("GoSkipButton OnClick");
		Bc.enemyData.Health = 1;
		Program.Tap("BattleGui skillsButtonClicked AbilityTab");
		Run(0.1f);
		Program.Tap("WorldScripts playerAddActionToQueue Backstab");
		RunUntil(() => !InBattle, 30);
		Run(3);
		Assert.Equal(new[] { (int)EnemyEnum.SOLDIER_01 }, Beaten);
	}

	[Fact]
	public void AbilityNotOnScreenCannotBeQueued()
	{
		NewGame();
		Fight(EnemyEnum.SOLDIER_01);
		// The refusal is printed to the console, which Logged captures.
		Assert.Contains("> no active BattleAct named 'Bite'", Logged(() => Program.Tap("WorldScripts playerAddActionToQueue Bite")));
	}

	[Fact]
	public void DualStrikeNeedsFocusAndStrikesWithBothHands()
	{
		NewGame();
		Equip(42, ItemSlotType.HandRight);
		Equip(46, ItemSlotType.HandLeft);
		Fight(EnemyEnum.SOLDIER_01);
		var animator = Bc.playerCharacter.characterAnimationController.animator;
		// In a fresh fight the left-hand tap is refused at 20 focus: the message shows and no
		// right thrust is triggered.
		Act("LeftHandAttack OnClick");
		Assert.Equal(20, (int)Bc.playerData.Focus);
		Assert.Equal("NOT ENOUGH FOCUS!", Label("BigMessageLabel"));
		Assert.DoesNotContain("ThrustR", animator.triggers);
		Act("GoSkipButton OnClick");
		// A skipped turn adds 10 focus, 20 to 30.
		Assert.Equal(30, (int)Bc.playerData.Focus);
		int health = Bc.enemyData.Health;
		Act("LeftHandAttack OnClick");
		// The dual strike costs 15, leaving 15 of 30, and fires the right thrust before the left
		// slash.
		Assert.Equal(15, (int)Bc.playerData.Focus);
		Assert.Equal(new[] { "ThrustR", "SlashL" }, animator.triggers.Where(t => t == "ThrustR" || t == "SlashL"));
		Assert.True(Bc.enemyData.Health < health);
	}

	[Fact]
	public void ComboTurnQueuesActsUntilGoAndRefusesASecondThrowOfOneWeapon()
	{
		NewGame(3);
		Equip(45, ItemSlotType.HandRight);
		Fight(EnemyEnum.BEAST_SAVAQUEST);
		// Each of the first five turns is a plain turn; after five skips the next is a queue turn
		// with focus at 60.
		for (int turn = 0; turn < 5; turn++)
		{
			Assert.False(Bc.currentTurnIsQueueTurn);
			Act("GoSkipButton OnClick");
		}
		Assert.True(Bc.currentTurnIsQueueTurn);
		Assert.Equal(60, (int)Bc.playerData.Focus);
		// Sharpen and the second right-hand action are queued; the tap on the first right-hand
		// action is then refused with a message, leaving two acts queued.
		Program.Tap("BattleGui skillsButtonClicked AbilityTab");
		Run(0.1f);
		Program.Tap("WorldScripts playerAddActionToQueue Sharpen");
		Program.Tap("BattleGui skillsButtonClicked WeaponTab");
		Program.Tap("RightHandAction2 OnClick");
		Program.Tap("RightHandAction1 OnClick");
		Assert.Equal("CANNOT DO THAT!", Label("BigMessageLabel"));
		Assert.Equal(new[] { "Sharpen", "Hurl" }, Bc.actsQueue.Select(x => x.act.getActName()));
		// Removing the first queued act and queuing Sharpen again puts it last, so the queue keeps
		// the order acts were added.
		Program.Tap("QueuedAct(Clone)#1 OnClick");
		Program.Tap("BattleGui skillsButtonClicked AbilityTab");
		Program.Tap("WorldScripts playerAddActionToQueue Sharpen");
		Assert.Equal(new[] { "Hurl", "Sharpen" }, Bc.actsQueue.Select(x => x.act.getActName()));
		int health = Bc.enemyData.Health;
		Act("GoSkipButton OnClick");
		Assert.False(Bc.currentTurnIsQueueTurn);
		// 60 less 30 and 20 for the two acts, plus 10 regained at the turn's end, gives 20.
		Assert.Equal(60 - 30 - 20 + 10, (int)Bc.playerData.Focus);
		Assert.True(Bc.enemyData.Health < health);
		Assert.Equal(0.5f, (float)Bc.playerData.SharpenWeaponDamageBoost);
	}

	[Fact]
	public void PoisonFillsTheMeterAndWearsOffOverTurns()
	{
		NewGame();
		Equip(42, ItemSlotType.HandRight);
		Fight(EnemyEnum.SOLDIER_01);
		Act("RightHandAction2 OnClick");
		// One poison act leaves the meter at 25 - 10 - 8 = 7, with a single poison effect on the
		// enemy.
		Assert.Equal(25 - 10 - 8, (int)Bc.enemyData.poisonMeter);
		Assert.IsType<PoisonEffect>(Assert.Single(Bc.enemyData.dots));
		int health = Bc.enemyData.Health;
		// After one skipped turn the poison has ticked once for 1 health, and both the meter and
		// the effect are gone.
		Act("GoSkipButton OnClick");
		Assert.Equal(health - 1, (int)Bc.enemyData.Health);
		Assert.Equal(0, (int)Bc.enemyData.poisonMeter);
		Assert.Empty(Bc.enemyData.dots);
	}

	[Fact]
	public void EnemyPicksOnlyActsItsHealthAndLimitsAllow()
	{
		NewGame();
		Fight(EnemyEnum.WITCHMASTER_01);
		var enemy = Bc.enemyController;
		// At full health none of 100 draws is a heal.
		Assert.DoesNotContain(Enumerable.Range(0, 100).Select(i => enemy.getNextAttack()), a => a is MonsterHeal);
		// Just under half health, e.g. a maximum of 60 gives 29, which allows a heal.
		enemy.EnemyData.Health = enemy.EnemyData.maxHealth / 2 - 1;
		var picks = Enumerable.Range(0, 100).Select(i => enemy.getNextAttack()).ToList();
		// Exactly one heal among 100 draws, so drawing a heal counts against a limit even though
		// none is carried out; debuffs keep coming.
		Assert.Single(picks, a => a is MonsterHeal);
		Assert.Contains(picks, a => a is MonsterDebuff);
	}

	[Fact]
	public void LootAfterAWinDrawsFromTheCatalogue()
	{
		NewGame();
		GameObject.Find("Player").transform.position = GameObject.Find("Captain Angmar").transform.position;
		Run(0.5f);
		// The fight is started through the dialog action, not through FightInitializer.
		new StartFightAction().DoDialog(new DialogAnswer { enemy = EnemyEnum.STARTINGRAT });
		InBattleWaiting();
		WinBattle();
		RunUntil(() => GameObject.Find("Victory") != null && GameObject.Find("CloseButton") != null, 60);
		// The first victory slot's label holds the item name inside colour markup.
		Assert.Equal("[E5E5E5]Rat Tooth Necklace[-]", Label("Victory", "1/Label"));
		Program.Tap("Victory PickUpItem 1");
		Assert.Contains(Singleton<CharacterInventory>.Instance.GetItems(), i => i.ID == 4);

		var soldier = Singleton<MonsterManager>.Instance.GetMonster(EnemyEnum.SOLDIER_LIEUTENANT1).GetComponent<EnemyController>().EnemyData;
		// Item level cap is the lieutenant's level divided by 2.5, rounded up: level 6 gives 3.
		int maxItemLevel = (int)Math.Ceiling(soldier.Level / 2.5f);
		var loot = Enumerable.Range(0, 300).SelectMany(i => Singleton<LootManager>.Instance.GetLoot(new List<EnemyData> { soldier })).ToList();
		Assert.NotEmpty(loot);
		Assert.All(loot, i =>
		{
			Assert.Equal(Singleton<ItemRepository>.Instance.GetItem(i.ID).Name, i.Name);
			Assert.InRange((int)i.ItemLevel, 0, maxItemLevel);
			Assert.True(i.Rarity < ItemRarity.Set);
			// Usable items may only be the three listed ids.
			Assert.True(i.PrimaryType != PrimaryType.UsableItem || new[] { 33, 118, 119 }.Contains(i.ID));
		});
	}

	[Fact]
	public void DefeatHealsInTheVillageTurnsAtTheWitchmasterAndCostsGoldOnceTurned()
	{
		NewGame();
		Fight(EnemyEnum.SOLDIER_01);
		LoseBattle();
		RunUntil(() => Label("questText").Contains("To hard battle eh?"), 10);
		// A defeat before turning moves the player to the death travel point, heals fully and
		// costs none of the 25 gold.
		Assert.Equal(GameObject.Find("DeathTravelPoint").transform.position, GameObject.Find("Player").transform.position);
		Assert.Equal(Ch.MaxHealth, (int)Ch.Health);
		Assert.Equal(25, (int)Ch.Gold);

		Fight(EnemyEnum.WITCHMASTER_01);
		LoseBattle();
		// Losing to the witchmaster sets the turned event, and that defeat still costs no gold.
		Assert.True(Ch.HasWorldEvent(WorldEventId.TurnedIntoVampire));
		Assert.Equal(25, (int)Ch.Gold);

		Fight(EnemyEnum.SOLDIER_01);
		LoseBattle();
		// Once turned, a defeat costs one gold, 25 to 24.
		Assert.Equal(24, (int)Ch.Gold);
		Assert.False(Carry.HasWon);
	}

	[Fact]
	public void CaptainAngmarsReportLeadsIntoTheWitchmasterWhoTurnsThePlayer()
	{
		NewGame();
		// Thirst with part 105 to do; the defeat below must move it on to 110.
		var thirst = ThirstAtPart(105);
		InteractAt("Captain Angmar");
		// Waits until the first dialog option is labelled Reporting back before tapping it.
		RunUntil(() => GameObject.Find("Option1") != null && Label("Option1", "Label") == "Reporting back", 30);
		Program.Tap("Option1 OnPress true");
		InBattleWaiting();
		Assert.Equal(EnemyEnum.WITCHMASTER_01, Carry.NextMonsterId);
		LoseBattle();
		Assert.True(thirst.IsQuestPartActive(110));
		Assert.True(Ch.HasWorldEvent(WorldEventId.TurnedIntoVampire));
		RunUntil(() => Label("questText").Contains("You wake in the dirt"), 10);
	}

	[Fact]
	public void TheComboTutorialReplacesTheOpenBattleTutorialSoItsButtonLeavesNoneShown()
	{
		NewGame(3);
		Fight(EnemyEnum.BEAST_SAVAQUEST);
		Assert.NotNull(GameObject.Find("BattleTutorialPrefab(Clone)"));
		// Skips until a queue turn comes up; the extra 1.1 seconds let the combo tutorial appear.
		while (!Bc.currentTurnIsQueueTurn)
		{
			Act("GoSkipButton OnClick");
		}
		Run(1.1f);
		Assert.NotNull(GameObject.Find("ComboTutorialPrefab(Clone)"));
		// The one close button must remove both tutorials.
		Program.Tap("CloseTutorialButton OnPress true");
		Run(0.1f);
		Assert.Null(GameObject.Find("ComboTutorialPrefab(Clone)"));
		Assert.Null(GameObject.Find("BattleTutorialPrefab(Clone)"));
	}

	[Fact]
	public void TheVictoryXpCountEndsOnTheXpGainedAlsoWhenSpedUp()
	{
		NewGame();
		int xp = Ch.Xp;
		Fight(EnemyEnum.SOLDIER_01);
		WinBattle();
		RunUntil(() => GameObject.Find("Victory") != null && GameObject.Find("CloseButton") != null, 60);
		// The count ends on the old XP plus the 7 gained.
		Assert.Equal((xp + 7) + " XP", Label("Victory", "xpLabel"));
		CloseVictory();
		Fight(EnemyEnum.SOLDIER_01);
		WinBattle();
		// In the second fight the count is caught at old XP + 10, mid-way, and sped up; it must
		// still end on old XP + 14, the 7 from each win.
		RunUntil(() => GameObject.Find("Victory") != null && Label("Victory", "xpLabel") == (xp + 10) + " XP", 60);
		Program.Tap("Victory SpeedUp");
		RunUntil(() => GameObject.Find("CloseButton") != null, 60);
		Assert.Equal((xp + 14) + " XP", Label("Victory", "xpLabel"));
	}

	[Fact]
	public void LevelUpFromAFightGivesSkillPointsToSpendInTheSkillTree()
	{
		NewGame();
		Ch.SetHealthTo(30);
		Fight(EnemyEnum.BEAST_SAVAQUEST);
		WinBattle();
		CloseVictory();
		Assert.Equal(2, (int)Ch.Level);
		// Health set to 30 before the fight is 35 after the level-up.
		Assert.Equal(30 + 5, (int)Ch.Health);
		Assert.Equal(4, Singleton<SkillManager>.Instance.GetUnusedSkillPoints());
		Program.Tap("Hud ShowVampireView");
		Program.Tap("Vampire ClickSkill");
		Program.Tap("HardHitter OnPress true");
		Program.Tap("UpgradeSkillButton OnClick");
		// One point spent: rank 1 of 3 and 3 points left of 4.
		Assert.Equal(1, (int)Singleton<SkillManager>.Instance.GetSkill((int)SkillId.HardHitter).Points);
		Assert.Equal(3, Singleton<SkillManager>.Instance.GetUnusedSkillPoints());
		Assert.Equal("1/3", Label("HardHitter", "SkillRank"));
		Assert.Equal("3 Points!", Label("SkillPoints", "Label"));
	}

	[Fact]
	public void PillarFightGivesItsMightAbilityAndLevelsGiveAbilityPoints()
	{
		NewGame(3);
		var player = GameObject.Find("Player");
		// The pillar is waited for after the first move; standing on it starts the fight without
		// an interact tap.
		player.transform.position = new Vector3(0, 100, 0);
		RunUntil(() => GameObject.Find("Pillar of Might") != null, 30);
		player.transform.position = GameObject.Find("Pillar of Might").transform.position;
		RunUntil(() => InBattle, 30);
		Assert.Equal(EnemyEnum.SPIRIT_01, Carry.NextMonsterId);
		InBattleWaiting();
		WinBattle();
		CloseVictory();
		var abilities = Singleton<AbilityManager>.Instance;
		// Winning gives a point in Revitalize, the pillar no longer offers interaction, and two
		// ability points outside might are free.
		Assert.Equal(1, (int)abilities.GetAbility(AbilityId.Revitalize).Points);
		Assert.False(GameObject.Find("Pillar").GetComponent<PillarArea>().ShowInteractionButton());
		Assert.Equal(2, abilities.GetUnusedNonMightAbilityPoints());
		Program.Tap("Hud ShowVampireView");
		Program.Tap("Vampire ClickAbility");
		Program.Tap("Abilities ToggleTreeIntstinct");
		Program.Tap("Sharpen OnPress true");
		Program.Tap("UpgradeAbilityButton OnClick");
		// Spending one in the instinct tree leaves one, shown as rank 1 of 10.
		Assert.Equal(1, (int)abilities.GetAbility(AbilityId.Sharpen).Points);
		Assert.Equal(1, abilities.GetUnusedNonMightAbilityPoints());
		Assert.Equal("1/10", Label("InstinctTree", "Sharpen/Points"));
	}

	[Fact]
	public void CheatMenuLoseEndsTheFightAsADefeat()
	{
		NewGame();
		Fight(EnemyEnum.SOLDIER_01);
		Program.Tap("WorldScripts ToggleCheats");
		// The cheat menu opens on the toggle and closes when the lose cheat is used, which ends
		// the fight as a loss marked done.
		Assert.True(Bc.cheatMenu.activeSelf);
		Program.Tap("WorldScripts CheatLose");
		Assert.False(Bc.cheatMenu.activeSelf);
		RunUntil(() => !InBattle, 30);
		Assert.False(Carry.HasWon);
		Assert.True(Carry.IsFightDone);
	}
}
