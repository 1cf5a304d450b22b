/*
 * Builds the fixed catalogue of 32 world-information records with ids 1 to 32, each tagged with a
 * WorldInformationCategory. A second numeric argument is 0 for every record except the three
 * KilledSpiritBrothers ones. WorldInformationManager.InitWorldInformation takes the returned list
 * and appends it to the list it searches by id and by category. Each call creates a new list of
 * new objects, so changes to one result do not show in another. Inside the Unity editor, the list
 * is checked for repeated ids before it is returned.
 */
using System.Collections.Generic;
using System.Linq;

public class WorldInformationFactory
{
    /// <summary>
    /// Ids must be unique because id lookups return the first match; categories may repeat to group
    /// records, e.g. CollectWood covers ids 10–22 and 25–27, sixteen records in all.
    /// </summary>
    public static List<WorldInformation> CreateWorldInformation()
    {
        List<WorldInformation> worldinformation = new List<WorldInformation>();

        // Records are added in id order, and category queries return matches in this same order.
        worldinformation.Add(new WorldInformation(1, 0, WorldInformationCategory.CollectBloodInAvanQuest));
        worldinformation.Add(new WorldInformation(2, 0, WorldInformationCategory.CollectBloodInAvanQuest));
        worldinformation.Add(new WorldInformation(3, 0, WorldInformationCategory.CollectBloodInAvanQuest));
        worldinformation.Add(new WorldInformation(4, 0, WorldInformationCategory.CollectBloodInAvanQuest));

        worldinformation.Add(new WorldInformation(5, 0, WorldInformationCategory.SokriatiesInformation));

        worldinformation.Add(new WorldInformation(6, 0, WorldInformationCategory.Medallion));
        worldinformation.Add(new WorldInformation(7, 0, WorldInformationCategory.Medallion));
        worldinformation.Add(new WorldInformation(8, 0, WorldInformationCategory.Medallion));
        worldinformation.Add(new WorldInformation(9, 0, WorldInformationCategory.Medallion));

        worldinformation.Add(new WorldInformation(10, 0, WorldInformationCategory.CollectWood));
        worldinformation.Add(new WorldInformation(11, 0, WorldInformationCategory.CollectWood));
        worldinformation.Add(new WorldInformation(12, 0, WorldInformationCategory.CollectWood));
        worldinformation.Add(new WorldInformation(13, 0, WorldInformationCategory.CollectWood));
        worldinformation.Add(new WorldInformation(14, 0, WorldInformationCategory.CollectWood));
        worldinformation.Add(new WorldInformation(15, 0, WorldInformationCategory.CollectWood));
        worldinformation.Add(new WorldInformation(16, 0, WorldInformationCategory.CollectWood));
        worldinformation.Add(new WorldInformation(17, 0, WorldInformationCategory.CollectWood));
        worldinformation.Add(new WorldInformation(18, 0, WorldInformationCategory.CollectWood));
        worldinformation.Add(new WorldInformation(19, 0, WorldInformationCategory.CollectWood));
        worldinformation.Add(new WorldInformation(20, 0, WorldInformationCategory.CollectWood));
        worldinformation.Add(new WorldInformation(21, 0, WorldInformationCategory.CollectWood));
        worldinformation.Add(new WorldInformation(22, 0, WorldInformationCategory.CollectWood));

        worldinformation.Add(new WorldInformation(23, 0, WorldInformationCategory.ShowWay));

        worldinformation.Add(new WorldInformation(24, 0, WorldInformationCategory.AskedPetyrAboutEyeLess));

        worldinformation.Add(new WorldInformation(25, 0, WorldInformationCategory.CollectWood));
        worldinformation.Add(new WorldInformation(26, 0, WorldInformationCategory.CollectWood));
        worldinformation.Add(new WorldInformation(27, 0, WorldInformationCategory.CollectWood));

        // These three pass 33, 33 and 34 as the second argument instead of 0.
        worldinformation.Add(new WorldInformation(28, 33, WorldInformationCategory.KilledSpiritBrothers));
        worldinformation.Add(new WorldInformation(29, 33, WorldInformationCategory.KilledSpiritBrothers));
        worldinformation.Add(new WorldInformation(30, 34, WorldInformationCategory.KilledSpiritBrothers));

        worldinformation.Add(new WorldInformation(31, 0, WorldInformationCategory.FourSealsDone));

        worldinformation.Add(new WorldInformation(32, 0, WorldInformationCategory.HunterKiller));

        // The uniqueness check runs only inside the editor; other builds return the list without
        // checking it.
        if(UnityEngine.Application.isEditor)
        {
            // Grouping by Id keeps one record per id, so a repeated id shrinks the count: if two
            // records shared id 5, the 32 records would form 31 groups and the exception below
            // would be thrown.
            var distinctInformation = worldinformation.GroupBy(p => p.Id).Select(p => p.First()).ToList();
            if(distinctInformation.Count != worldinformation.Count)
            {
                throw new System.Exception("Duplicates ids");
            }
        }

        return worldinformation;
    }
}
