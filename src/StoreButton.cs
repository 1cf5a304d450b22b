/*
 * On press down, sets this button's item as the shop view's active item and passes IsBuying along;
 * releases are ignored.
 */
using UnityEngine;

public class StoreButton : MonoBehaviour {
    public Item item;
    public bool IsBuying;

    public void OnPress(bool IsDown) {

        if (IsDown) {
            ShopView view = MonoSingleton<ViewManager>.Instance.AccessView(ViewType.Shop) as ShopView;
            view.SetActiveItem(item, IsBuying);
        }
    }
}
