/*
 * Holds the data carried by one player answer, plus two small helpers. A button component forwards
 * its Id to the dialog view when pressed down. An index and text pair is filled in by TalkArea and
 * Dialog to choose where a conversation starts.
 */
using System;
using UnityEngine;
using Object = System.Object;

[Serializable]
public class DialogAnswer
{
    public string buttonAnswer;

    public DialogType type;
    public DialogType type2;

    [HideInInspector]
    public WorldObjectId TalkerId;

    [HideInInspector]
    public ShopArea shopArea;

    [TextArea]
    public string answerToGet;
    /// <summary>
    /// Its meaning depends on type: a world information id, a heal multiplier, a world event id or
    /// a shop flag.
    /// </summary>
    public int data;
    public int data2;
    public string stringdata;
    public EnemyEnum enemy;
    public int aniSeqJump;
    public int goToDialog;

    public QuestId questId;

    public int answerCost;
    public DialogRequirement requirement = new DialogRequirement();
}



public class DialogButton : MonoBehaviour
{
    public int Id;
    public void OnPress(bool IsDown)
    {
        if (IsDown)
        {
            DialogView diaView = MonoSingleton<ViewManager>.Instance.AccessView(ViewType.Dialog) as DialogView;
            diaView.PressButton(Id);
        }
    }
}

public class DialogInitialization
{
    public int dialogIndex;
    public String startingText = String.Empty;
}
