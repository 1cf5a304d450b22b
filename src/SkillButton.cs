/*
 * When the button is pressed down, shows this skill's info, with the button's normal sprite, in
 * the vampire view's skill panel.
 */
using UnityEngine;

public class SkillButton : MonoBehaviour {

	//Id of skill
	public SkillId skillId;

	public void OnPress(bool IsDown)
	{
		if (IsDown) {
			VampireView vampireView = MonoSingleton<ViewManager>.Instance.AccessView (ViewType.Vampire) as VampireView;
			vampireView.skillPartView.SetSkillInfo ((int)this.skillId, GetComponent<UIButton> ().normalSprite);
		}
	}
}
