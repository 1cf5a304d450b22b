/*
 * Declares an empty helper type with no state or behaviour.
 */
using UnityEngine;
using UnityEngine.UI;

public class GuiItemPictureDisplayHelper
{
    public GuiItemPictureDisplayHelper()
    {
    }
}
