/// <summary>
/// A serializable entry pairing an enemy id with a dialog requirement and a fight chance.
/// </summary>
[System.Serializable]
public class MonsterContainer
{
    public EnemyEnum id;
    public DialogRequirement monsterRequirment;
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt chanceToFight;
}
