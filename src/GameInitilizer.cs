/*
 * Boots the game once per run: Awake keeps a single instance alive across scene loads, starts the
 * backend service and initialises the static game data singletons. It then either starts a new
 * game or loads the saved profile, sets up the HUD in mainscene, and sets IsGameLoaded last. The
 * backend callback registers an unauthenticated player, and a subscribed message handles later
 * scene setup.
 */
using UnityEngine;
using System.Linq;
using UnityEngine.SceneManagement;
using CodeStage.AntiCheat.ObscuredTypes;

public class GameInitilizer : MonoSingleton<GameInitilizer> {
    private CarryOverData carryOverData;

    [HideInInspector]
    public bool IsGameLoaded = false;

    [HideInInspector]
    public bool IsFirstTimeGameIsLoaded = false;

    [HideInInspector]
    public bool IsCharacterPlaced = false;

    [HideInInspector]
    public bool GSHasRespondedToAuthRequest = false;

    public TextAsset asset;

    string sceneLoaded;

    /// <summary>
    /// Runs when the backend finishes initialising; it unregisters itself so it fires once, and
    /// registers a player only when none is authenticated.
    /// </summary>
    void GSInitialized(bool initialized) {

        print("GSInitialized is GameInitializer. PlayerIsAuthenticated: " + Backend.Instance.PlayerIsAuthenticated());
        if (!Backend.Instance.PlayerIsAuthenticated()) {
            print("calling RegisterPlayer from GameInitilizer");
            Backend.Instance.RegisterPlayer(PlayerAuthResponse);
        }
        Backend.RemoveInitCallback(this.GSInitialized);
    }

    void PlayerAuthResponse(bool authenticated) {
        print("Player Auth Response: " + authenticated);
        // Set on any response, whether or not authentication succeeded.
        GSHasRespondedToAuthRequest = true;
    }

    private void Awake() {
        print("GameInitilizer Awake!");
        // A later copy destroys itself and flags the surviving instance as not a first load, so
        // the setup below runs only once.
        if (FindObjectsOfType<GameInitilizer>().ToList().Count > 1) {
            // The copy that finds others marks the first other instance as not a first load.
            FindObjectsOfType<GameInitilizer>().ToList().Find(x => x != this).IsFirstTimeGameIsLoaded = false;
            print("GameInitilizer is already initialized. Aborting...");
            Destroy(this.gameObject);
            return;
        }
        Backend.InitializeService(this.GSInitialized);

        IsFirstTimeGameIsLoaded = true;
        DontDestroyOnLoad(this.gameObject.transform.gameObject);

        Singleton<ItemRepository>.Instance.SetUpItemRepository();
        Singleton<SkillManager>.Instance.InitSkills();
        Singleton<QuestManager>.Instance.InitQuests();
        Singleton<WorldInformationManager>.Instance.InitWorldInformation();
        Singleton<WorldPartManager>.Instance.InitWorldParts();
        Singleton<AbilityManager>.Instance.InitAbilites();
        Singleton<AchivementsManager>.Instance.InitAchivements();

        MessageHub.Subscribe<TinyAreaManagerInitializedMessage>(InitilizeSceneLoadeData);

        PersistenceManager.initPersistanceManager();
        // New game acts only in mainscene: a default name is set when none exists, the intro is
        // queued for the first loaded scene, and the new save is written only after the animation
        // finishes.
        if (!PersistenceManager.GameExists() || PersistenceManager.creatingNewGame) {
            if (SceneManager.GetActiveScene().name.Equals("mainscene")) {
                if (string.IsNullOrEmpty(Singleton<Character>.Instance.Name)) {
                    CharacterStartSettings.SetCharacter("The tester", true);
                }
                CharacterStartSettings.SetStartingItems();
                AnimationSequencePlayer.IsPlayingAnimation = true;
                MonoSingleton<SceneLoader>.Instance.EnqueueActionUntilFirstSceneIsLoaded(() => {
                    MonoSingleton<AnimationSequenceHandler>.Instance.StartAnimationSequence(AnimationSequenceHandler.IntroAnimation);
                });
                MonoSingleton<ActionEnqueuer>.Instance.RunOrWaitForAnimationDone(() => {
                    PersistenceManager.CreateNewGameAndSave();
                });
            }
        }
        else {
            // Profile choice: the current one, else the last played from ObscuredPrefs, else the
            // first entry of profilesData, which must then be non-empty.
            if (PersistenceManager.currentProfile == null) {
                string lastPlayedProfile = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetString("lastPlayedProfile");
                if (!string.IsNullOrEmpty(lastPlayedProfile)) {
                    PersistenceManager.currentProfile = lastPlayedProfile;
                }
                else {
                    PersistenceManager.currentProfile = PersistenceManager.profilesData[0].profileID;
                }
            }
            PersistenceManager.LoadCharacterData();

            // Save repair keyed on the Thirst quest's active segment: a first part id above 105
            // adds TurnedIntoVampire if missing; id 101 with no HandHeld item in the inventory
            // adds item 5 and equips it in the right hand.
            if ((int)Singleton<QuestManager>.Instance.GetQuest(QuestId.Thirst).GetActiveQuestSegment().parts[0].Id > 105 && !Singleton<Character>.Instance.HasWorldEvent(WorldEventId.TurnedIntoVampire)) {
                Singleton<Character>.Instance.AddEvent(new WorldEvent(WorldEventId.TurnedIntoVampire, WorldEventStatus.Yes));
            }

            if ((int)Singleton<QuestManager>.Instance.GetQuest(QuestId.Thirst).GetActiveQuestSegment().parts[0].Id == 101) {
                if(Singleton<CharacterInventory>.Instance.GetItems().Where(x => x.PrimaryType == PrimaryType.HandHeld).Count() == 0) {
                    Item stick = Singleton<ItemRepository>.Instance.GetItem(5);
                    Singleton<CharacterInventory>.Instance.TryAddItem(stick);
                    Singleton<CharacterEquipment>.Instance.EquipItem(stick, ItemSlotType.HandRight);
                }
            }
        }

        // Cleared on both paths so later checks of the flag see false.
        PersistenceManager.creatingNewGame = false;

        if (SceneManager.GetActiveScene().name.Equals("mainscene")) {
            MonoSingleton<Hud>.Instance.InitHud();
            MonoSingleton<Hud>.Instance.ToogleButtons(true);
            MonoSingleton<CharacterMovement>.Instance.leftJoystick.SetJoyStickSprite();
            MonoSingleton<Hud>.Instance.SetVampireLabel();
        }
        IsGameLoaded = true;
    }

    public void InitilizeSceneLoadeData(TinyAreaManagerInitializedMessage message) {
        // With mainscene loaded it starts from black, fades in over one second and calls
        // FightInitializer.EndFight; otherwise it marks the character as not yet placed.
        if (SceneManager.GetSceneByName("mainscene").isLoaded) {
            MonoSingleton<BasicUI>.Instance.showBlack();
            MonoSingleton<BasicUI>.Instance.startFadeToGame(1.0f, null);
            FightInitializer.EndFight();
        }
        else {
            this.IsCharacterPlaced = false;
        }
    }

    /// <summary>
    /// Carry-over data lives on this persistent instance, so it outlasts scene changes between Set
    /// and Get.
    /// </summary>
    public CarryOverData GetCarryOverData() {
        return carryOverData;
    }

    public void SetCarryOverData(CarryOverData newCarryOverData) {
        carryOverData = newCarryOverData;
    }
}
