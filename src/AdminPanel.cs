/*
 * Holds references to an admin panel object, its text inputs and the character movement and
 * appearance controllers, and exposes public handler methods for UI callbacks.
 */
using UnityEngine;

public class AdminPanel : MonoBehaviour
{
	

	public GameObject adminPanel;
	public UIInput input;
	public UIInput inputLevel;
	public UIInput inputJumpToMainQuest;
	public UIInput inputAddItem;
	public UIInput inputStartFight;
	public CharacterMovement characterMovement;
	public CharacterAppearanceController characterAppearanceController;


    public void ToogleAdminPanel()
	{
	}

	public void SetGoldTo()
	{

    }


	public void SetLevel()
	{

    }

	public void ToggleGender()
	{
		
	}

	public void StartFight()
	{
		
	}

	public void SaveGame()
	{
       
    }

	public void DeleteSaveFile()
	{
      
    }



	public void SetMainQuestProgress()
	{

    }

	public void GoToPlace(GameObject vector)
	{
		
	}

	public void AddItem()
	{
		
	}
}
