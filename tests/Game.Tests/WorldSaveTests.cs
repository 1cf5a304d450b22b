/*
 * Tests that drive the game's "mainscene" end to end. Most tests start with NewGame, then change
 * the game through its singletons or through simulated touch input sent by Program.Tap strings,
 * and advance play with Run or RunUntil until a condition holds. The save tests store a profile,
 * Restart, set the profile name back and load the scene again. Snapshot turns the persistence
 * state into JSON so a whole reload can be compared as one string. The walking and HUD tests hold
 * the joystick with Press and poll the player's height, the loaded scenes and the HUD labels.
 */
using System.IO;
using System.Linq;
using System.Text.Json;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// Boot of the world, save and load, walking the world, the HUD and the map, through "mainscene" as the game loads it.
/// </summary>
public class WorldSaveTests : GameTest
{
	/// <summary>
	/// SetData is called on a fresh object before serializing, so the JSON reflects the state it
	/// gathers. IncludeFields adds public fields, which System.Text.Json skips by default, and
	/// IgnoreReadOnlyProperties drops get-only properties. Two snapshots are equal only if every
	/// serialized value and its order match.
	/// </summary>
	static string Snapshot()
	{
		var d = new PersistenceData();
		d.SetData();
		return JsonSerializer.Serialize(d, new JsonSerializerOptions { IncludeFields = true, IgnoreReadOnlyProperties = true });
	}

	/// <summary>
	/// GetSceneByName returns an invalid scene for a name that is not loaded, and its isLoaded is
	/// then false, so this needs no null check.
	/// </summary>
	static bool Loaded(string scene) { return SceneManager.GetSceneByName(scene).isLoaded; }

	/// <summary>
	/// Press begins a touch and then drags by an "x,y" offset. The touch stays down until a
	/// "Joystick OnPress false" tap, so the player keeps moving through later Run and RunUntil
	/// calls.
	/// </summary>
	static void Press(string drag)
	{
		Program.Tap("Joystick OnPress true");
		Program.Tap("Joystick OnDrag " + drag);
	}

	/// <summary>
	/// Finds "Player" again on each read and throws if no active object has that name.
	/// </summary>
	static float Y { get { return GameObject.Find("Player").transform.position.y; } }
	static Hud Hud { get { return MonoSingleton<Hud>.Instance; } }
	/// <summary>
	/// GameObject.Find returns only active objects, so this is false both for a hidden object and
	/// for a missing one.
	/// </summary>
	static bool Active(string name) { return GameObject.Find(name) != null; }

	[Fact]
	public void NewGameOnAnEmptySaveFolderPlaysTheIntroThenSavesAProfile()
	{
		// This test loads the scene without NewGame. The intro must already be playing, and no ES2
		// folder exists before it ends.
		Load("mainscene");
		Assert.True(AnimationSequencePlayer.IsPlayingAnimation);
		Assert.Equal("The tester", (string)Character.Instance.Name);
		Assert.Equal(new[] { "Leather Armor", "Leather Legs", "Leather Boots" }, new[] { ItemSlotType.Body, ItemSlotType.Legs, ItemSlotType.Feet }.Select(s => Singleton<CharacterEquipment>.Instance.GetEquipedItem(s).Name));
		Assert.False(Directory.Exists(Path.Combine(dataPath, "ES2")));

		// A profile is written only once the intro has finished, together with the started thirst
		// quest.
		RunUntil(() => !AnimationSequencePlayer.IsPlayingAnimation);
		Assert.True(Singleton<QuestManager>.Instance.GetQuest(QuestId.Thirst).IsActive());
		Assert.True(File.Exists(SaveFile));
	}

	[Fact]
	public void SavedProfileIsRestoredWhenTheWorldLoadsIt()
	{
		NewGame();
		var c = Character.Instance;
		// The reload must show 95 gold, which is 70 added to the 25 that a new game starts with,
		// as the HUD test checks.
		c.AddGold(70);
		c.AddXP(300, true);
		c.HairStyle = 2;
		c.AddEvent(new WorldEvent(WorldEventId.BiteSavaWillingly, WorldEventStatus.Yes));
		c.AddWorldInformation(Singleton<WorldInformationManager>.Instance.GetWorldInformation(2));
		c.AddCraft(new Craft { FinishTime = 1234, ItemId = 33, Index = 1 });
		var stick = Singleton<ItemRepository>.Instance.GetItem(5);
		Singleton<CharacterInventory>.Instance.TryAddItem(stick);
		Singleton<CharacterEquipment>.Instance.EquipItem(stick, ItemSlotType.HandRight);
		Singleton<SkillManager>.Instance.GetSkill((int)SkillId.HardHitter).Points = 1;
		Singleton<AbilityManager>.Instance.GetAbility(AbilityId.Prepare).Points = 1;
		Singleton<ShopManager>.Instance.SetUpItems(GameObject.Find("Village Store").GetComponent<ShopArea>());
		CharacterMovement.Instance.SetCharacterAtPostion(new Vector3(10, 20, 0));
		PersistenceManager.SaveData();
		// The snapshot is taken after SaveData. The profile name is kept because after Restart the
		// character is reset, with 0 gold, and the name is set back before loading.
		string saved = Snapshot(), profile = PersistenceManager.currentProfile;

		Restart();
		Assert.Equal(0, (int)Character.Instance.Gold);
		PersistenceManager.currentProfile = profile;
		Load("mainscene");
		Run(1);
		Assert.Equal(95, (int)Character.Instance.Gold);
		Assert.Equal("Stick", Singleton<CharacterEquipment>.Instance.GetEquipedItem(ItemSlotType.HandRight).Name);
		// Comparing whole snapshots covers every saved field, not just the gold and the weapon
		// checked above.
		Assert.Equal(saved, Snapshot());
	}

	[Fact]
	public void LoadingAnOlderSaveFixesUpTheThirstQuestState()
	{
		NewGame();
		Assert.False(Singleton<CharacterEquipment>.Instance.HasEquipedItemInSlot(ItemSlotType.HandRight));
		// A new game has an empty right hand. Reloading a save made at thirst part 101 gives the
		// player a Stick, and one made at part 110 adds the TurnedIntoVampire event.
		Assert.Equal("Stick", LoadSavedAtThirstPart(101).GetEquipedItem(ItemSlotType.HandRight).Name);
		Assert.False(Character.Instance.HasWorldEvent(WorldEventId.TurnedIntoVampire));
		LoadSavedAtThirstPart(110);
		Assert.True(Character.Instance.HasWorldEvent(WorldEventId.TurnedIntoVampire));
	}

	[Fact]
	public void DeletingAGameKeepsTheOthersListedAndTheWorldThenLoadsTheFirst()
	{
		NewGame();
		string first = PersistenceManager.currentProfile;
		Assert.True(PersistenceManager.GameExists());
		// A second game becomes current and is then deleted. Loading afterwards must select the
		// first profile.
		PersistenceManager.CreateNewGameAndSave();
		PersistenceManager.DeleteCurrentGame();
		Restart();
		Load("mainscene");
		Assert.Equal(first, PersistenceManager.currentProfile);
		PersistenceManager.DeleteAllGames();
		Assert.False(PersistenceManager.GameExists());
	}

	[Fact]
	public void ASaveFileThatIsGoneFailsTheLoadButNotTheLaterSaves()
	{
		NewGame();
		string file = SaveFile;
		// With the file gone the load has nothing to read, yet SaveData must write the file again
		// at the same path.
		File.Delete(file);
		Restart();
		Load("mainscene");
		PersistenceManager.SaveData();
		Assert.True(File.Exists(file));
	}

	/// <summary>
	/// The equipment singleton is read after the load, so it reflects the reloaded save.
	/// </summary>
	CharacterEquipment LoadSavedAtThirstPart(int id)
	{
		ThirstAtPart(id);
		PersistenceManager.SaveData();
		string profile = PersistenceManager.currentProfile;
		Restart();
		PersistenceManager.currentProfile = profile;
		Load("mainscene");
		return Singleton<CharacterEquipment>.Instance;
	}

	[Fact]
	public void BackInTheWorldActionsWaitingForACutsceneStillRun()
	{
		NewGame();
		Load("mainscene");
		Run(1);
		MonoSingleton<AnimationSequenceHandler>.Instance.StartAnimationSequence("Intro");
		// The short run makes the intro count as playing, so the action enqueued next must wait.
		Run(0.1f);
		bool ran = false;
		MonoSingleton<ActionEnqueuer>.Instance.RunOrWaitForAnimationDone(() => ran = true);
		Assert.False(ran);
		RunUntil(() => !AnimationSequencePlayer.IsPlayingAnimation);
		Assert.True(ran);

		// A waiting action that starts a cutscene makes those after it wait again, for its end.
		var enqueuer = MonoSingleton<ActionEnqueuer>.Instance;
		bool ranAfterBoth = false;
		MonoSingleton<AnimationSequenceHandler>.Instance.StartAnimationSequence("Intro");
		// Trace: both actions wait on the running intro. When it ends, the first action starts the
		// intro again. The second then enqueues its inner action, which waits for that new intro,
		// so ranAfterBoth turns true only after the second intro and within 10 seconds.
		enqueuer.RunOrWaitForAnimationDone(() => MonoSingleton<AnimationSequenceHandler>.Instance.StartAnimationSequence("Intro"));
		enqueuer.RunOrWaitForAnimationDone(() => enqueuer.RunOrWaitForAnimationDone(() => ranAfterBoth = true));
		RunUntil(() => ranAfterBoth, 10);
	}

	[Fact]
	public void WalkingLoadsTheWorldPartAheadUnloadsThePartLeftAndEntersAreas()
	{
		NewGame();
		// With this quest started, the area near Captain Angmar offers the interact button at y >=
		// 10.
		Singleton<QuestManager>.Instance.GetQuest(QuestId.WalkerOfSoil1).StartQuest();
		Assert.True(Loaded("0.0") && !Loaded("0.1"));
		Press("0,100");
		RunUntil(() => Y >= 10);
		Assert.True(Hud.interactButton.activeSelf);
		Assert.Equal("Captain Angmar", Hud.overLayText.text);
		RunUntil(() => Loaded("0.1"));
		// Part "0.1" has loaded by y 64 to 67, when the button is hidden. Part "0.0" unloads by y
		// 105 to 108, and its Captain Angmar area leaves the area map.
		Assert.InRange(Y, 64, 67);
		Assert.False(Hud.interactButton.activeSelf);
		Assert.False(Active("Footprints"));
		RunUntil(() => Character.Instance.HasWorldEvent(WorldEventId.WalkedSoilWalk1));
		Assert.True(Active("Footprints"));
		RunUntil(() => !Loaded("0.0"));
		Assert.InRange(Y, 105, 108);
		// The camera trails the player by at most 2 units.
		Assert.InRange(Camera.main.transform.position.y, Y - 2, Y);
		Assert.False(AreaManager.Instance.areas.ContainsKey(WorldObjectId.CaptainAngmar));
	}

	[Fact]
	public void AreaWhoseQuestPartIsNotActiveShowsNoInteractButton()
	{
		NewGame();
		Press("-100,0");
		RunUntil(() => Hud.overLayText.text == "Sava Savanovic");
		Assert.True(Hud.interactButton.activeSelf);
		RunUntil(() => GameObject.Find("Player").transform.position.x <= -25);
		// Mushrooms is the active interactable at x <= -25, yet no button is shown.
		Assert.Equal("Mushrooms", AreaManager.Instance.GetActiveInteractable().name);
		Assert.False(Hud.interactButton.activeSelf);
	}

	[Fact]
	public void HudShowsCoinsAndNoticesAndATappedNoticeOpensTheMap()
	{
		NewGame();
		// A new game shows 25 coins and 50 of 50 HP.
		Assert.Equal("25", Hud.coinAmount.text);
		Assert.Equal("50/50", Hud.hpLabel.text);
		Press("0,100");
		RunUntil(() => HUDMessageQueue.Instance.label.text == "Exited the Village");
		// Reversing the held drag walks the player back into the village. The joystick is released
		// before the message is tapped.
		Program.Tap("Joystick OnDrag 0,-200");
		RunUntil(() => HUDMessageQueue.Instance.label.text.StartsWith("Entered the Village"));
		Program.Tap("Joystick OnPress false");
		Program.Tap("MessageLabel OnPress true");
		Run(0.1f);
		Assert.True(Active("Map"));
		Assert.False(Active("Joystick"));
	}

	[Fact]
	public void LevelUpButtonShowsWithUnspentPointsAndOpensTheSkills()
	{
		NewGame();
		Assert.False(Active("LevelUpButton"));
		// 300 XP gives unspent points, and the level-up message appears within 1.1 seconds.
		Character.Instance.AddXP(300);
		Run(1.1f);
		Assert.Equal("Level Up!", HUDMessageQueue.Instance.label.text);
		Program.Tap("LevelUpButton OnClick");
		Run(0.1f);
		Assert.True(Active("Skills"));
	}

	[Fact]
	public void ATutorialShowsItsTextOncePerCharacterAndClosesOnItsButton()
	{
		NewGame();
		// The player is moved onto Sava Savanovic and talks twice. The potion tutorial must show
		// on the first talk only.
		GameObject.Find("Player").transform.position = GameObject.Find("Sava Savanovic").transform.position;
		for (int talk = 0; talk < 2; talk++)
		{
			Run(0.1f);
			Program.Tap("InteractButton OnPress false");
			RunUntil(() => Active("Option1"), 10);
			Program.Tap("Option1 OnPress true");
			Run(1);
			Assert.Equal(talk == 0, Active("PotionTutorialPrefab(Clone)"));
			if (talk == 0)
			{
				Assert.StartsWith("Drag healing potions", GameObject.Find("TutorialText").GetComponent<UILabel>().text);
				Program.Tap("CloseTutorialButton OnPress true");
				Run(0.1f);
				Assert.False(Active("PotionTutorialPrefab(Clone)"));
			}
		}
	}

	[Fact]
	public void AShownPillarIsEnteredWithoutAnInteractButtonThatWouldLockTheHud()
	{
		NewGame();
		Character.Instance.AddEvent(new WorldEvent(WorldEventId.ShowPillar1, WorldEventStatus.Yes));
		Singleton<AbilityManager>.Instance.GetAbility(AbilityId.Revitalize).Points = 1;
		GameObject.Find("Player").transform.position = new Vector3(0, 130, 0);
		// The shown event and the Revitalize point make the Pillar of Might appear within 30
		// seconds of reaching y 130.
		RunUntil(() => Active("Pillar of Might"), 30);
		Press("0,100");
		RunUntil(() => Y >= 147, 30);
		Program.Tap("Joystick OnPress false");
		Assert.False(Hud.interactButton.activeSelf);
		// Tapping the hidden button must leave the joystick active.
		Program.Tap("InteractButton OnPress false");
		Assert.True(Active("Joystick"));
	}

	[Fact]
	public void MapShowsTheVisitedPlacesAndClosesBackToTheHud()
	{
		NewGame();
		Program.Tap("MapButton OnClick");
		Run(0.1f);
		// Maps each Location's worldPartId to "visited/notvisited" activity flags. ToDictionary
		// throws if two locations share an id.
		var shown = UnityEngine.Object.FindObjectsOfType<Location>().ToDictionary(l => l.worldPartId, l => l.transform.Find("visited").gameObject.activeSelf + "/" + l.transform.Find("notvisited").gameObject.activeSelf);
		Assert.Equal("True/False", shown[WorldPartId.Vampire]);
		Assert.Equal("False/True", shown[WorldPartId.Avan]);
		Assert.False(Active("Joystick"));
		Program.Tap("MapClose OnPress true");
		Run(0.1f);
		Assert.False(Active("Map"));
		Assert.True(Active("Joystick"));
	}
}
