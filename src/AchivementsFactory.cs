/*
 * Builds the fixed set of achievements, each tied to a world information id so it counts as
 * unlocked once the character knows that information.
 */
using UnityEngine;
using System.Collections.Generic;

public class AchivementsFactory {
    /// <summary>
    /// Returns a new list on every call. Ids 1, 2 and 3 map to world information 28, 31 and 32, and
    /// nothing checks that ids are unique.
    /// </summary>
    public static List<Achivement> CreateAchivments()
    {
        var list = new List<Achivement>();

        list.Add(new Achivement()
        {
            Id = 1,
            WorldInformationId = 28,
            Type = AchivementType.WorldInformation,
            Name = "Spirit Brother Ren",
            Description = "Find and kill Spirit Brother Ren"
        });

        list.Add(new Achivement()
        {
            Id = 2,
            WorldInformationId = 31,
            Type = AchivementType.WorldInformation,
            Name = "The seals of Gont",
            Description = "Open the four seals of Gont"
        });

        list.Add(new Achivement()
        {
            Id = 3,
            WorldInformationId = 32,
            Type = AchivementType.WorldInformation,
            Name = "Hunter Killer",
            Description = "Win against the Hunter Killer"
        });

        return list;
    }
}
