/// <summary>
/// Each dialog answer type maps to one DialogAction subclass whose DoDialog performs the answer's
/// effect using the answer's fields, such as data, questId, enemy or shopArea. DialogManager
/// creates one instance per type, calls DoDialog and passes on the boolean it returns.
/// ExitDialogAction, StartFightAction and StartAnimationAction always return false. EnterShopAction
/// and RequireItemAction return false only in some cases, and every other action here returns true.
/// </summary>
public class AddWorldInformationAction : DialogAction
{
    public override bool DoDialog(DialogAnswer dialog)
    {
        // dialog.data is used as the world information id; a missing entry only prints a message
        // and the action still returns true.
        WorldInformation info = Singleton<WorldInformationManager>.Instance.GetWorldInformation(dialog.data);
        if (info == null)
        {
            H.print("Worldinformation does not exist");
            return true;
        }
        Singleton<Character>.Instance.AddWorldInformation(info);
        return true;
    }
}

/// <summary>
/// Base for all answer effects; Init stores the type and the default button text that DialogManager
/// assigns at registration.
/// </summary>
public class DialogAction
{
    public string DefaultOptionString;
    public DialogType DialogType;

    public void Init(DialogType dialogType, string optionString)
    {
        DefaultOptionString = optionString;
        DialogType = dialogType;
    }

    public virtual bool DoDialog(DialogAnswer dialogAnswer)
    {
        return true;
    }
}

public class DialogStartQuest : DialogAction
{
    public override bool DoDialog(DialogAnswer dialog)
    {
        Quest quest = Singleton<QuestManager>.Instance.GetQuest(dialog.questId);
        // Starting is skipped for a quest that is already active or finished, so picking this
        // answer again does not restart it.
        if (quest.IsActive() || quest.IsFinished())
        {
            return true;
        }
        quest.StartQuest();
        return true;
    }
}

public class EnterShopAction : DialogAction
{
    public override bool DoDialog(DialogAnswer dialog)
    {
        // The shop interaction always runs; a nonzero data additionally makes the action return
        // false.
        MonoSingleton<AreaManager>.Instance.InteractWithInteractable(dialog.shopArea);
        if (dialog.data != 0)
        {
            return false;
        }
        return true;
    }
}

public class ExitDialogAction : DialogAction
{
    public override bool DoDialog(DialogAnswer dialog)
    {
        return false;
    }
}

public class HealAction : DialogAction
{
    public override bool DoDialog(DialogAnswer dialog)
    {
        // data is a multiplier of MaxHealth, with 0 meaning one full MaxHealth: with MaxHealth 50
        // and data 2 the target is 100. Health is only raised to the target, never lowered.
        int targetHealth = 0;
        if (dialog.data == 0)
        {
            targetHealth = Singleton<Character>.Instance.MaxHealth;
        }
        else
        {
            targetHealth = Singleton<Character>.Instance.MaxHealth * dialog.data;
        }
        if (Singleton<Character>.Instance.Health < targetHealth)
        {
            Singleton<Character>.Instance.SetHealthTo(targetHealth);
        }
        return true;
    }
}

public class OpenInventoryAction : DialogAction
{
    public override bool DoDialog(DialogAnswer dialog)
    {
        MonoSingleton<ViewManager>.Instance.ActivateView(ViewType.Vampire, null, true);
        return true;
    }
}

public class OpenQuestLogAction : DialogAction
{
    public override bool DoDialog(DialogAnswer dialog)
    {
        MonoSingleton<ViewManager>.Instance.ActivateView(ViewType.Vampire, PartialViewType.QuestPartView, true);
        return true;
    }
}

public class RequireItemAction : DialogAction
{
    public override bool DoDialog(DialogAnswer dialog)
    {
        // With either value 0 there is nothing to check, so the action returns true without
        // touching the inventory.
        if (dialog.data == 0 || dialog.data2 == 0)
        {
            return true;
        }
        // The item is removed only when present, and only in that case does the action return
        // false.
        if (Singleton<CharacterInventory>.Instance.HasItemType(dialog.data, dialog.data2))
        {
            Singleton<CharacterInventory>.Instance.RemoveItemOfType(dialog.data, dialog.data2);
            return false;
        }
        return true;
    }
}

public class SimpleDialogAction : DialogAction
{
    public override bool DoDialog(DialogAnswer dialogAnswer)
    {
        return true;
    }
}

public class StartAnimationAction : DialogAction
{
    public override bool DoDialog(DialogAnswer dialog)
    {
        MonoSingleton<AnimationSequenceHandler>.Instance.StartAnimationSequence(dialog.stringdata);
        return false;
    }
}

public class StartFightAction : DialogAction
{
    public override bool DoDialog(DialogAnswer dialog)
    {
        FightInitializer.StartFight(
            dialog.enemy,
            MonoSingleton<AreaManager>.Instance.GetActiveInteractable()
        );
        return false;
    }
}

public class TalkQuestInteraction : DialogAction
{
    public override bool DoDialog(DialogAnswer dialogAnswer)
    {
        // The check carries only the answer's TalkerId when it is handed to QuestManager together
        // with false.
        QuestCheck questCheck = new QuestCheck();
        questCheck.TalkerId = dialogAnswer.TalkerId;
        Singleton<QuestManager>.Instance.QuestFinsihedCheckOne(questCheck, false);
        return true;
    }
}

public class WorldEventAccept : DialogAction
{
    public override bool DoDialog(DialogAnswer dialog)
    {
        // data is cast straight to a WorldEventId; the three world event actions differ only in
        // the status they record: Yes here, No and Maybe below.
        WorldEvent newWorldEvent = new WorldEvent((WorldEventId)dialog.data, WorldEventStatus.Yes);
        Singleton<Character>.Instance.AddEvent(newWorldEvent);
        return true;
    }
}

public class WorldEventDecline : DialogAction
{
    public override bool DoDialog(DialogAnswer dialog)
    {
        WorldEvent newWorldEvent = new WorldEvent((WorldEventId)dialog.data, WorldEventStatus.No);
        Singleton<Character>.Instance.AddEvent(newWorldEvent);
        return true;
    }
}

public class WorldEventMaybeAction : DialogAction
{
    public override bool DoDialog(DialogAnswer dialog)
    {
        WorldEvent newWorldEvent = new WorldEvent((WorldEventId)dialog.data, WorldEventStatus.Maybe);
        Singleton<Character>.Instance.AddEvent(newWorldEvent);
        return true;
    }

}
