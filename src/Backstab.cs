/*
 * Performs a multi-hit ambush. The player vanishes in smoke and reappears behind the enemy, facing
 * it, then strikes with the right hand's default act. It keeps rolling for extra hits with either
 * hand until a roll fails, the enemy dies or the extra-hit limit is reached. The hand acts run
 * through the BattleController found on the "WorldScripts" object, with their move flag cleared so
 * they strike in place; cleanup restores the flag. Afterwards the player smoke-teleports back to
 * the start anchor.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Backstab : BattleAct
{
    public Backstab()
    {
    }

    public override AbilityId GetAbilityId()
    {
        return AbilityId.Backstab;
    }

    public override IEnumerator PerformAct(Transform targetPosition, PlayerController characterController, EnemyController enemyController)
    {
        characterController.characterAnimationController.playBackstabSmokeFXAtPlayerCurrentPos();
        yield return new WaitForSeconds(0.4f);

        // Between the two smoke effects the player is parked at x = -30, then reappears behind the
        // enemy.
        moveFaaaarAway(characterController);
        yield return new WaitForSeconds(0.6f);

        characterController.characterAnimationController.playBackstabSmokeFXBehindEnemy();
        yield return new WaitForSeconds(0.4f);

        moveToBehindEnemy(characterController);
        yield return new WaitForSeconds(0.6f);

        // Stamina and focus are deducted only once the player is behind the enemy.
        ReduceStamina(characterController.PlayerData);
        ReduceFocus(characterController.PlayerData);

        BattleController controller = GameObject.Find("WorldScripts").GetComponent<BattleController>();

        // Both casts assume that each hand's default act is a HandHeldAct.
        HandHeldAct RightDefaultBattleAct = (HandHeldAct)characterController.gameObject.GetComponent<CharacterAppearanceController>().rightHandCharacterActions.defaultBattleAct;
        HandHeldAct LeftDefaultBattleAct = (HandHeldAct)characterController.gameObject.GetComponent<CharacterAppearanceController>().leftHandCharacterActions.defaultBattleAct;

        // These are the character's own default acts, so this flag change also affects them
        // outside this ability until cleanup resets it.
        RightDefaultBattleAct.move = false;
        LeftDefaultBattleAct.move = false;

        List<HandHeldAct> acts = new List<HandHeldAct>();
        acts.Add(RightDefaultBattleAct);
        acts.Add(LeftDefaultBattleAct);

        characterController.characterAnimationController.backstabHitsFX.hits1fx();
        yield return controller.StartCoroutine(controller.doAct(RightDefaultBattleAct));
        // If the first hit kills, the flags are restored and the coroutine ends here, so the
        // return-to-start moves below do not run.
        if (enemyController.EnemyData.Health <= 0)
        {
            cleanup(RightDefaultBattleAct, LeftDefaultBattleAct);
            yield break;
        }

        int extraTurnsPassed = 0;
        // BaseValue2 counts the opening hit, so a value of 3 allows up to 2 extra hits.
        int maximumExtraTurns = ability.BaseValue2 - 1;

        int probability = ability.GetBaseValue1();
        H.print("probabilty of extra attack: " + probability + "%");

        while (extraTurnsPassed < maximumExtraTurns)
        {
            // The roll is 0–99 and compared with <, so a probability of 30 succeeds on 30 of 100
            // rolls.
            int prob = Random.Range(0, 100);
            H.print("Prob: " + prob);

            if (prob < probability)
            {
                // Extra hits with index 0 to 3 each get their own effect, hits2fx to hits5fx;
                // later extra hits play none.
                if (extraTurnsPassed == 0)
                {
                    characterController.characterAnimationController.backstabHitsFX.hits2fx();
                }
                else if (extraTurnsPassed == 1)
                {
                    characterController.characterAnimationController.backstabHitsFX.hits3fx();
                }
                else if (extraTurnsPassed == 2)
                {
                    characterController.characterAnimationController.backstabHitsFX.hits4fx();
                }
                else if (extraTurnsPassed == 3)
                {
                    characterController.characterAnimationController.backstabHitsFX.hits5fx();
                }

                // Random.Range with int bounds excludes the upper bound, so this picks index 0 or
                // 1, meaning either hand.
                yield return controller.StartCoroutine(controller.doAct(acts[Random.Range(0, acts.Count)]));
                extraTurnsPassed++;

                if (enemyController.EnemyData.Health <= 0)
                {
                    break;
                }
            }
            else
            {
                // One failed roll ends the whole chain. With probability 30 and a limit of 2, both
                // extra hits happen on 9% of uses.
                break;
            }
        }

        cleanup(RightDefaultBattleAct, LeftDefaultBattleAct);

        characterController.characterAnimationController.playBackstabSmokeFXBehindEnemy();
        yield return new WaitForSeconds(0.4f);

        moveFaaaarAway(characterController);

        characterController.characterAnimationController.playBackstabSmokeFXAtPlayerStartPos();
        yield return new WaitForSeconds(0.4f);

        moveBackToStartingPosition(characterController);

        yield return new WaitForSeconds(1.3f);
    }

    void moveFaaaarAway(PlayerController characterController)
    {
        characterController.transform.position = H.putInVectorAtX(-30, characterController.transform.position);
    }

    void moveToBehindEnemy(PlayerController characterController)
    {
        characterController.transform.position = H.putInVectorAtX(MonoSingleton<AnchorManager>.Instance.enemyBackPosition.position.x, characterController.transform.position);
        // flip turns the character to face the enemy from behind; moveBackToStartingPosition
        // clears it.
        characterController.gameObject.GetComponent<Puppet2D_GlobalControl>().flip = true;
    }

    void moveBackToStartingPosition(PlayerController characterController)
    {
        characterController.transform.position = H.putInVectorAtX(MonoSingleton<AnchorManager>.Instance.playerStartPosition.position.x, characterController.transform.position);
        // Assigning the full anchor position replaces the x-only move above, so y and z are reset
        // as well.
        characterController.transform.position = MonoSingleton<AnchorManager>.Instance.playerStartPosition.position;
        characterController.gameObject.GetComponent<Puppet2D_GlobalControl>().flip = false;
    }

    private void cleanup(HandHeldAct rightAct, HandHeldAct leftAct)
    {
        leftAct.move = true;
        rightAct.move = true;
    }

    private IEnumerator Attack(BattleAct action)
    {
        yield return null;
    }
}
