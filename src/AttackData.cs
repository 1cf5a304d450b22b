/*
 * Carries one attack's input figures (damage, type, crit, stun, dodge and block chances) together
 * with its resolved outcome, and turns that outcome into battle feedback. processAttackOnPlayer
 * and processAttackOnEnemy read the outcome fields, play hit, dodge or block animations and spawn
 * floating text at pointOfImpact. Both then call cameraShake, which scales the shake by damage
 * relative to max health.
 */
using System.Collections;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class AttackData
{
    public ObscuredInt damage;

    public DamageType damageType;
    public ObscuredFloat critChance;
    public ObscuredFloat stunChance;
    public ObscuredInt dodgeChance;
    public ObscuredInt blockChance;
    public Transform pointOfImpact;

    /// <summary>
    /// The fields from here on describe the resolved result. The process methods only read them, so
    /// they must be filled in before either method is called.
    /// </summary>
    public ObscuredInt actualDamageTaken;
    public ObscuredBool didCrit;
    public ObscuredBool didDodge;
    public ObscuredBool didBlock;
    public ObscuredBool didStun;
    public DamageEffectiveness effectiveness;

    public AttackData()
    {
    }

    public void cameraShake(int maxHealth, bool isEnemy)
    {
        // A crit always gives the strong fixed shake, whether the target is the player or an
        // enemy; a non-crit hit on an enemy gives no shake at all.
        if (didCrit)
        {
            cameraShakeCrit();
        }
        else if (isEnemy == false)
        {
            // Shake strength follows the share of max health lost. With maxHealth 100, 30 damage
            // gives 0.3, which is below 0.35 and becomes 0; 50 gives 0.5, then 0.4; 90 gives 0.8,
            // then 0.7, which the clamp keeps at 0.7.
            float prosent = (float)actualDamageTaken / maxHealth;

            if (prosent < 0.35f)
            {
                prosent = 0;
            }
            else
            {
                prosent -= 0.1f;
            }

            prosent = Mathf.Clamp(prosent, 0f, 0.7f);

            CameraShake.Shake(new Vector3(prosent, prosent, 0), 0.5f);
        }
    }

    private void cameraShakeCrit()
    {
        CameraShake.Shake(new Vector3(0.9f, 0.9f, 0), 0.8f);
    }

    public IEnumerator processAttackOnPlayer(PlayerController playerController)
    {
        // Damage is checked first, so dodge or block feedback appears only when no damage got
        // through.
        if (actualDamageTaken > 0)
        {
            playerController.characterAnimationController.gotHit(playerController.PlayerData);
            MonoSingleton<InBattleText>.Instance.CreateText(actualDamageTaken + " " + damageType.ToString().ToUpper(), pointOfImpact);
            cameraShake(playerController.PlayerData.maxHealth, false);
        }
        else if (didDodge)
        {
            playerController.characterAnimationController.dodge();
            // The short wait lets the dodge animation start before its text appears.
            yield return new WaitForSeconds(0.2f);
            MonoSingleton<InBattleText>.Instance.CreateText(MonoSingleton<InBattleText>.Instance.dodgeText, pointOfImpact);
        }
        else if (didBlock)
        {
            playerController.characterAnimationController.block();
            yield return new WaitForSeconds(0.2f);
            MonoSingleton<InBattleText>.Instance.CreateText(MonoSingleton<InBattleText>.Instance.blockText, pointOfImpact);
        }
    }

    public void processAttackOnEnemy(EnemyController enemyController)
    {
        enemyController.gotHit();

        // On a crit the effectiveness text is skipped; only the damage and "CRITICAL HIT" are
        // shown.
        if (didCrit)
        {
            MonoSingleton<InBattleText>.Instance.CreateText(actualDamageTaken + " " + damageType.ToString().ToUpper(), pointOfImpact);
            MonoSingleton<InBattleText>.Instance.CreateText("CRITICAL HIT", pointOfImpact);
        }
        else
        {
            MonoSingleton<InBattleText>.Instance.CreateText(actualDamageTaken + " " + damageType.ToString().ToUpper(), pointOfImpact);
            if (effectiveness != DamageEffectiveness.Neutral)
            {
                MonoSingleton<InBattleText>.Instance.CreateText(effectiveness.ToString(), pointOfImpact);
            }
        }

        if (didStun)
        {
            MonoSingleton<InBattleText>.Instance.CreateText("STUN!", pointOfImpact);
            enemyController.stunned = true;
        }

        // isEnemy is true here, so only crits shake the camera.
        cameraShake(enemyController.EnemyData.maxHealth, true);
    }

    void setDamageEffectiveness()
    {
        if (damage == 0)
        {
            effectiveness = DamageEffectiveness.Ineffective;
            return;
        }
        else
        {
            // This is the ratio of damage taken to damage dealt. With damage 100, taking 96 is
            // Effective, 80 is Neutral, and 70 or less is Ineffective; zero damage counts as
            // Ineffective without dividing.
            float prosent = (float)actualDamageTaken / damage;

            if (prosent > 0.95f)
            {
                effectiveness = DamageEffectiveness.Effective;
            }
            else if (prosent > 0.7f)
            {
                effectiveness = DamageEffectiveness.Neutral;
            }
            else
            {
                effectiveness = DamageEffectiveness.Ineffective;
            }
        }
    }
}
