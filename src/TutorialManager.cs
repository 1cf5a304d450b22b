/*
 * Shows each tutorial at most once per character name, recorded by a PlayerPrefs key of the name
 * plus the tutorial key. Showing one destroys any open tutorial, instantiates the prefab under
 * TutorialParent at zero local position and unit scale, then records the key. The combo tutorial
 * appears one second after it is requested.
 */
using UnityEngine;

public class TutorialManager : MonoSingleton<TutorialManager> 
{
	public GameObject TutorialParent;

	public GameObject PotionTutorialPrefab;
	public GameObject ComboTutorialPrefab;
	public GameObject BetaTutorialPrefab;
	public GameObject BattleTutorialPrefab;
	public GameObject activeTutorial;

	private readonly string PotionTutorialKey 	= "Potion";
	private readonly string ComboTutorialKey 	= "Combo";
	private readonly string BetaTutorialKey 	= "Beta";
	private readonly string BattleTutorialKey 	= "Battle";

    public void DoPotionTutorial()
    {
		if(HasTutorialPlayerPrefs(PotionTutorialKey)) return; 
		
		MonoSingleton<CraftingManager>.Instance.TurnOffCraftingIfItsShowing();
		// Only one tutorial is kept: a new one replaces the open one.
		RemoveActiveTutorial();
		activeTutorial = Instantiate(PotionTutorialPrefab);
		activeTutorial.transform.parent = TutorialParent.transform;
		activeTutorial.transform.localPosition = new Vector3(0,0,0);
		activeTutorial.transform.localScale = new Vector3(1,1,1);
		AddTutorialPlayerPref(PotionTutorialKey);
    }
    
	public void DoBetaTutorial() 
	{
		if(HasTutorialPlayerPrefs(BetaTutorialKey)) return; 

		RemoveActiveTutorial();
		activeTutorial = Instantiate(BetaTutorialPrefab);
		activeTutorial.transform.parent = TutorialParent.transform;
		activeTutorial.transform.localPosition = new Vector3(0,0,0);
		activeTutorial.transform.localScale = new Vector3(1,1,1);
		AddTutorialPlayerPref(BetaTutorialKey);
	}

	public void DoBattleTutorial() 
	{
		if(HasTutorialPlayerPrefs(BattleTutorialKey)) return; 
		
		RemoveActiveTutorial();
		activeTutorial = Instantiate(BattleTutorialPrefab);
		activeTutorial.transform.parent = TutorialParent.transform;
		activeTutorial.transform.localPosition = new Vector3(0,0,0);
		activeTutorial.transform.localScale = new Vector3(1,1,1);
		AddTutorialPlayerPref(BattleTutorialKey);
	}
	

    public void DoComboTutorial()
    {
		if(HasTutorialPlayerPrefs(ComboTutorialKey)) return; 
		
		// The key is checked now but written only when ShowCombo runs, so two requests within that
		// second both show it.
		Invoke("ShowCombo", 1f);
    }

	private void ShowCombo()
	{
		RemoveActiveTutorial();
		activeTutorial = Instantiate(ComboTutorialPrefab);
		activeTutorial.transform.parent = TutorialParent.transform;
		activeTutorial.transform.localPosition = new Vector3(0,0,0);
		activeTutorial.transform.localScale = new Vector3(1,1,1);
		AddTutorialPlayerPref(ComboTutorialKey);
	}

	void AddTutorialPlayerPref(string key) 
	{
		// Keys join the character name and tutorial key, so "Hero" gives "HeroPotion", and two
		// characters with the same name share progress.
		PlayerPrefs.SetInt(Character.Instance.Name + key, 1);
	}

	bool HasTutorialPlayerPrefs(string key) 
	{
		return PlayerPrefs.HasKey(Character.Instance.Name + key);
	}

	public void RemoveActiveTutorial()
	{
		if(activeTutorial != null)
        {
            // Destroy takes effect at the end of the frame, so the old tutorial and its
            // replacement can both exist briefly.
            Destroy(activeTutorial);
        }
	}



}
