/*
 * Drives the start screen, character creation, intro, in-game menu, chat and server fallbacks by
 * tapping named targets through Program.Tap, where each string gives a target and a method
 * followed by any arguments. Time is advanced with Engine.Frame, Run and RunUntil from GameTest,
 * and results are read from scene names, UI labels, ObscuredPrefs and the server data
 * GSServer.Load returns. Most tests start from World, so a fresh character already stands in the
 * main scene. Restart followed by Load plays a new launch, which reads back only what was saved.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using GameSparks.Core;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class StartChatTests : GameTest
{
	/// <summary>
	/// Shortcut to the shared UI that holds the message window, its label and the input blocker.
	/// </summary>
	static BasicUI UI { get { return BasicUI.Instance; } }

	// The start screen as the game opens on it, then the world with a new game, as character creation leaves it.
	static void World()
	{
		Load("StartScreen");
		NewGame();
	}

	[Fact]
	public void StartScreenRegistersLoadsTheSettingsAndShowsTheBetaMessage()
	{
		Load("StartScreen");
		Assert.True(GS.Authenticated);
		Assert.True(GameSettings.get().chatEnabled);
		Program.Tap("StartScreen ShowCredit");
		// Before HideIntroScreen is tapped, ShowCredit opens no credit screen.
		Engine.Frame(0.02f);
		Assert.False(GameObject.Find("CreditScreen"));
		Program.Tap("StartScreen HideIntroScreen");
		Program.Tap("StartScreen ShowCredit");
		// Start shows the beta message in the message window instead of leaving the scene, as the
		// last assertion checks.
		Program.Tap("StartScreen StartButtonClicked");
		Run(2);
		Assert.True(GameObject.Find("CreditScreen"));
		Assert.StartsWith("The beta is disabled for now.", UI.messageLabel.text);
		Assert.True(UI.messageWindow.activeSelf);
		Assert.Equal("StartScreen", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void TapReachesNoPrivateMethodPastTheBetaCheck()
	{
		Load("StartScreen");
		// Tapping the scene-loading method by name still leaves the start screen active after
		// three seconds.
		Program.Tap("StartScreen loadCharacterCreateScreen");
		Run(3);
		Assert.Equal("StartScreen", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void SavedGameFillsTheFirstSlotAtTheNextStart()
	{
		World();
		// The profile saved by NewGame fills slot 0 after the relaunch, and every later slot stays
		// empty.
		Restart();
		Load("StartScreen");
		var slots = Object.FindObjectOfType<StartScreenController>().profilesGrid.GetComponentsInChildren<GameSlotGUIElenent>();
		Assert.False(slots[0].isEmpty);
		Assert.Equal("Mira of Nosferatu", slots[0].nameLabel.text);
		Assert.Equal("LVL 1", slots[0].lvlLabel.text);
		Assert.True(slots.Skip(1).All(s => s.isEmpty));
	}

	[Fact]
	public void AListedProfileWithoutItsSaveFileLeavesTheOtherSlotsShown()
	{
		World();
		// Puts a listed profile with no save file ahead of the real one; the real profile still
		// shows in slot 0 and the next slot stays empty.
		ObscuredPrefs.SetString("vf2_profiles", "1, " + PersistenceManager.currentProfile);
		Restart();
		Load("StartScreen");
		var slots = Object.FindObjectOfType<StartScreenController>().profilesGrid.GetComponentsInChildren<GameSlotGUIElenent>();
		Assert.Equal("Mira of Nosferatu", slots[0].nameLabel.text);
		Assert.True(slots[1].isEmpty);
	}

	[Fact]
	public void CharacterCreationSetsTheCharacterAndGoesToTheIntro()
	{
		Load("CharacterCreateScreen");
		var c = Object.FindObjectOfType<CreateCharacterController>();
		// A two-character name is refused with the error text on the next frame.
		c.input.value = "Al";
		Program.Tap("CharacterCreate NextButtonClicked");
		Engine.Frame(0.02f);
		Assert.Equal("Name is must be min. 3 characters", c.errorLabel.text);
		c.input.value = "Mira";
		// Female, one step forward in hairstyle and skin colour, which the tuple below expects as
		// HairStyle 1 and the given SkinColor string.
		c.isFemale.value = true;
		Program.Tap("CharacterCreate hairstyleNext");
		Program.Tap("CharacterCreate skinColorNext");
		Program.Tap("CharacterCreate NextButtonClicked");
		Engine.Frame(0.02f);
		// One step forward in lineage gives Magistrav.
		Program.Tap("Lineage changeToNext");
		Program.Tap("CharacterCreate StartGame");
		RunUntil(() => SceneManager.GetActiveScene().name == "Introtest", 10);
		var ch = Singleton<Character>.Instance;
		// Six values are packed into two arrays so one Equal checks them together.
		Assert.Equal(new object[] { "Mira", true, LineageEnum.Magistrav, 1, "D9A47EFF", true },
			new object[] { (string)ch.Name, ch.IsFemale, ch.Lineage, ch.HairStyle, ch.SkinColor, PersistenceManager.creatingNewGame });
		// The last analytics event records the chosen lineage.
		Assert.Equal("design Lineage:Magistrav", GameAnalyticsSDK.GameAnalytics.sent.Last());
	}

	[Fact]
	public void IntroSkipsOnTheSecondPressAfterTheLockAndGoesToTheWorld()
	{
		// The intro is loaded directly, so the character and the new-game flag are set by hand.
		CharacterStartSettings.SetCharacter("Mira", true);
		PersistenceManager.creatingNewGame = true;
		Load("Introtest");
		var intro = Object.FindObjectOfType<Intro>();
		// Two presses right away, followed by three seconds, leave the scene on Introtest while
		// the skip button is shown; one more press then reaches mainscene within 2.5 seconds.
		Program.Tap("Intro PressSkip");
		Program.Tap("Intro PressSkip");
		Run(3);
		Assert.True(intro.skip.gameObject.activeSelf);
		Assert.Equal("Introtest", SceneManager.GetActiveScene().name);
		Program.Tap("Intro PressSkip");
		Run(2.5f);
		Assert.Equal("mainscene", SceneManager.GetActiveScene().name);
		Assert.True(ObscuredPrefs.GetBool("WatchedOrSkippedIntro"));
	}

	[Fact]
	public void MenuStoresSoundAndChatSettingsAndExitSavesBeforeQuitting()
	{
		World();
		Program.Tap("Hud ShowMenuView");
		Engine.Frame(0.02f);
		var menu = Object.FindObjectOfType<MenuView>();
		// Setting the toggle values writes straight through to the stored settings.
		menu.MusicToggle.value = false;
		menu.ChatGlobalToggle.value = true;
		Assert.False(H.getSoundSetting());
		Assert.True(H.getChatGlobalSetting());
		// Level 2 is set before exit so the saved profile read below shows that the confirm step
		// saved.
		Singleton<Character>.Instance.SetLevel(2);
		// Exit first asks for confirmation; quit is requested only after ConfirmButton.
		Program.Tap("Hud ExitGameClick");
		Engine.Frame(0.02f);
		Assert.False(Engine.QuitRequested);
		Program.Tap("ConfirmButton OnClick");
		Engine.Frame(0.02f);
		Assert.True(Engine.QuitRequested);
		Assert.Equal(2, PersistenceManager.LoadProfileBasicData(PersistenceManager.currentProfile).lvl);
	}

	[Fact]
	public void MenuOpensTheChatTogglesWithTheStoredSettings()
	{
		// Stored before World so the menu reads them when it opens.
		H.setChatGlobalSetting(true);
		H.setChatMentionSetting(false);
		World();
		Program.Tap("Hud ShowMenuView");
		Engine.Frame(0.02f);
		var menu = Object.FindObjectOfType<MenuView>();
		Assert.True(menu.ChatGlobalToggle.value);
		Assert.False(menu.ChatMentionToggle.value);
		// A tap on the global toggle flips the stored value back to false.
		Program.Tap("ChatGlobalToggle OnClick");
		Engine.Frame(0.02f);
		Assert.False(H.getChatGlobalSetting());
	}

	[Fact]
	public void ChatAsksTermsAndNameThenSendsAndReceives()
	{
		World();
		var chat = ChatManager.Instance;
		// The first opening shows the chat terms; accepting them opens the name window.
		Program.Tap("Chat toggleChatWindow");
		Run(0.5f);
		Assert.True(chat.chatConditions.activeSelf);
		Program.Tap("Chat chatTermsAccept");
		Run(0.5f);
		Assert.True(chat.changeNameUI.innerWindow.activeSelf);
		// With nothing typed, OK takes the character name Mira as the online name.
		Program.Tap("ChangeName okClicked");
		Run(1);
		Assert.Equal("Online name: Mira", chat.playerMPName.text);
		Program.Tap("ChatInput Set Hello night");
		Program.Tap("Chat sendMessageButtonClicked");
		Run(0.5f);
		// Closing and reopening the window keeps the sent row.
		Program.Tap("Chat toggleChatWindow");
		Run(0.5f);
		Program.Tap("Chat toggleChatWindow");
		Run(0.5f);
		Assert.True(chat.chatWindowOpen);
		var row = Assert.Single(chat.chatMessagesTable.GetComponentsInChildren<ChatEntryRow>());
		Assert.Equal("Mira", row.nameLabel.text);
		Assert.Equal("Hello night", row.messageLabel.text);
		Program.Tap("ChatInput Set Second");
		Program.Tap("Chat sendMessageButtonClicked");
		// After reloading the scene, both messages come back in send order.
		Load("mainscene");
		Program.Tap("Chat toggleChatWindow");
		Run(0.5f);
		Assert.Equal(new[] { "Hello night", "Second" }, ChatManager.Instance.chatMessagesTable.GetComponentsInChildren<ChatEntryRow>().Select(r => r.messageLabel.text));
	}

	[Fact]
	public void ChatNameMustHaveThreeCharacters()
	{
		World();
		var ui = ChatManager.Instance.changeNameUI;
		Program.Tap("Chat toggleChatWindow");
		Engine.Frame(0.02f);
		Program.Tap("Chat chatTermsAccept");
		Run(0.5f);
		// A two-letter name keeps the window open with its message and stores no display name on
		// the server.
		Program.Tap("MPNameInput Set ab");
		Program.Tap("ChangeName okClicked");
		Run(0.5f);
		Assert.Equal("Please enter a name that is at least 3 characters long.", ui.windowMessage.text);
		Assert.True(ui.innerWindow.activeSelf);
		Assert.Empty(GSServer.Load().DisplayNames);
		Program.Tap("MPNameInput Set Abe");
		Program.Tap("ChangeName okClicked");
		Run(1);
		Assert.False(ui.innerWindow.activeSelf);
		// The three-letter name is stored as the only display name.
		Assert.Equal("Abe", GSServer.Load().DisplayNames.Values.Single());
		Assert.Equal("Online name: Abe", ChatManager.Instance.playerMPName.text);
	}

	[Fact]
	public void WhenTheServerRefusesRequestsTheChatGivesTheHudBackAndTimeAndMessagesStillAnswer()
	{
		World();
		long before = 0, after = 0;
		List<ChatMessageDTO> messages = null;
		// Time is read while the server still answers, for comparison after the break.
		Backend.Instance.GetCurrentTime(t => before = t);
		// Terms already accepted, so opening the chat goes straight to the server requests.
		ObscuredPrefs.SetBool("chatConditions", true);
		Program.Tap("Chat toggleChatWindow");
		Engine.Frame(0.02f);
		// The server forgets this device, so it refuses the requests from here on.
		File.Delete(Path.Combine(dataPath, "GameSparks.json"));
		// Lets the refused request come back before the checks.
		Run(0.5f);
		Assert.Equal("Server error. Please try again later.", UI.messageLabel.text);
		Assert.True(GameObject.Find("Joystick"));
		Backend.Instance.GetCurrentTime(t => after = t);
		Backend.Instance.GetGlobalChatMessages(m => messages = m);
		// The time read after the break equals the earlier one, and messages come back as an empty
		// list rather than null.
		Assert.True(before > 0 && after == before);
		Assert.Empty(messages);
	}

	[Fact]
	public void ChatDropsTheOldestRowsBeyondTheLimit()
	{
		World();
		var chat = ChatManager.Instance;
		// Sixty sends; the table keeps only maximumMessages rows, m0 is gone and m59 is last.
		for (int i = 0; i < 60; i++)
		{
			chat.chatInput.value = "m" + i;
			Program.Tap("Chat sendMessageButtonClicked");
			Engine.Frame(0.02f);
		}
		Engine.Frame(0.02f);
		var rows = chat.chatMessagesTable.GetComponentsInChildren<ChatEntryRow>().Select(r => r.messageLabel.text).ToList();
		Assert.Equal(chat.maximumMessages, rows.Count);
		Assert.DoesNotContain("m0", rows);
		Assert.Equal("m59", rows.Last());
	}

	[Fact]
	public void QuestStepAndAchievementReachTheServerOnceEach()
	{
		World();
		for (int i = 0; i < 2; i++)
		{
			// Each pass carries a won fight against the hunter-killer into a reloaded main scene
			// and waits for the victory view.
			var won = new CarryOverData { HasWon = true, IsFightDone = true, BeatenEnemies = new List<ObscuredInt> { (int)EnemyEnum.SOLDIER_HUNTERKILLER } };
			MonoSingleton<GameInitilizer>.Instance.SetCarryOverData(won);
			WorldSceneLoader.SetClosestWorldPart();
			WorldSceneLoader.ClearAll();
			Load("mainscene");
			RunUntil(() => MonoSingleton<ViewManager>.Instance.victoryView.gameObject.activeSelf, 30);
		}
		var sent = GSServer.Load().AnalyticsEvents;
		// Each key holds exactly one event, so the second identical win sends neither the quest
		// start nor the achievement again.
		Assert.Equal(new[] { "{\"questId\":10,\"questSegmentId\":100,\"playerLevel\":1,\"name\":\"Mira\",\"questEventType\":1}" }, sent["QPBETA-100-started"]);
		Assert.Equal(new[] { "{\"AchivementId\":3,\"playerLevel\":1,\"name\":\"Mira\"}" }, sent["ACHBETA-3"]);
	}

	[Fact]
	public void FeedbackWidgetPausesTheGameWhileOpen()
	{
		World();
		// The first press sets timeScale to 0 and shows the input blocker; the second press
		// restores both.
		Program.Tap("Feedback FeedbackButtonPressed");
		Engine.Frame(0.02f);
		Assert.Equal(0f, Time.timeScale);
		Assert.True(UI.inputBlocker.activeSelf);
		Program.Tap("Feedback FeedbackButtonPressed");
		Engine.Frame(0.02f);
		Assert.Equal(1f, Time.timeScale);
		Assert.False(UI.inputBlocker.activeSelf);
	}
}
