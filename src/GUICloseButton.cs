/*
 * On press down, clears the HUD toggle block and hides every view.
 */
using UnityEngine;

public class GUICloseButton : MonoBehaviour
{
	void OnPress(bool isDown)
	{
		if (isDown)
		{
			MonoSingleton<Hud>.Instance.blockToogeling = false;
			MonoSingleton<ViewManager>.Instance.HideAllViews();
		}

	}

}
