/*
 * Handles ability list buttons. Pressing one shows that ability's details in the vampire view's
 * ability panel and disables the pressed button. The static field, shared by every button,
 * re-enables whichever button was pressed before.
 */
using UnityEngine;

public class AbilityButton : MonoBehaviour {
	public AbilityId AbilityId;
	static UIButton activeButton;

	public void OnEnable()
	{
		if(activeButton != null)
			activeButton.isEnabled = true;
	}

	public void OnPress(bool IsDown)
	{
		if(IsDown)
		{
			var vampireView = MonoSingleton<ViewManager>.Instance.AccessView(ViewType.Vampire) as VampireView;

			vampireView.abilityPartView.SetAbilityInfo(AbilityId);
			if(activeButton!=null)
				activeButton.isEnabled = true;
			activeButton = GetComponent<UIButton>();
			activeButton.isEnabled = false;
		}
	}

}
