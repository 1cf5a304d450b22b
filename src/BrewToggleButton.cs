/*
 * Closes the crafting window whenever the player is outside a crafting area. Start schedules a
 * once-per-second check and, the first time any instance starts, fills a shared table of world
 * parts that allow crafting. The static GetCanCraft lets other code ask whether the current world
 * part allows crafting.
 */
#region

using System.Collections.Generic;
using UnityEngine;

#endregion

public class BrewToggleButton : MonoBehaviour
{
    public GameObject craftButtons;
    /// <summary>
    /// Static, so all instances share it; only the keys are looked up, and each part is mapped to
    /// itself.
    /// </summary>
    public static Dictionary<WorldPartId, WorldPartId> craftingAreas = new Dictionary<WorldPartId, WorldPartId>();

    private void Start()
    {
        // Clears any earlier scheduled call of the same name on this component before scheduling a
        // new one.
        CancelInvoke("SetToggleButton");

        // The first call runs immediately, then once every second.
        InvokeRepeating("SetToggleButton", 0, 1f);

        // Filled only while empty, so a later instance adds nothing; Dictionary.Add would throw on
        // a duplicate key.
        if (craftingAreas.Count == 0)
        {
            craftingAreas.Add(WorldPartId.Avan, WorldPartId.Avan);
            craftingAreas.Add(WorldPartId.Vampire, WorldPartId.Vampire);
            craftingAreas.Add(WorldPartId.WestwoodFarm, WorldPartId.WestwoodFarm);
            craftingAreas.Add(WorldPartId.WoodLandMarket, WorldPartId.WoodLandMarket);
            craftingAreas.Add(WorldPartId.NorthKaarja, WorldPartId.NorthKaarja);
            craftingAreas.Add(WorldPartId.Yorkshire, WorldPartId.Yorkshire);
            craftingAreas.Add(WorldPartId.LonelyMansTavern, WorldPartId.LonelyMansTavern);
            craftingAreas.Add(WorldPartId.CahlsCreekTavern, WorldPartId.CahlsCreekTavern);
            craftingAreas.Add(WorldPartId.WaysFarm, WorldPartId.WaysFarm);
            craftingAreas.Add(WorldPartId.MeathersCabin, WorldPartId.MeathersCabin);
        }
    }

    public void SetToggleButton()
    {
        // This only closes: ToggleCrafting is called only while crafting is showing, so this check
        // never opens the window.
        if (!GetCanCraft() && MonoSingleton<CraftingManager>.Instance.isShowingCrafting) MonoSingleton<CraftingManager>.Instance.ToggleCrafting(); //close the crafting window if not in Crafting area
    }

    public static bool GetCanCraft()
    {
        return craftingAreas.ContainsKey(MonoSingleton<CharacterMovement>.Instance.GetCurrenWorldPartId());
    }
}
