/*
 * On release, forwards a press to AreaManager's active interactable. This happens only when no
 * view is open and the HUD interact button is active in the hierarchy.
 */
using UnityEngine;

public class AreaInteractableFakeButton : MonoBehaviour
{
      void OnPress(bool IsDown)
    {
        if ((!IsDown) && (MonoSingleton<ViewManager>.Instance.ViewCount() == 0) && Hud.Instance.interactButton.activeInHierarchy)
            MonoSingleton<AreaManager>.Instance.InteractWithActiveInteractable();
    }
    
}
