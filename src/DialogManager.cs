/*
 * A static registry maps each DialogType to a single shared DialogAction, built once in the static
 * constructor with each type's default button text. DoDialog looks up the answer's primary and
 * secondary types and runs their actions. GetDialogOption exposes a registered action, for example
 * to read its DefaultOptionString.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using Object = UnityEngine.Object;

public static class DialogManager
{
    private static Dictionary<DialogType, DialogAction> dialogActions;
    /// <summary>
    /// Every type that GetDialogFromType maps is registered here exactly once. A type passed to
    /// DoDialog or GetDialogOption that is not registered makes the dictionary indexer throw
    /// KeyNotFoundException.
    /// </summary>
    static DialogManager()
    {
        dialogActions = new Dictionary<DialogType, DialogAction>();
        AddDialogOption(DialogType.None, "I see");
        AddDialogOption(DialogType.Heal, "Heal");
        AddDialogOption(DialogType.EnterShop, "See wares");
        AddDialogOption(DialogType.WorldEventAccept, "Yes");
        AddDialogOption(DialogType.WorldEventDecline, "No");
        AddDialogOption(DialogType.ExitDialog, "Let me think about it ...");
        AddDialogOption(DialogType.Fight, "Let's fight");
        AddDialogOption(DialogType.SimpleYes, "Yes");
        AddDialogOption(DialogType.SimpleNo, "No");
        AddDialogOption(DialogType.StartQuest, "I accept");
        AddDialogOption(DialogType.StartAnimation, "Ok");
        AddDialogOption(DialogType.TalkInteraction, "Ok");
        AddDialogOption(DialogType.AddWorldInformation, "Ok");
        AddDialogOption(DialogType.OpenInventory, "Ok");
        AddDialogOption(DialogType.OpenQuestLog, "Ok");
        AddDialogOption(DialogType.RequireItem, "Ok");
        AddDialogOption(DialogType.WorldEventMaybe, "Ok");

    }

    /// <summary>
    /// Returns a fresh instance on each call. None, SimpleYes and SimpleNo all get a
    /// SimpleDialogAction, and an unmapped type gets null, on which AddDialogOption's Init call
    /// would throw.
    /// </summary>
    private static DialogAction GetDialogFromType(DialogType dialogType)
    {
        switch (dialogType)
        {
            case DialogType.None:
                return new SimpleDialogAction();

            case DialogType.EnterShop:
                return new EnterShopAction();

            case DialogType.Heal:
                return new HealAction();

            case DialogType.WorldEventAccept:
                return new WorldEventAccept();

            case DialogType.WorldEventDecline:
                return new WorldEventDecline();

            case DialogType.ExitDialog:
                return new ExitDialogAction();

            case DialogType.Fight:
                return new StartFightAction();

            case DialogType.SimpleYes:
                return new SimpleDialogAction();

            case DialogType.SimpleNo:
                return new SimpleDialogAction();

            case DialogType.StartQuest:
                return new DialogStartQuest();

            case DialogType.StartAnimation:
                return new StartAnimationAction();

            case DialogType.TalkInteraction:
                return new TalkQuestInteraction();

            case DialogType.AddWorldInformation:
                return new AddWorldInformationAction();

            case DialogType.OpenInventory:
                return new OpenInventoryAction();

            case DialogType.OpenQuestLog:
                return new OpenQuestLogAction();

            case DialogType.RequireItem:
                return new RequireItemAction();

            case DialogType.WorldEventMaybe:
                return new WorldEventMaybeAction();
            default:
                return null;
        }
    }

    public static void AddDialogOption(DialogType dialogType, string optionString)
    {
        DialogAction action = GetDialogFromType(dialogType);
        action.Init(dialogType, optionString);
        // Registering the same type twice throws, so each type has one action and one default
        // text.
        if (dialogActions.ContainsKey(dialogType))
        {
            throw new Exception("Duplicate dialog option");
        }
        dialogActions.Add(action.DialogType, action);
    }

    /// <summary>
    /// Both lookups happen before type2 is examined, so type2 must be registered even when it is
    /// None, which it is. With a secondary type, the primary action runs first and its result is
    /// discarded; only the secondary action's result is returned.
    /// </summary>
    public static bool DoDialog(DialogAnswer dialog)
    {
        DialogAction dialogAction1 = dialogActions[dialog.type];
        DialogAction dialogAction2 = dialogActions[dialog.type2];
        if (dialog.type2 != DialogType.None)
        {
            dialogAction1.DoDialog(dialog);
            return dialogAction2.DoDialog(dialog);
        }
        else
        {
            return dialogAction1.DoDialog(dialog);
        }
    }

    public static DialogAction GetDialogOption(DialogType type)
    {
        return dialogActions[type];
    }
}
