using System.Collections.Generic;
using System.Linq;
using System;

public class AbilityManager : Singleton<AbilityManager> 
{
    #region Member variables
    private List<Ability> abilities = new List<Ability>();
    #endregion

    #region Public methods
    /// <summary>
    /// Initializes the abilites through AbilityFactory.
    /// </summary>
    public void InitAbilites()
    {
        // Replaces all abilities, discarding any points already assigned.
        this.abilities = AbilityFactory.CreateAbilities();
    }

    /// <summary>
    /// Gets the ability based on the Id.
    /// </summary>
    /// <returns>The ability.</returns>
    /// <param name="id">Ability id</param>
    public Ability GetAbility(AbilityId id)
    {
        // Returns null when the id is not in the list, for example AbilityId.None.
        return this.abilities.FirstOrDefault(x => x.Id == id);
    }

    /// <summary>
    /// Gets the abilities based on the type.
    /// </summary>
    /// <returns>The abilities.</returns>
    /// <param name="type">Ability type.</param>
    public List<Ability> GetAbilities(AbilityType type)
    {
        return this.abilities.Where(x => x.Type == type).ToList();
    }

    /// <summary>
    /// Gets the total current level of the non might abilities.
    /// </summary>
    /// <returns>The used non might ability points.</returns>
    public int GetUsedNonMightAbilityPoints()
    {
        return this.abilities.Where(y => y.Type != AbilityType.Might).Sum(x => x.Points);
    }

    /// <summary>
    /// Gets the unused non might ability points based on the character level.
    /// </summary>
    /// <returns>The unused non might ability points.</returns>
    public int GetUnusedNonMightAbilityPoints()
    {
        // One point is held back, so a level 1 character has 1 - used - 1 = 0 points free. The
        // result goes negative if more points are spent than the level allows.
        return Character.Instance.Level - this.GetUsedNonMightAbilityPoints()-1;
    }

    public Ability GetAbilityUnlockedByLevel(int level)
    {
        // Returns only the first match if several abilities share a level.
        return abilities.Where(x => x.LevelRequirement == level & x.Id != AbilityId.Bite).FirstOrDefault();
    }

    internal Dictionary<int, int> GetAbilitiesListAsPersistenceData()
    {

        var result = new Dictionary<int, int>();

        foreach(var a in abilities)
        {
            // Add throws on a duplicate id, so every ability id must be unique.
            result.Add((int)a.Id, a.Points);
        }

        return result;
    }

    internal void LoadAbilities(Dictionary<int, int> abilitiesToLoad)
    {
        foreach (var entry in abilitiesToLoad)
        {
            // An unknown id makes FirstOrDefault return null, and setting Points on it throws.
            abilities.Where(x => (int)x.Id == entry.Key).FirstOrDefault().Points = entry.Value;
        }
    }


    public Ability GetMightFromPillarId(WorldObjectId id)
    {
        AbilityId retId = AbilityId.None;
        // Any pillar other than Pillar1 to Pillar6 maps to None, which gives a null ability.
        switch (id)
        {
            case WorldObjectId.Pillar1:
                retId = AbilityId.Revitalize;
                break;
            case WorldObjectId.Pillar2:
                retId = AbilityId.Clarity;
                break;
            case WorldObjectId.Pillar3:
                retId = AbilityId.Vigour;
                break;
            case WorldObjectId.Pillar4:
                retId = AbilityId.Daemon;
                break;
            case WorldObjectId.Pillar5:
                retId = AbilityId.Greed;
                break;
            case WorldObjectId.Pillar6:
                retId = AbilityId.Chaos;
                break;
            default:
                break;
        }
        return GetAbility(retId);
    }

    internal void AddMightPoint(WorldObjectId id)
    {
        var ab = GetMightFromPillarId(id);
        if( ab != null && ab.Type == AbilityType.Might)
        { 
            // Might abilities are on or off, so points are set to one, not increased.
            ab.Points = 1;
        }
        else
        {
            throw new Exception("This is not a mightability you tried to unlock. It should be a might ability");
        }
    }
    #endregion
}
