/*
 * Owns the instantiated item for one hand. equipHandHeld clears the hand and its detached anchor,
 * loads the item's left or right prefab from Resources, instantiates it under both, and copies the
 * item's Weight into their Rigidbody2D mass. Only the attached copy's HandHeldInScene is stored,
 * and showWeapon and the view methods act on it.
 */
using UnityEngine;

public class CharacterHand : MonoBehaviour
{
    [HideInInspector]
    public HandHeldInScene handheldInScene;
    public HeldInHand inHand;

    public Transform detachedTransform;

    private string getPrefabstringFromHandheld(HandHeld handHeld)
    {
        string path = "ItemPrefabs/HandHeld/";
        // Only Left picks the left prefab name; any other inHand value uses the right one.
        if (inHand == HeldInHand.Left)
        {
            return path + handHeld.getPrefabNameLeft();
        }
        else
        {
            return path + handHeld.getPrefabNameRight();
        }
    }

    public void equipHandHeld(HandHeld handHeld)
    {
        // Both parents are emptied first, so even a null handheld leaves the hand without an item.
        NGUITools.DestroyChildren(this.transform);
        NGUITools.DestroyChildren(this.detachedTransform);


        if (handHeld == null)
            return;

        var item = Instantiate(Resources.Load(getPrefabstringFromHandheld(handHeld)) as GameObject, this.transform, false);
        var detachedItem = Instantiate(Resources.Load(getPrefabstringFromHandheld(handHeld)) as GameObject, this.detachedTransform, false);

        this.handheldInScene = item.GetComponent<HandHeldInScene>();

        var rb2d = item.GetComponent<Rigidbody2D>();
        var rb2dDetached = detachedItem.GetComponent<Rigidbody2D>();

        // Mass is set only on copies whose prefab has a Rigidbody2D.
        if (rb2d != null)
            rb2d.mass = handHeld.Weight;

        if (rb2dDetached != null)
            rb2dDetached.mass = handHeld.Weight;
    }

    public void showWeapon(bool showOrHide)
    {
        // A hand with nothing instantiated ignores this call.
        if (handheldInScene != null)
            handheldInScene.gameObject.SetActive(showOrHide);
    }

    public void showAlternativeView()
    {
        this.handheldInScene.showAlternativeView();
    }

    public void showOriginalView()
    {
        this.handheldInScene.showOriginalView();
    }
}
