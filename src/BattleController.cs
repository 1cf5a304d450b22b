/*
 * Runs one turn-based fight in the scene between the player and a single enemy, where a beaten
 * enemy can be followed by another. Start builds the player's data, spawns the enemy named by the
 * carry-over data (or defaultEnemy), fades the scene in and opens the first turn, which is always
 * direct. On direct turns each chosen act runs at once. On queue turns, which come every
 * queueTurnEachXTurns rounds, acts are collected in actsQueue and run together. playerDoActs then
 * plays the rest of the round: over-turn effects on the enemy, the enemy's actions, then effects
 * on the player. It checks for a finished fight after each stage and stops there, leaving
 * FinishFight to spawn a follow-up enemy or return to the main scene.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using DarkTonic.MasterAudio;
using UnityEngine.SceneManagement;

public class BattleController : MonoBehaviour {

    public Follow2D follow2DEnemy;
    /// <summary>
    /// StartQueueOrDirectTurn counts rounds against this value. With 5, the next four rounds after
    /// a reset are direct and the fifth is a queue turn, which sets the counter back to 0.
    /// </summary>
    public int queueTurnEachXTurns = 5;
    public int turnsSinceLastQueueTurn;
    public bool currentTurnIsQueueTurn;
    public Transform enemyContainerTransform;
    public EnemyEnum defaultEnemy = EnemyEnum.SOLDIER_01;
    /// <summary>
    /// Only set here. Start reads it to decide whether input opens before the first turn.
    /// </summary>
    private bool playerStarts = true;
    public OverTurnsEffectManager oteManager;
    public OverWeaponActionsEffectManager owaeManager;
    public PlayerController playerCharacter;
    public EnemyController enemyController;
    public Transform playerSpine;
    public BattleGui gui;
    /// <summary>
    /// Gate for player input. playerDoActs clears it while a round plays out and
    /// StartQueueOrDirectTurn sets it again. The queueing and deleting handlers do nothing while it
    /// is false.
    /// </summary>
    private bool waitingForPlayerInput;
    /// <summary>
    /// Acts run in first-in, first-out order. On queue turns, the GUI action list mirrors its items
    /// through each item's actItemID.
    /// </summary>
    public Queue<BattleActItem> actsQueue;
    [HideInInspector]
    public PlayerData playerData;

    [HideInInspector]
    public EnemyData enemyData;
    public bool useFakeEquipment;
    public bool enableAllAbilitys;
    public FakeEquipment[] fakeEquipment;
    [HideInInspector]
    public bool enemyIsPickedUp;
    public Vector3 pickupEnemyOffset;
    public GameObject cheatMenu;
    public GameObject itemsMenu;

    // Use this for initialization
    IEnumerator Start() {
        H.SetSoundOnOrOffFromSetting();
        MonoSingleton<BasicUI>.Instance.showBlack();

        // A fresh PlayerData is built for every fight. The carry-over data only supplies which
        // enemy to face.
        playerData = new PlayerData();
        //needs to be called before PlayerData.SetPlayerFightData(); because of health addons
        playerData.InitResistance();
        playerData.SetPlayerFightData();

        // With carry-over data present, BeatenEnemies restarts empty, so it lists only enemies
        // beaten in this fight's chain.
        var carryOverData = MonoSingleton<GameInitilizer>.Instance.GetCarryOverData();
        var enemy = defaultEnemy;
        if(carryOverData != null) {
            enemy = carryOverData.NextMonsterId;
            carryOverData.BeatenEnemies = new List<ObscuredInt>();
        }

        playerCharacter.InitCharacterController(playerData);
        SetUpEnemy(enemy, false);
        // The queue is created before input opens below, so the handlers that check
        // waitingForPlayerInput never meet a null queue.
        actsQueue = new Queue<BattleActItem>();

        yield return null;
        gui.ShowAttackingGUI(false);
        yield return new WaitForSeconds(1);
        // The fade is started without waiting on it, so it overlaps the player's run to the start
        // position.
        StartCoroutine(MonoSingleton<BasicUI>.Instance.fadeToGame(1));
        yield return StartCoroutine(playerCharacter.characterAnimationController.runToStartPosRoutine(0.8f));
        if(playerStarts) {
            waitingForPlayerInput = true;
        }
        // The first round always uses direct-turn GUI, and turnsSinceLastQueueTurn starts from its
        // inspector value.
        DirectTurnStarted();
        gui.ShowAttackingGUI(playerStarts);

        MonoSingleton<TutorialManager>.Instance.DoBattleTutorial();
    }

    /// <summary>
    /// Spawns the enemy and wires the camera follow, battle text and GUI to it. It then overrides
    /// max health as Level × MonsterHealthPerLevel + HealthOffset − 10 and fills health to that
    /// value. For example, if the per-level value were 20, a level 3 enemy with offset 5 would get
    /// 60 + 5 − 10 = 55.
    /// </summary>
    private void SetUpEnemy(EnemyEnum enemy, bool addingAnotherEnemy) {
        enemyController = setupEnemyController(enemy, addingAnotherEnemy);

        follow2DEnemy.target = enemyController.transform;
        MonoSingleton<InBattleText>.Instance.InitBattleText(playerCharacter, enemyController);
        enemyData = enemyController.InitEnemyController();
        // FinishFight uses this id to look up a follow-up fight and to record the beaten enemy.
        enemyData.enemyId = (int)enemy;
        gui.SetupGui(playerCharacter.PlayerData, enemyController.EnemyData, addingAnotherEnemy);

        enemyController.EnemyData.maxHealth =
          enemyController.EnemyData.Level * GameConstants.MonsterHealthPerLevel
            + enemyController.EnemyData.HealthOffset - 10;
        enemyController.EnemyData.Health = enemyController.EnemyData.maxHealth;
    }

    public void Update() {

        if(enemyIsPickedUp) {
            enemyController.transform.position = H.putInVectorAtX(playerSpine.position.x,
              enemyController.transform.position) + pickupEnemyOffset;
        }
    }

    /// <summary>
    /// Destroys any EnemyController already under the container, so only one enemy exists at a
    /// time, then instantiates the prefab there. A follow-up enemy is placed 3 units right of the
    /// start anchor so it can run in. The front and back anchors are repointed so later acts target
    /// this enemy.
    /// </summary>
    EnemyController setupEnemyController(EnemyEnum enemy, bool addingAnotherEnemy) {
        var currentInstance = enemyContainerTransform.GetComponentInChildren<EnemyController>();
        if(currentInstance != null) {
            Destroy(currentInstance.gameObject);
        }
        var enemyClone = Instantiate(Singleton<MonsterManager>.Instance.GetMonster(enemy));
        enemyController = enemyClone.GetComponent<EnemyController>();
        enemyData = enemyController.InitEnemyController();
        enemyController.transform.parent = enemyContainerTransform;
        enemyController.oteManager = oteManager;
        if(!addingAnotherEnemy) {
            enemyController.transform.position = MonoSingleton<AnchorManager>.Instance.enemyStartPosition.position;
        } else if(addingAnotherEnemy) {
            enemyController.transform.position =
              MonoSingleton<AnchorManager>.Instance.enemyStartPosition.position + Vector3.right * 3;
        }
        MonoSingleton<AnchorManager>.Instance.enemyFrontPosition = enemyController.frontAnchor;
        MonoSingleton<AnchorManager>.Instance.enemyBackPosition = enemyController.backAnchor;
        return enemyController;
    }

    /// <summary>
    /// Enqueues behind anything already queued and plays the round at once. It does not check
    /// waitingForPlayerInput.
    /// </summary>
    public void primaryClicked(BattleAct battleAct) {
        BattleActItem bai = new BattleActItem(battleAct);
        actsQueue.Enqueue(bai);
        StartCoroutine(playerDoActs());
    }

    /// <summary>
    /// Needs Focus of at least SPCostDualStrike and pays it up front. The right-hand act is queued
    /// before the left, so it runs first.
    /// </summary>
    public void dualClicked(BattleAct battleActRight, BattleAct battleActLeft) {
        if(playerCharacter.PlayerData.Focus < GameConstants.SPCostDualStrike) {
            gui.shakeFocusPreview();
            return;
        }
        playerData.ReduceFocus(GameConstants.SPCostDualStrike);
        BattleActItem baiR = new BattleActItem(battleActRight);
        BattleActItem baiL = new BattleActItem(battleActLeft);
        actsQueue.Enqueue(baiR);
        actsQueue.Enqueue(baiL);
        StartCoroutine(playerDoActs());
    }

    /// <summary>
    /// Ends a queue turn. Both branches start playerDoActs, so an empty queue still ends the turn
    /// and goes straight to the rest of the round.
    /// </summary>
    public void PlayerActQueue() {
        if(!waitingForPlayerInput) return;
        if(cheatMenu != null) {
            cheatMenu.SetActive(false);
        }
        if(actsQueue.Count > 0) {
            StartCoroutine(playerDoActs());
        } else {
            StartCoroutine(playerDoActs());
        }
    }

    /// <summary>
    /// Every act targets the enemy's front anchor. Hand-held acts also advance the
    /// over-weapon-action effects on both creatures.
    /// </summary>
    public IEnumerator doAct(BattleAct act) {
        yield return StartCoroutine(
          act.PerformAct(MonoSingleton<AnchorManager>.Instance.enemyFrontPosition, playerCharacter, enemyController));
        if(act is HandHeldAct) {
            owaeManager.tickCreatureData(enemyData, playerData);
        }
    }

    /// <summary>
    /// Plays one full round. The vampiric-healing total resets per round, and input is closed until
    /// StartQueueOrDirectTurn reopens it. A fight-end check after each act stops the round as soon
    /// as someone falls. CheckIfFightShouldEnd has already started FinishFight by then.
    /// </summary>
    public IEnumerator playerDoActs() {
        playerData.AccumalatedVampiricTouchHealingTurn = 0;
        gui.ShowAttackingGUI(false);
        waitingForPlayerInput = false;
        while(actsQueue.Count > 0) {
            BattleAct ba = actsQueue.Dequeue().act;
            yield return StartCoroutine(doAct(ba));
            if(CheckIfFightShouldEnd()) yield break;
        }

        // Only queue turns can roll an extended combo. The chance comes from the ExtraCombo skill,
        // and a success adds one extra run of the right hand's default act.
        if(currentTurnIsQueueTurn) {
            int extraComboChance = Singleton<SkillManager>.Instance.GetSkillModiferRounded(SkillId.ExtraCombo);
            bool extraCombo = H.rollForNumber((float)extraComboChance, true);
            if(extraComboChance > 0) {
                if(extraCombo) {
                    gui.playBigMessageLabelTweens(BattleGui.TEXT_EXTENDED_COMBO);
                    yield return new WaitForSeconds(0.2f);
                    yield return StartCoroutine(doAct(gui.rightHandGUI.defaultBattleAct));
                    if(CheckIfFightShouldEnd()) yield break;
                }
            }
        }

        yield return StartCoroutine(playerCharacter.characterAnimationController.runToStartPosRoutine(0));
        // The queue is replaced and the GUI list emptied even when a fight-end check below stops
        // the round.
        actsQueue = new Queue<BattleActItem>();
        gui.clearActionQueueTable();
        bool fightEnded = CheckIfFightShouldEnd();
        if(fightEnded)
            yield break;
        else {
            // The order is: effects ticked with the enemy's data first, then the enemy's turn,
            // then effects ticked with the player's data first. Each stage is followed by an end
            // check, so a death halts the sequence before the next stage.
            yield return StartCoroutine(oteManager.tickCreatureData(enemyData, playerData));
            fightEnded = CheckIfFightShouldEnd();
            if(fightEnded)
                yield break;
            else {
                yield return StartCoroutine(
                  enemyController.doActionsForTurn(MonoSingleton<AnchorManager>.Instance.playerFrontPosition,
                    playerCharacter));
                fightEnded = CheckIfFightShouldEnd();
                if(fightEnded)
                    yield break;
                else {
                    yield return StartCoroutine(oteManager.tickCreatureData(playerData, enemyData));
                    fightEnded = CheckIfFightShouldEnd();
                    if(fightEnded)
                        yield break;
                    else {
                        StartQueueOrDirectTurn();
                    }
                }
            }
        }
        yield return null;
    }

    /// <summary>
    /// Example with queueTurnEachXTurns 5: a counter at 4 becomes 5, reaches the limit, resets to 0
    /// and makes this a queue turn. A counter at 2 becomes 3 and gives a direct turn.
    /// </summary>
    private void StartQueueOrDirectTurn() {
        turnsSinceLastQueueTurn++;
        if(turnsSinceLastQueueTurn >= queueTurnEachXTurns) {
            turnsSinceLastQueueTurn = 0;
            currentTurnIsQueueTurn = true;
        } else {
            currentTurnIsQueueTurn = false;
        }
        if(currentTurnIsQueueTurn) {
            QueueTurnStarted();
        } else {
            DirectTurnStarted();
        }
        // Focus and stamina regain happen every round. AddQueueFocus is told whether this round is
        // a queue turn.
        playerCharacter.PlayerData.AddQueueFocus(currentTurnIsQueueTurn);
        playerCharacter.PlayerData.AddStamina();
        waitingForPlayerInput = true;
        gui.ShowAttackingGUI(true);
    }

    public void QueueTurnStarted() {
        gui.changeQueueTurnElementsActive(true);
        gui.changeDirectTurnElementsActive(false);
        gui.playComboLabelTweens();
        MasterAudio.PlaySound("sword-unsheathe");

        StartComboTutorial();

        // The HealthyCombo skill heals at the start of each queue turn. The change event is raised
        // by hand so listeners see the new health.
        int extraHealing = Singleton<SkillManager>.Instance.GetSkillModiferRounded(SkillId.HealthyCombo);
        if(extraHealing > 0) {
            playerData.Health += extraHealing;
            playerData.OnCreatureDataChange(playerData);
        }
    }

    public void StartComboTutorial() {
        MonoSingleton<TutorialManager>.Instance.DoComboTutorial();
    }

    public void DirectTurnStarted() {
        gui.changeQueueTurnElementsActive(false);
        gui.changeDirectTurnElementsActive(true);
    }

    /// <summary>
    /// Costs are checked against the whole queue plus the new act. With stamina 10 and queued costs
    /// 4 and 3, a new act costing 5 needs 12 and is refused with a shake. Stamina is checked before
    /// focus. On direct turns the act runs at once. On queue turns it is only listed in the GUI.
    /// </summary>
    public void playerAddActionToQueue(BattleAct battleAct) {
        if(!waitingForPlayerInput) return;
        if(playerCharacter.PlayerData.Stamina
          < battleAct.StaminaCost + actsQueue.Sum(x => x.act.StaminaCost)) {
            gui.shakeStaminaPreview();
        } else if(playerCharacter.PlayerData.Focus
          < battleAct.FocusCost + actsQueue.Sum(x => x.act.FocusCost)) {
            gui.shakeFocusPreview();
        } else {
            if(currentTurnIsQueueTurn) {
                // Once a throw is queued, any act using the same hand-held item as that first
                // queued throw is refused.
                if(actsQueue.Any(x => (x.act is HandHeldAct)
                 && x.act.handHeldAction.BattleActClass.Equals(BattleActClass.Throw))) {
                    if(battleAct.handHeld != null && actsQueue.First(x => (x.act is HandHeldAct) && x.act.handHeldAction.BattleActClass.Equals(BattleActClass.Throw)).act
                      .handHeld.ID.Equals(battleAct.handHeld.ID)) {
                        gui.playBigMessageLabelTweens(BattleGui.TEXT_CANNOT_DO_THAT);
                        return;
                    }
                }
                var bai = new BattleActItem(battleAct);
                actsQueue.Enqueue(bai);
                gui.AddBattleActionToGUI(battleAct, this, bai.actItemID);
            } else {
                var bai = new BattleActItem(battleAct);
                actsQueue.Enqueue(bai);
                StartCoroutine(playerDoActs());
            }
        }
    }

    /// <summary>
    /// Removes the item with the given id by rebuilding the queue in its original order. If no item
    /// matches, the list holds null and nothing is removed. The previews are then recomputed from
    /// what remains.
    /// </summary>
    public void battleActDeleteClicked(int battleActItemID, GameObject button) {
        if(waitingForPlayerInput) {
            var currActIT = new List<BattleActItem>() { actsQueue.Where(x => x.actItemID == battleActItemID)
                            .FirstOrDefault() };

            actsQueue = new Queue<BattleActItem>(actsQueue
              .ToList()
              .Except(currActIT)
            );

            gui.removeActButtonFromQueueGUI(button);
            // The stamina preview value is maxStamina + queued stamina cost − Stamina. For
            // example, max 20, stamina 12 and 5 still queued give 13.
            var negatedQueuedStaminaCost = -actsQueue.Sum(x => x.act.StaminaCost);
            gui.setSliderInstant(gui.playerStaminaPreviewSlider,
              null,
              playerData.maxStamina - negatedQueuedStaminaCost - playerData.Stamina,
              playerData.maxStamina, false);
            gui.setSliderInstant(gui.playerFocusPreviewSlider,
              gui.playerFocusLabel,
              playerData.Focus - actsQueue.Sum(x => x.act.FocusCost),
              playerData.maxFocus, true);
            gui.setStaminaLabelToQueueText(this);

            if(actsQueue.Count < 1) {
                gui.clearActionQueueTable();
            }
        }
    }

    /// <summary>
    /// The player is checked first, so if both are at 0 or below the fight counts as a loss. A true
    /// result has already started FinishFight, so callers stop their coroutine.
    /// </summary>
    public bool CheckIfFightShouldEnd() {
        if(playerCharacter.PlayerData.Health <= 0) {
            StartCoroutine(FinishFight(false));
            return true;
        }
        if(enemyController.EnemyData.Health <= 0) {
            StartCoroutine(FinishFight(true));
            return true;
        }
        return false;
    }

    public void CheatLose() {
        playerCharacter.PlayerData.Health = 0;
        cheatMenu.SetActive(false);
        CheckIfFightShouldEnd();
    }

    public void CheatWin() {
    }

    public void CheatRegen() {
    }


    public void CheatHeal() {
    }

    public void ToggleCheats() {
        cheatMenu.SetActive(!cheatMenu.activeSelf);
    }

    public void ToggleItems() {
        itemsMenu.SetActive(!itemsMenu.activeSelf);
    }

    /// <summary>
    /// There are three outcomes. A win with a follow-up enemy chains into another fight in this
    /// scene. A final win writes the remaining health back. A loss restores full health and resets
    /// the closest world part. Every outcome except the chain loads the main scene.
    /// </summary>
    private IEnumerator FinishFight(bool victory) {
        EnemyEnum nextEnemy = FightFollowUpHandler.GetFollowUpFight(enemyData.enemyId);
        if(victory && nextEnemy != EnemyEnum.NONE) {
            yield return StartCoroutine(playerCharacter.characterAnimationController.runToStartPosRoutine(0.8f));
            yield return new WaitForSeconds(1);
            if(MonoSingleton<GameInitilizer>.Instance.GetCarryOverData() != null) {
                MonoSingleton<GameInitilizer>.Instance.GetCarryOverData()
                    .BeatenEnemies.Add(enemyData.enemyId);
            }
            // The new enemy replaces the old one and runs in from 3 units right. The queue is
            // cleared and the next round opens, with the turn counter continuing.
            SetUpEnemy(nextEnemy, true);
            enemyController.transform.position =
              MonoSingleton<AnchorManager>.Instance.enemyStartPosition.position + Vector3.right * 3;
            yield return null;
            StartCoroutine(enemyController.runToStartPosRoutine(0, true));
            actsQueue.Clear();
            StartQueueOrDirectTurn();
        } else if(victory) {
            playerCharacter.characterAnimationController.win();
            if(MonoSingleton<GameInitilizer>.Instance.GetCarryOverData() != null) {
                MonoSingleton<GameInitilizer>.Instance.GetCarryOverData().BeatenEnemies.Add(enemyData.enemyId);
            }
            yield return new WaitForSeconds(2);
            yield return StartCoroutine(MonoSingleton<BasicUI>.Instance.fadeToBlack(1));
            // The player's remaining battle health carries into the persistent character.
            Singleton<Character>.Instance.SetHealthTo(playerData.Health);
            LoadMainScene(victory);
        } else {
            playerCharacter.characterAnimationController.die();
            yield return new WaitForSeconds(2);
            yield return StartCoroutine(MonoSingleton<BasicUI>.Instance.fadeToBlack(1));
            Singleton<Character>.Instance.SetHealthTo(Singleton<Character>.Instance.MaxHealth);
            WorldSceneLoader.ResetClosestWorldPart();
            LoadMainScene(victory);
        }
    }

    /// <summary>
    /// Marks the fight as done in the carry-over data, when there is any, so the main scene can
    /// read the outcome.
    /// </summary>
    public void LoadMainScene(bool victory) {
        CarryOverData carryData = MonoSingleton<GameInitilizer>.Instance.GetCarryOverData();
        if(carryData != null) {
            carryData.HasWon = victory;
            carryData.IsFightDone = true;
        }
        // The scene is loaded by name.
        SceneManager.LoadScene("mainscene");
    }

    public void QuitFightEarly() {
    }
}
