/*
 * Shield that swaps between two child view objects on top of the base hand-held behaviour.
 */
using UnityEngine;

public class ShieldInScene : HandHeldInScene {
    public GameObject originalView;
    public GameObject alternativeView;

    public override void showAlternativeView(){
        base.showAlternativeView();
        originalView.SetActive(false);
        alternativeView.SetActive(true);
    }

    public override void showOriginalView(){
        base.showOriginalView();
        alternativeView.SetActive(false);
        originalView.SetActive(true);
    }

    public void toggleView(){
        // Picks the view by whether originalView is active, so each call flips to the other view.
        if (originalView.activeSelf)
        {
            showAlternativeView();
        }
        else {
            showOriginalView();
        }
    }
}
