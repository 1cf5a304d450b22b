/*
 * Keeps the records from WorldInformationFactory and answers lookups by category, by id, or by the
 * enemy fought; InitWorldInformation must run first, or every lookup finds nothing.
 */
using System.Collections.Generic;
using System.Linq;


public class WorldInformationManager : Singleton<WorldInformationManager>
{
    private List<WorldInformation> worldinformationList = new List<WorldInformation>();

    public void InitWorldInformation()
    {
        List<WorldInformation> worldInformations = WorldInformationFactory.CreateWorldInformation();
        // Appends rather than replaces, so a second call duplicates every record.
        worldinformationList.AddRange(worldInformations);
    }

    public List<WorldInformation> GetWorldInformation(WorldInformationCategory category)
    {
        // An unknown category yields an empty list, not null.
        return worldinformationList.Where(x => x.Category == category).ToList();
    }

    public WorldInformation GetWorldInformation(int id)
    {
        return worldinformationList.FirstOrDefault(x => x.Id == id);
    }

    /// <summary>
    /// Maps three enemies to fixed ids 28, 31 and 32; any other enemy, or a missing id, returns
    /// null.
    /// </summary>
    public WorldInformation GetWorldInformationFromFight(EnemyEnum enemyId)
    {
        if(enemyId == EnemyEnum.SPIRIT_BROTHER1)
        {
            return GetWorldInformation(28);
        }
        
        if(enemyId == EnemyEnum.SPIRIT_4SEALS_4)
        {
            return GetWorldInformation(31);
        }

        if(enemyId == EnemyEnum.SOLDIER_HUNTERKILLER)
        {
            return GetWorldInformation(32);
        }

        return null;
    }
}
