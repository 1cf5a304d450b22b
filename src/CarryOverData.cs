/*
 * Carries fight state across scene loads: FightInitializer fills it before loading the battle
 * scene and reads it back from GameInitilizer when the fight ends.
 */
using System.Collections.Generic;

using UnityEngine;

using CodeStage.AntiCheat.ObscuredTypes;

public class CarryOverData
{
	public EnemyEnum NextMonsterId { get; set; }

	public GameObject NextBattleBackground;

	public List<ObscuredInt> BeatenEnemies { get; set; }

	public ObscuredBool IsFightDone { get; set; }

	public ObscuredBool HasWon { get; set; }

	public ObscuredVector3 CharacterPosition { get; set; }

	public ObscuredVector3 CharacterRotation { get; set; }

    public WorldObjectId AreaLastInteractedWith { get; set; }
}
