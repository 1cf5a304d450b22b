/*
 * Keeps a stack of open views. ActivateView initializes a view, shows it and pushes it. The
 * HideView variants deactivate views and pop them. HideViewOnTop closes the most recent one. When
 * the stack empties, the Hud buttons are turned back on, and each hide also refreshes the dynamic
 * Hud.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class ViewManager : MonoSingleton<ViewManager>
{
    public ShopView shopView;
    public DialogView dialogView;
    public MapView mapView;
    public VampireView vampireView;
    public VictoryView victoryView;
    public CompareItemsView compareItemView;
    public ConfirmPopUpView confirmPopUpView;
    public MenuView menuView;

	/// <summary>
	/// The last element is the view on top; the same view can be pushed more than once, because
	/// ActivateView does not check for duplicates.
	/// </summary>
	private List<View> viewStack = new List<View>();

    public void Awake()
    {
        vampireView.characterAppearanceController = GameObject.Find("PlayerWorldRig").GetComponent<CharacterAppearanceController>();
        vampireView.characterAppearanceController.gameObject.SetActive(false);
    }

	/// <summary>
	/// The open chat window counts as one extra view, so callers that test for zero also stay quiet
	/// while chat is open.
	/// </summary>
	public int ViewCount ()
	{
        int result = viewStack.Count;
        if (MonoSingleton<ChatManager>.Instance.chatWindowOpen)
            result++;

		return result;
	}

	/// <summary>
	/// data and secondaryData are passed straight to the view's Init, which runs before Show.
	/// </summary>
	public View ActivateView (ViewType viewType, object data = null, object secondaryData = null)
	{
		MonoSingleton<Hud>.Instance.TurnOffButtonsForView (viewType);

		var view = GetViewFromType (viewType);
		view.Init (data, secondaryData);
		view.Show();
		viewStack.Add (view);
		return view;
	}

	public View AccessView(ViewType viewType)
	{
		return GetViewFromType (viewType);

	}

    public bool IsActive(ViewType viewType)
    {
        return GetViewFromType(viewType).gameObject.activeInHierarchy;
    }

	public void HideAllViews ()
	{
		MonoSingleton<Hud>.Instance.ToogleButtons (true);

		// Hides with removeFromStack false so the list is not changed during the foreach; the list
		// is cleared afterwards in one step.
		foreach (var view in viewStack) {
			HideView (view, false);
		}

		viewStack.Clear ();
	}

	public void HideView (ViewType type)
	{
		View viewForType = null;

		// If the view appears more than once, the last match, the one closest to the top, is the
		// one chosen.
		foreach (var view in viewStack) {
			if (view == GetViewFromType (type)) {
				viewForType = view;
			}
		}

		if (viewForType == null) {
			return;
		}

		HideView (viewForType, true);
	}

	private void HideView (View view, bool removeFromStack)
	{
		view.gameObject.SetActive (false);

		if (removeFromStack) {
			viewStack.RemoveAt (viewStack.LastIndexOf (view));
		}

		// The Hud buttons come back only when no view remains open.
		if (viewStack.Count == 0) {
			MonoSingleton<Hud>.Instance.ToogleButtons (true);
		}

        //Since the count of windows might have changed, the Hud (possibly the chat) needs to be updated
        MonoSingleton<Hud>.Instance.UpdateDynamicHud();
	}

	private View GetViewFromType (ViewType viewType)
	{
		switch (viewType) {
		case ViewType.Shop:
                return shopView;
		case ViewType.Dialog:
			return dialogView;
		case ViewType.Map:
			return mapView;
		case ViewType.Vampire:
			return vampireView;
        case ViewType.Victory:
            return victoryView;
        case ViewType.CompareItem:
            return compareItemView;
        case ViewType.ConfirmPopUp:
            return confirmPopUpView;
        case ViewType.Menu:
            return menuView;
        default:
			// Any ViewType without a case here throws, which also affects AccessView and IsActive.
			throw new Exception ("View not implemented");
		}
	}

    internal void HideViewOnTop()
    {
        if (viewStack.Count == 0)
        {
            Debug.Log("Trying to close view when none is open");
            return;
        }

        // Top of the stack is the last element, matching the order in which ActivateView adds
        // views.
        View viewOnTop = viewStack[viewStack.Count - 1];
        HideView(viewOnTop, true);
    }
}
