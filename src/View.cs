/*
 * Base for UI views: Init takes view data and does nothing by default, and Show activates. Close
 * pops the top view, re-enables HUD buttons once none remain, then deactivates.
 */
using UnityEngine;

public class View : MonoBehaviour {

    public virtual void Init(object data, object secondaryData = null) {

    }

    public virtual void Show() {
        gameObject.SetActive(true);
    }

    public void CloseInBattleView() {
        gameObject.SetActive(false);
    }

    public virtual void Close() {
        MonoSingleton<ViewManager>.Instance.HideViewOnTop();
        if (MonoSingleton<ViewManager>.Instance.ViewCount() == 0) {
            MonoSingleton<Hud>.Instance.ToogleButtons(true);
        }
        gameObject.SetActive(false);
    }
}
