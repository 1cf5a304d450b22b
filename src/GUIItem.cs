using UnityEngine;

/// <summary>
/// Inventory item shown in a slot; dims itself while its drag clone follows the pointer and
/// restores on release.
/// </summary>
public class GUIItem : UIDragDropItem {
    public GameObject prefab;
    public GameObject original = null;
    public static bool isDragging;

    public Item Item {
        get;
        set;
    }

    public DragAndDropSurface DragAndDropSurface {
        get;
        set;
    }

    /// <summary>
    /// Links both ways: this item records its surface and the surface's itemInSlot points back
    /// here.
    /// </summary>
    public void SetGuiItem(Item i, DragAndDropSurface surface) {
        this.Item = i;
        this.gameObject.SetActive(true);
        this.DragAndDropSurface = surface;
        this.DragAndDropSurface.itemInSlot = this;
        this.name = this.Item.Name + " " + this.Item.PrimaryType;
        i.RenderItemInGui(this.transform.Find("PicObject"));
    }
    protected override void OnDragDropRelease(GameObject surface) {
        // Cleared first so every release ends the drag state, a drop outside any surface too.
        isDragging = false;
        if (original != null) {
            // Runs on the clone, which StartDragging gave the reference to the dimmed source item;
            // restores its textures to full opacity.
            UITexture[] spriteMaps = original.GetComponentsInChildren<UITexture>();
            foreach (UITexture texture in spriteMaps) {
                texture.alpha = 1.0f;
            }
            DragAndDropSurface.inventoryManager.turnOnColliders();
            DragAndDropSurface.inventoryManager.TurnOffHighlight();

        }
        base.OnDragDropRelease(surface);
    }
    public override void StartDragging() {
        isDragging = true;
        base.StartDragging();
        // Colliders are switched off while dragging and switched back on when the clone is
        // released, onto a surface or not.
        DragAndDropSurface.inventoryManager.turnOffColliders();
        UITexture[] spriteMaps = gameObject.GetComponentsInChildren<UITexture>();
        foreach(UITexture texture in spriteMaps) {
            texture.alpha = 0.2f;
        }
        // clone is created by base.StartDragging, so this line must stay after that call.
        clone.GetComponent<GUIItem>().original = this.gameObject;
        DragAndDropSurface.inventoryManager.HighlightItemArea(gameObject.GetComponent<GUIItem>().Item);
    }
    private void OnClick() {
        DragAndDropSurface.inventoryManager.SetSelectedSprite(this.DragAndDropSurface.gameObject.GetComponent<UISprite>());
        // The selection highlight stays until the compare view closes.
        System.Action onClosed = () =>
        {
            DragAndDropSurface.inventoryManager.ResetSelected();
        };
        MonoSingleton<ViewManager>.Instance.ActivateView(ViewType.CompareItem, Item, onClosed);

    }
    protected override void OnPress(bool isDown) {
        base.OnPress(isDown);
        if (this.DragAndDropSurface != null) {
            DragAndDropSurface.inventoryManager.SetSelectedSprite(this.DragAndDropSurface.gameObject.GetComponent<UISprite>());
        }
        else {
            // inventoryManager is static, so it is reached through the type although this item's
            // DragAndDropSurface is null in this branch.
            DragAndDropSurface.inventoryManager.ResetSelected();
        }
    }
}
