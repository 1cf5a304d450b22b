/*
 * Closes the open tutorial on every press event, whether down or up.
 */
using UnityEngine;

public class CloseTutorialButton : MonoBehaviour {

	public void OnPress(bool isDown)
    {
        MonoSingleton<TutorialManager>.Instance.RemoveActiveTutorial();
    }
}
