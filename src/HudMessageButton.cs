/*
 * Forwards a press on this button to the Hud's message queue, acting only on press-down.
 */
using UnityEngine;

public class HudMessageButton : MonoBehaviour
{
    public void OnPress(bool isDown)
    {
        if (isDown)
        {
            MonoSingleton<Hud>.Instance.PressMessageQueue();
        }
    }
}
