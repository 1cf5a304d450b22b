/*
 * Holds the achievement list and answers lookups by achievement id or by world information id.
 * Unlock state is never stored; it is derived from the character's known world information.
 * InitAchivements must run before any lookup, otherwise the list is empty and every query returns
 * null or false.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class AchivementsManager : Singleton<AchivementsManager>
{
    /// <summary>
    /// Starts empty and is replaced as a whole by InitAchivements.
    /// </summary>
    private List<Achivement> achivements = new List<Achivement>();

    public void InitAchivements()
    {
        achivements = AchivementsFactory.CreateAchivments();
    }

    public Achivement GetAchivement(int id)
    {
        return achivements.FirstOrDefault(x => (int)x.Id == id);
    }

    public Achivement GetAchivementWorldInformation(WorldInformation wi)
    {
        return achivements.FirstOrDefault(x => (int)x.WorldInformationId == (int)wi.Id);
    }

    public bool IsAchivementsWorldInformation( int achivementId)
    {
        return achivements.Any(x => (int) x.Id == achivementId && x.Type == AchivementType.WorldInformation);
    }

    /// <summary>
    /// Only WorldInformation achievements can be unlocked here, so an unknown id or any other type
    /// gives false.
    /// </summary>
    internal bool IsAchivmentUnlocked(int id)
    {
        var achivment = GetAchivement(id);

        if (achivment == null)
            return false;

        if(achivment.Type == AchivementType.WorldInformation)
        {
            return Character.Instance.HasWorldInformation(achivment.WorldInformationId);
        }
        
        return false;
    }
}
