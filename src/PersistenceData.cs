/*
 * Holds one save of the player's progress as plain fields. SetData reads the current state from
 * the Character, inventory, shop, skill, ability and quest singletons. LoadData pushes the fields
 * back into those same singletons, so the singletons must exist before either call.
 * LoadDataToProfileBasicData builds a short profile summary from the saved fields without touching
 * any singleton.
 */
using System.Collections.Generic; 
using UnityEngine;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;

public class PersistenceData
{
	public int Gold;
	public int Xp;
	public int Level;
	public int Health;
    public string Name;
    public string MPName;
    /// <summary>
    /// Stored as plain strings; the Character keeps its titles as ObscuredString, and SetData and
    /// LoadData convert between the two.
    /// </summary>
    public List<string> Titles;
    public string Title;
    public bool IsFemale;

	public List<PersistenceWorldEvent> worldEvents;
	public List<PersistenceWorldInformation> worldInformation;
    public List<PersistenceCraft> crafts;

    public string SkinColor;
    public string HairColor;
    public string EyeColor;
    public int HairStyle;
    public int Face;
    public LineageEnum Lineage;

	public Vector2 Position;
	public Vector3 Rotation;

    public WorldPartId lastValidDeathPoint;

	public List<WorldPartId> placesVisited;

    public List<PersistenceItem> inventoryItems;

    public List<PersistenceStore> storeData;

    /// <summary>
    /// These starting dictionaries only matter if SetData is never called, because SetData replaces
    /// them with the managers' results.
    /// </summary>
    public Dictionary<int, int> skillList = new Dictionary<int, int>();
    public Dictionary<int, int> abilitiesList = new Dictionary<int, int>();

    public List<PersistenceQuest> quests;

	public PersistenceData() {

	}

	/// <summary>
	/// Takes a snapshot of the live game state; every field is overwritten except Position and
	/// Rotation, which are overwritten only when a CharacterMovement instance exists.
	/// </summary>
	public void SetData ()
	{
        

        Gold = Singleton<Character>.Instance.Gold;
		Xp = Singleton<Character>.Instance.Xp;
		Level = Singleton<Character>.Instance.Level;
		Health = Singleton<Character>.Instance.Health;
		worldEvents = Singleton<Character>.Instance.GetWorldEvents ();
		worldInformation = Singleton<Character>.Instance.GetWorldInformationAsPersitentData();
        SkinColor = Singleton<Character>.Instance.SkinColor;
        HairColor = Singleton<Character>.Instance.HairColor;
        EyeColor = Singleton<Character>.Instance.EyeColor;
        HairStyle = Singleton<Character>.Instance.HairStyle;
        Face = Singleton<Character>.Instance.Face;
        Lineage = Singleton<Character>.Instance.Lineage;
        Name = Singleton<Character>.Instance.Name;
        MPName = Singleton<Character>.Instance.MPName;
        // A null title list on the Character is saved as an empty list, so a saved record never
        // holds null for Titles.
        if (Singleton<Character>.Instance.Titles != null)
            Titles = Singleton<Character>.Instance.Titles.Select(x => (string) x).ToList();
        else
            Titles = new List<string>();
        Title = Singleton<Character>.Instance.Title;
        IsFemale = Singleton<Character>.Instance.IsFemale;
        inventoryItems = Singleton<CharacterInventory>.Instance.GetDataAsPersistenceItems();
        storeData = Singleton<ShopManager> .Instance.GetDataAsPersistenceItems();
        skillList = Singleton<SkillManager>.Instance.GetSkillListAsPersistenceData();
        abilitiesList = Singleton<AbilityManager>.Instance.GetAbilitiesListAsPersistenceData();
        quests = Singleton<QuestManager>.Instance.GetAllQuestsAsPersistanceData();
        crafts = Singleton<Character>.Instance.GetCraftsAsPersitentData();

        placesVisited = Singleton<Character>.Instance.GetPlacesVisited();

        // With no movement singleton, as can happen outside the world scene, Position and Rotation
        // keep their earlier values, which are zero on a new instance.
        if (MonoSingleton<CharacterMovement>.Instance != null)
        {
			Position = MonoSingleton<CharacterMovement>.Instance.GetPosition ();
            Rotation = MonoSingleton<CharacterMovement>.Instance.GetRotation();
		}
        lastValidDeathPoint = Singleton<Character>.Instance.lastValidDeathPlace;
	}

    public ProfileBasicData LoadDataToProfileBasicData()
    {
        // Only level, name and lineage are copied; faceImage is always left null.
        ProfileBasicData data = new ProfileBasicData();

        data.lvl = Level;
        data.playerName = Name;
        data.faceImage = null;
        data.lineage = Lineage;

        return data;
    }

	/// <summary>
	/// Restores the saved state in a fixed order: character stats, appearance and name, visited
	/// places, skills and abilities, titles, crafts, store, quests and death point, then position,
	/// inventory and finally health.
	/// </summary>
	public void LoadData ()
	{
		Singleton<Character>.Instance.AddGold(Gold);
		Singleton<Character>.Instance.AddXP(Xp, true);
		Singleton<Character>.Instance.SetLevel (Level);
		Singleton<Character>.Instance.LoadWorldEvents (worldEvents);
		Singleton<Character>.Instance.LoadWorldInformation (worldInformation);
        Singleton<Character>.Instance.SkinColor = SkinColor;
        Singleton<Character>.Instance.HairColor = HairColor;
        Singleton<Character>.Instance.EyeColor = EyeColor;
        Singleton<Character>.Instance.HairStyle = HairStyle;
        Singleton<Character>.Instance.Face = Face;
        Singleton<Character>.Instance.Lineage = Lineage;
        Singleton<Character>.Instance.IsFemale = IsFemale;
        Singleton<Character>.Instance.SetName(Name);
        Singleton<Character>.Instance.MPName = MPName;

        Singleton<Character>.Instance.LoadPlacesVisited(placesVisited);

        Singleton<SkillManager>.Instance.LoadSkills(skillList);
        Singleton<AbilityManager>.Instance.LoadAbilities(abilitiesList);
        // A null Titles list, as in a save written without titles, leaves the Character's current
        // titles unchanged.
        if (Titles != null)
            Singleton<Character>.Instance.Titles = Titles.Select(x => (ObscuredString)x).ToList();
        Singleton<Character>.Instance.Title = Title;

        Singleton<Character>.Instance.LoadCrafts(crafts);

        Singleton<ShopManager>.Instance.LoadStore(storeData);

        Singleton<QuestManager>.Instance.LoadQuests(quests);

        Singleton<Character>.Instance.lastValidDeathPlace = lastValidDeathPoint;

		// Position is applied only when a CharacterMovement instance exists; otherwise the saved
		// value is not used.
		if (MonoSingleton<CharacterMovement>.Instance != null) {
			MonoSingleton<CharacterMovement>.Instance.SetCharacterAtPostion (Position);
		}
        Singleton<CharacterInventory>.Instance.LoadItems(inventoryItems);
        // Health is set last, after the inventory items have been loaded.
        Singleton<Character>.Instance.SetHealthTo(Health);
    }
}
