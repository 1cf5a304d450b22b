/*
 * Handles the character entering and leaving a world part. Entering always records the visit and
 * the current part; once the character has moved and been placed, it saves and shows a message for
 * named parts and runs a quest check, then skips those steps on repeat entries for five seconds.
 * Leaving always switches the current part to InTheWild, with its exit message throttled the same
 * way.
 */
using UnityEngine;

public class WorldPartCollision : MonoBehaviour
{

	public WorldPartId worldPartId;
	public string WorldPartName;
	bool blockEntredWorldPart = false;
	bool blockExitWorldPart = false;

	public GameObject deathTravelPoint;

	internal void OnEnterWorldPart()
	{
		Singleton<Character>.Instance.AddPlaceVisited(worldPartId);

		// The second argument is true only when this part has a death travel point and the
		// character has moved.
		if (deathTravelPoint != null && MonoSingleton<CharacterMovement>.Instance.HaveMoved)
		{
			MonoSingleton<CharacterMovement>.Instance.SetCurrentWorldPartId(worldPartId, true);
		}
		else
		{
			MonoSingleton<CharacterMovement>.Instance.SetCurrentWorldPartId(worldPartId, false);
		}

		if (blockEntredWorldPart || !MonoSingleton<CharacterMovement>.Instance.HaveMoved || !MonoSingleton<GameInitilizer>.Instance.IsCharacterPlaced)
			return;

        // Unnamed parts skip the save and message but still set the block and run the quest check.
        if (!string.IsNullOrEmpty(this.WorldPartName))
        {
            PersistenceManager.SaveData();
            ShowEntredWorldPartMessage(worldPartId);
        }
        
		blockEntredWorldPart = true;
		// Invoke by method name clears the block after 5 seconds.
		Invoke("ResetBlockEntredWorldPartMessage", 5);

		QuestCheck questCheck = new QuestCheck();
		questCheck.worldPartId = worldPartId;
		Singleton<QuestManager>.Instance.QuestFinsihedCheckMany(questCheck);
	}

	void ResetBlockEntredWorldPartMessage(){
		blockEntredWorldPart = false;
	}

	void ResetBlockExitWorldPartMessage(){
		blockExitWorldPart = false;
	}

    void ShowEntredWorldPartMessage(WorldPartId id)
    {
        // Parts that are keys in BrewToggleButton.craftingAreas add a crafting note to the
        // message.
        if (BrewToggleButton.craftingAreas.ContainsKey(id))
        {
            MonoSingleton<HUDMessageQueue>.Instance.AddMessage("Entered " + this.WorldPartName + " \nCrafting enabled!", HudMessageType.EnterCity);
        }
        else
        {
            MonoSingleton<HUDMessageQueue>.Instance.AddMessage("Entered " + this.WorldPartName, HudMessageType.EnterCity);
        }
    }

	internal void OnExitWorldPart()
	{
		
		MonoSingleton<CharacterMovement>.Instance.SetCurrentWorldPartId(WorldPartId.InTheWild, false);

		if (!blockExitWorldPart)
		{
			blockExitWorldPart = true;

			MonoSingleton<HUDMessageQueue>.Instance.AddMessage("Exited " + this.WorldPartName, HudMessageType.EnterCity);
			Invoke("ResetBlockExitWorldPartMessage", 5);
		}
		
	}
}
