/*
 * Plays through the village of a new game using helpers that drive the dialog view: Talk walks to
 * a talker and waits for Typed, Answer taps an option button, Options lists the labels of visible
 * options, and Notices reads HUD messages. FindMedallions and WinFight chain these into longer
 * sequences that several tests share. Assertions check quest part ids, segments, XP, gold, level,
 * health, world events and labels in the quest and character screens. Quest state is also changed
 * directly on the quest objects where a test needs a case the talks cannot reach.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>Talks, quests, the character sheet and level-ups, played in the village of a new game.</summary>
public class TalkQuestTests : GameTest
{
	static Character Ch { get { return Singleton<Character>.Instance; } }
	static QuestManager Quests { get { return Singleton<QuestManager>.Instance; } }
	static ViewManager Views { get { return MonoSingleton<ViewManager>.Instance; } }
	static DialogView Dialog { get { return Views.dialogView; } }
	/// <summary>
	/// Text of the current dialog line.
	/// </summary>
	static string Said { get { return Dialog.transform.Find("questText").GetComponent<UILabel>().text; } }
	/// <summary>
	/// A missing object and one inactive in the hierarchy both count as not shown.
	/// </summary>
	static bool Shown(string name) { var g = GameObject.Find(name); return g != null && g.activeInHierarchy; }
	/// <summary>
	/// Both halves must agree: Unlocked active and Locked inactive; the achievement object must
	/// exist, since the result of Find is used without a check.
	/// </summary>
	static bool Achieved(int id) { var a = GameObject.Find("Achievement" + id).transform; return a.Find("Unlocked").gameObject.activeSelf && !a.Find("Locked").gameObject.activeSelf; }

	static void CloseDialog()
	{
		// Waits for the line to finish so the close button exists before it is tapped.
		Typed();
		Program.Tap("CloseButton OnClick");
		Run(0.5f);
	}

	static string[] Options
	{
		get
		{
			// Buttons Option1 to Option4 in order, with hidden ones dropped, so an index here can
			// differ from the number Answer takes when a middle button is hidden.
			return Enumerable.Range(1, 4).Select(i => Dialog.transform.Find("Option" + i)).Where(t => t.gameObject.activeInHierarchy)
				.Select(t => t.GetComponentInChildren<UILabel>().text).ToArray();
		}
	}

	static List<string> Notices
	{
		get
		{
			// Reads the private queue by reflection; element 0 is the label now showing, followed
			// by the queued messages in queue order.
			var queue = (Queue<HudMessage>)typeof(HUDMessageQueue).GetField("messages", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(MonoSingleton<HUDMessageQueue>.Instance);
			return new[] { MonoSingleton<HUDMessageQueue>.Instance.label.text }.Concat(queue.Select(m => m.Message)).ToList();
		}
	}

	/// <summary>Walks up to a talker, taps Interact and waits until the line is typed out.</summary>
	static void Talk(string who)
	{
		InteractAt(who);
		Typed();
	}

	static void Typed()
	{
		// The dialog counts as ready once it is active and at least one option, close or next
		// button is shown, with a limit of 30 seconds.
		RunUntil(() => Dialog.gameObject.activeInHierarchy && Options.Length + (Shown("CloseButton") ? 1 : 0) + (Shown("NextButton") ? 1 : 0) > 0, 30);
	}

	static void Answer(int option)
	{
		// Presses the option, then gives the reply half a second.
		Program.Tap("Option" + option + " OnPress true");
		Run(0.5f);
	}

	static void FindMedallions()
	{
		// Accept Arja, touch all four medallions and hand them in; the XP test shows this reaches
		// level 4.
		Talk("Arja");
		Answer(1);
		for (int i = 1; i <= 4; i++)
		{
			Talk("Medallion " + i);
			Answer(1);
		}
		Talk("Arja");
		Answer(1);
	}

	static void WinFight()
	{
		// Attacks once per simulated second whenever the attack button is shown, until the battle
		// scene is left.
		RunUntil(() => SceneManager.GetActiveScene().name == "BattleScene", 20);
		while (SceneManager.GetActiveScene().name == "BattleScene")
		{
			if (Shown("RightHandAttack")) Program.Tap("RightHandAttack OnClick");
			Run(1);
		}
		// Waits for victory, lets ten seconds pass, then closes it and answers yes to a confirm
		// popup if one appears.
		RunUntil(() => Views.IsActive(ViewType.Victory), 30);
		Run(10);
		Program.Tap("Victory PressCloseButton");
		Run(0.1f);
		if (Shown("ConfirmPopUp")) Program.Tap("ConfirmPopUp PressYes");
	}

	[Fact]
	public void CaptainAngmarTalksSellsAndFightsAndTalksAgainAfterTheFight()
	{
		NewGame();
		Talk("Captain Angmar");
		Assert.Equal("Captain Angmar", Dialog.transform.Find("Sprite/Name").GetComponent<UILabel>().text);
		Assert.StartsWith("\"So you are the new recruit.", Said);
		Assert.Equal(new[] { "Reporting for duty", "Let's fight", "See wares" }, Options);
		Answer(1);
		// The first answer activates Thirst part 101, and Quest Updated! is the notice showing
		// now.
		Assert.True(Quests.GetQuest(QuestId.Thirst).IsQuestPartActive(101));
		Assert.StartsWith("Quest Updated!", Notices[0]);

		Talk("Captain Angmar");
		Answer(3);
		Assert.True(Views.IsActive(ViewType.Shop));
		// The shop opens over the dialog as a second view; closing it returns to the dialog with a
		// new line, and closing that leaves no view.
		Assert.Equal(2, Views.ViewCount());
		Program.Tap("Shop CloseShop");
		Typed();
		Assert.Equal("\"Take what you need, recruit.\"", Said);
		CloseDialog();
		Assert.Equal(0, Views.ViewCount());

		Talk("Captain Angmar");
		Answer(2);
		WinFight();
		Typed();
		Assert.StartsWith("\"Not bad for a recruit.", Said);
		Assert.True(Quests.GetQuest(QuestId.Thirst).IsQuestPartActive(102));
		Answer(1);

		// The fight left health below the maximum; Heal restores it to the maximum.
		Assert.True(Ch.Health < Ch.MaxHealth);
		Talk("Sava Savanovic");
		Assert.Equal(new[] { "Heal", "Ok", "Who are you?" }, Options);
		Answer(1);
		Assert.Equal(Ch.MaxHealth, (int)Ch.Health);
		Talk("Sava Savanovic");
		// Answering Ok moves Thirst on to part 103.
		Answer(2);
		Assert.True(Quests.GetQuest(QuestId.Thirst).IsQuestPartActive(103));
	}

	[Fact]
	public void ArjasQuestIsStartedGatheredHandedInAndEndedAtTheGrave()
	{
		NewGame();
		var quest = Quests.GetQuest(QuestId.FindingTheMedallions);
		var mark = GameObject.Find("Arja").transform.Find("queststartermark").GetComponent<SpriteRenderer>();
		// The starter mark is opaque before accepting and drops to an alpha of 70/255 after it,
		// compared to three places.
		Assert.Equal(1f, mark.color.a);
		Talk("Arja");
		Assert.Equal(new[] { "I accept", "Let me think about it ..." }, Options);
		Answer(1);
		Assert.True(quest.IsQuestPartActive(1002));
		Assert.Equal(70 / 255f, mark.color.a, 3);
		Talk("Medallion 1");
		Answer(1);
		Talk("Medallion 2");
		Answer(1);
		// Two of four medallions found.
		Assert.Equal(" (2/4)", quest.GetFirstActiveQuestSegment().parts[0].GetProgressString());

		Program.Tap("VampireMenu OnClick");
		Program.Tap("QuestsTab OnClick");
		Run(0.1f);
		var rows = GameObject.Find("QuestGrid").transform;
		// Quests are listed in start order.
		Assert.Equal(new[] { "The First Recruit", "Finding The Medallions" }, rows.Cast<Transform>().Select(r => r.Find("Title").GetComponent<UILabel>().text));
		// Sends OnClick straight to the row button, which fills the description label.
		rows.GetChild(1).Find("Button").gameObject.SendMessage("OnClick");
		Assert.Equal("-Find the 4 lost Medallions in North Kaarja Battlegrounds (2/4)\n", GameObject.Find("descriptionLabel").GetComponent<UILabel>().text);
		Program.Tap("Vampire ClickClose");
		Run(0.1f);

		Talk("Medallion 3");
		Answer(1);
		Talk("Medallion 4");
		Answer(1);
		Talk("Arja");
		Assert.Equal(new[] { "Here they are" }, Options);
		Answer(1);
		// Handing in gives 150 XP and 50 gold.
		Assert.Equal(150, (int)Ch.Xp);
		Assert.Equal(50, (int)Ch.Gold);
		CloseDialog();
		Talk("Family Grave");
		Answer(1);
		Assert.True(quest.IsFinished());
		Assert.True(quest.IsQuestPartSkipped(1005));
		// The grave adds 500 XP and no gold, finishes the quest and marks part 1005 skipped.
		Assert.Equal(650, (int)Ch.Xp);
		Assert.Equal(50, (int)Ch.Gold);
		Assert.Contains("Quest Completed!\nFinding The Medallions", Notices);
		Assert.False(mark.gameObject.activeSelf);

		Program.Tap("VampireMenu OnClick");
		Program.Tap("QuestsTab OnClick");
		// DoneButton lists finished quests, with the medallion quest first.
		Program.Tap("DoneButton OnClick");
		Run(0.1f);
		Assert.Equal("Finding The Medallions", GameObject.Find("QuestGrid").transform.GetChild(0).Find("Title").GetComponent<UILabel>().text);
	}

	[Fact]
	public void XpOverSeveralLevelsRaisesLevelAndHealthAndAnnouncesEachLevelsNewAbility()
	{
		NewGame();
		FindMedallions();
		// Level 4 with 65 as both maximum and current health.
		Assert.Equal(4, (int)Ch.Level);
		Assert.Equal(65, Ch.MaxHealth);
		Assert.Equal(65, (int)Ch.Health);
		// Skip(1) drops the label now showing, leaving three level-ups and one ability notice in
		// the queue.
		Assert.Equal(new[] { "Level Up!", "New Ability - Backstab", "Level Up!", "Level Up!" }, Notices.Skip(1));
		// The level-up button shows after 1.1 more seconds.
		Run(1.1f);
		Assert.True(Shown("LevelUpButton"));
	}

	[Fact]
	public void TheCharacterSheetShowsLevelAndXpAndTheAchievementOfABeatenHunterKiller()
	{
		NewGame();
		FindMedallions();
		CloseDialog();
		Program.Tap("VampireMenu OnClick");
		Program.Tap("CharacterTab OnClick");
		Run(0.1f);
		Assert.Equal("LEVEL: 4", GameObject.Find("levelLabel").GetComponent<UILabel>().text);
		Assert.Equal("150 XP / 210 XP", GameObject.Find("xpLabel").GetComponent<UILabel>().text);
		// The bar is checked at 0.4 and not at 150/210, so it is not the plain ratio of the two
		// numbers in the label.
		Assert.Equal(0.4f, GameObject.Find("xpBar").GetComponent<UISlider>().value, 3);
		Assert.False(Achieved(3));
		Program.Tap("Vampire ClickClose");
		Run(0.1f);

		// A fight started directly; once enemy data exists, its health is set to 1 so WinFight
		// ends fast.
		FightInitializer.StartFight(EnemyEnum.SOLDIER_HUNTERKILLER, null, WorldObjectId.NoneImportant);
		RunUntil(() => UnityEngine.Object.FindObjectOfType<BattleController>() != null && UnityEngine.Object.FindObjectOfType<BattleController>().enemyData != null, 20);
		UnityEngine.Object.FindObjectOfType<BattleController>().enemyData.Health = 1;
		WinFight();
		Program.Tap("VampireMenu OnClick");
		Program.Tap("CharacterTab OnClick");
		Run(0.1f);
		Assert.True(Achieved(3));
		// Tapping the unlocked achievement shows its name.
		Program.Tap("Character PressAchivements Achievement3");
		Assert.Equal("Hunter Killer", GameObject.Find("achivmentName").GetComponent<UILabel>().text);
	}

	[Fact]
	public void LeavingATalkClosesTheDialogOnce()
	{
		NewGame();
		Talk("Arja");
		// Logged captures the log during the reply that leaves the talk; no close-view message
		// means the dialog closes only once.
		Assert.DoesNotContain("Trying to close view", Logged(() => Answer(2)));
		Assert.Equal(0, Views.ViewCount());
	}

	[Fact]
	public void ATalkDisqualifiedByASkippedQuestPartStartsOnlyUntilThePartIsSkipped()
	{
		NewGame();
		// The first dialog is replaced by one disqualified once Thirst part 101 is skipped.
		GameObject.Find("Captain Angmar").GetComponent<TalkArea>().dialogs[0].requirement = new DialogRequirement { DisqSkippedQuest = QuestId.Thirst, DisqSkippedQuestPartId = 101 };
		Talk("Captain Angmar");
		Assert.StartsWith("\"So you are the new recruit.", Said);
		Program.Tap("Dialog Close");
		Run(0.5f);
		// Part 101 is skipped directly, so the next talk falls through to another line.
		Quests.GetQuest(QuestId.Thirst).GetQuestSegments().SelectMany(g => g.parts).First(p => p.Id == 101).Skipped = true;
		Talk("Captain Angmar");
		Assert.Equal("\"Keep your eyes open, recruit.\"", Said);
	}

	[Fact]
	public void SavaTellsWhoHeIsAndAsksToDrinkUntilAnswered()
	{
		NewGame();
		Talk("Sava Savanovic");
		// Who are you? leads to the drinking question; Yes plays an animation, records the willing
		// bite and shows Vampire in the HUD.
		Answer(3);
		Typed();
		Assert.StartsWith("\"I am Sava.", Said);
		Assert.Equal(new[] { "Yes", "No", "Maybe later" }, Options);
		Answer(1);
		RunUntil(() => !AnimationSequencePlayer.IsPlayingAnimation, 10);
		Assert.Equal(WorldEventStatus.Yes, Ch.GetWorldEventStatus(WorldEventId.BiteSavaWillingly));
		Assert.Equal("Vampire", MonoSingleton<Hud>.Instance.vampireLabel.text);
		Talk("Sava Savanovic");
		Answer(3);
		Typed();
		// After the answer, only Maybe later stays.
		Assert.Equal(new[] { "Maybe later" }, Options);
	}

	[Fact]
	public void TheHunterAsksForLunchAndTakesItOnlyWhenItIsBrought()
	{
		NewGame();
		// Moves the player and waits up to 30 seconds for the Hunter object to exist.
		GameObject.Find("Player").transform.position = new Vector3(150, 150, 0);
		RunUntil(() => GameObject.Find("Hunter") != null, 30);
		Talk("Hunter");
		Answer(1);
		var quest = Quests.GetQuest(QuestId.HuntersLunch);
		Assert.True(quest.IsActive());
		// Accepting opens the quests view, which is closed before the dialog.
		Assert.True(Shown("Quests"));
		Program.Tap("Vampire ClickClose");
		CloseDialog();
		Talk("Hunter");
		Assert.Equal(new[] { "Not yet" }, Options);
		Answer(1);
		// Item 33 in the inventory adds Here it is; handing it in removes it, leaves it
		// unequipped, finishes the quest and gives 30 XP.
		var potion = Singleton<ItemRepository>.Instance.GetItem(33);
		Singleton<CharacterInventory>.Instance.TryAddItem(potion);
		Talk("Hunter");
		Assert.Equal(new[] { "Here it is", "Not yet" }, Options);
		Answer(1);
		Assert.False(Singleton<CharacterInventory>.Instance.HasItemType(33, 1));
		Assert.False(Singleton<CharacterEquipment>.Instance.IsEquiped(potion));
		Assert.True(quest.IsFinished());
		Assert.Equal(30, (int)Ch.Xp);
	}

	[Fact]
	public void TheFirstRecruitDrinksAtTheWellFindsTheBodyAndTravelsToAvan()
	{
		NewGame();
		// ThirstAtPart gives the Thirst quest standing at part 110.
		var thirst = ThirstAtPart(110);
		Talk("Well");
		Answer(1);
		Assert.True(thirst.IsQuestPartActive(111));
		Typed();
		Assert.StartsWith("\"The water does nothing", Said);
		Answer(1);
		RunUntil(() => !AnimationSequencePlayer.IsPlayingAnimation, 10);
		Talk("Body");
		Answer(1);
		Assert.True(thirst.IsQuestPartActive(112));
		// Holding the joystick dragged upward walks the player until part 113 is active; then it
		// is released.
		GameObject.Find("Player").transform.position = new Vector3(150, 110, 0);
		Program.Tap("Joystick OnPress true");
		Program.Tap("Joystick OnDrag 0,100");
		RunUntil(() => thirst.IsQuestPartActive(113), 30);
		Program.Tap("Joystick OnPress false");
		Program.Tap("MapButton OnClick");
		Run(0.1f);
		// The map marks Avan as visited.
		Assert.True(GameObject.Find("Avan").transform.Find("visited").gameObject.activeSelf);
	}

	[Fact]
	public void TheWalkerOfSoilIsDoneByWalkingThePathAfterTheStone()
	{
		NewGame();
		GameObject.Find("Player").transform.position = new Vector3(0, 80, 0);
		RunUntil(() => GameObject.Find("Walker's Stone") != null, 30);
		// Before the stone, no Soil Walk exists, and standing at the spot records no walk.
		Assert.Null(GameObject.Find("Soil Walk"));
		GameObject.Find("Player").transform.position = new Vector3(0, 110, 0);
		Run(0.5f);
		Assert.False(Ch.HasWorldEvent(WorldEventId.WalkedSoilWalk1));
		Talk("Walker's Stone");
		Answer(1);
		var walk = Quests.GetQuest(QuestId.WalkerOfSoil1);
		Assert.True(walk.IsActive());
		// Standing on the walk finishes the quest once it is active, for 400 XP.
		GameObject.Find("Player").transform.position = GameObject.Find("Soil Walk").transform.position;
		RunUntil(() => walk.IsFinished(), 10);
		Assert.Equal(400, (int)Ch.Xp);
	}

	[Fact]
	public void ASavedQuestGoesOnFromItsPartWhenTheProfileIsLoaded()
	{
		NewGame();
		Talk("Arja");
		Answer(1);
		Talk("Medallion 1");
		Answer(1);
		Talk("Medallion 2");
		Answer(1);
		// The profile name is kept across the restart so the saved game is loaded.
		string profile = PersistenceManager.currentProfile;
		Restart();
		PersistenceManager.currentProfile = profile;
		Load("mainscene");
		RunUntil(() => GameObject.Find("Arja") != null, 60);
		var quest = Quests.GetQuest(QuestId.FindingTheMedallions);
		// Part 1002 and its 2/4 progress come back from the save, and the last two medallions move
		// the quest to part 1003.
		Assert.True(quest.IsQuestPartActive(1002));
		Assert.Equal(" (2/4)", quest.GetFirstActiveQuestSegment().parts[0].GetProgressString());
		Talk("Medallion 3");
		Answer(1);
		Talk("Medallion 4");
		Answer(1);
		Assert.True(quest.IsQuestPartActive(1003));
	}

	[Fact]
	public void TheNextSegmentStartsOnlyWhenEveryPartOfTheSegmentIsDone()
	{
		NewGame();
		var quest = Quests.GetQuest(QuestId.AbramsSoul);
		quest.StartQuest();
		// Parts 201 to 203 start active together.
		Assert.Equal(new[] { 201, 202, 203 }, quest.GetQuestSegments()[0].parts.Where(p => p.Status == QuestStatus.Active).Select(p => (int)p.Id));
		// After two talker checks, part 204 stays inactive; after all four it is active and the XP
		// total is 60.
		Quests.QuestFinsihedCheckOne(new QuestCheck { TalkerId = WorldObjectId.AbramsNeighbour });
		Quests.QuestFinsihedCheckOne(new QuestCheck { TalkerId = WorldObjectId.HolyFredrichofTheSun });
		Assert.False(quest.IsQuestPartActive(204));
		Quests.QuestFinsihedCheckOne(new QuestCheck { TalkerId = WorldObjectId.AbramsSister });
		Quests.QuestFinsihedCheckOne(new QuestCheck { TalkerId = WorldObjectId.AbramsBestFriend });
		Assert.True(quest.IsQuestPartActive(204));
		Assert.Equal(60, (int)Ch.Xp);
	}
}
