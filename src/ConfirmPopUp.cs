/*
 * Holds a pop-up's message, confirm and decline callbacks, and HUD flag.
 */
using System;
using UnityEngine;

public class ConfirmPopUp
{
    public string text;
    public Action OnConfirm;
    public Action OnDecline;
    public bool HideHud;

}
