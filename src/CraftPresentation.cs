/*
 * Binds one crafting slot's UI (time label, icon texture, done buttons) to a Craft. Init finds the
 * child objects and restores any craft stored on Character for that index. SetPresentation shows
 * the item icon, and SetTimeText is polled to count down and switch to done. RemoveCrafting clears
 * both the character's record and the UI.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class CraftPresentation {
    public int Index;
    public UILabel timeLabel;
    public UITexture craftSprite;
    public Craft craft;
    public ObscuredBool isDone;
    public GameObject doneButtons;
    public Item Item;


    public void Init(GameObject craftingObject, int index) {
        Craft craft = Singleton<Character>.Instance.GetCraft(index);
        Index = index;
        timeLabel = craftingObject.transform.Find("TimeLabel").GetComponent<UILabel>();
        doneButtons = craftingObject.transform.Find("DoneButtons").gameObject;
        craftSprite = craftingObject.transform.Find("Sprite").GetComponent<UITexture>();
        if (craft != null) {
            this.craft = craft;
            SetPresentation(this.craft.ItemId);
        }
        doneButtons.SetActive(false);
    }

    public void RemoveCrafting() {
        Singleton<Character>.Instance.RemoveCraft(craft);
        craft = null;
        timeLabel.text = string.Empty;
        doneButtons.SetActive(false);
        craftSprite.mainTexture = null;
        craftSprite.gameObject.SetActive(false);
        isDone = false;

    }

    public void SetTimeText() {
        if(craft == null || isDone) {
            return;
        }
        // A craft counts as done once less than one second (TicksPerSecond) remains; isDone then
        // makes later calls return early, so the label keeps "Done!".
        if(craft.FinishTime - System.TimeSpan.TicksPerSecond < System.DateTime.UtcNow.Ticks) {
            this.doneButtons.SetActive(true);
            this.isDone = true;
            timeLabel.text = "Done!";
            return;
        }
        // The remaining ticks are wrapped in a DateTime only so ToTimeString can format them, e.g.
        // 90 seconds left gives 00:01:30 on the first day of year 1.
        System.DateTime ts = new System.DateTime(craft.FinishTime - System.DateTime.UtcNow.Ticks);
        timeLabel.text = TimeHandler.ToTimeString(ts);
    }

    public void SetPresentation(ObscuredInt itemid) {
        Item item = Singleton<ItemRepository>.Instance.GetItem((int)itemid);
        Item = item;
        craftSprite.mainTexture = item.GetIconTexture();
        craftSprite.gameObject.SetActive(true);
        SetTimeText();
    }
}
