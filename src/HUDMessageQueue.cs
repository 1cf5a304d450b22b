/*
 * Shows queued HUD notices one at a time. Update starts the next message only when none is
 * playing. TweenLabel fades the main label in and schedules two Invoke calls: one fades it out and
 * the other clears the playing flag. Quest notices also pop up positive XP and gold amounts, and
 * Death notices show gold in red. OnPress opens a view tied to the notice currently on screen.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class HUDMessageQueue : MonoSingleton<HUDMessageQueue>
{

	public UILabel label;
    public UILabel GoldLabel;
    public UILabel XpLabel;

	/// <summary>
	/// First in, first out; AddMessage may enqueue any number of notices, and each waits until
	/// isPlaying is false.
	/// </summary>
	private Queue<HudMessage> messages = new Queue<HudMessage> ();
	private bool isPlaying;
	/// <summary>
	/// With these defaults the fade-out starts 1.5 + 2.5 = 4 s after a notice begins, and isPlaying
	/// clears at 4 + 1 = 5 s, so notices are spaced 5 s apart.
	/// </summary>
	private float alphaUpTime = 1.5f;
	private float visibleTime = 2.5f;
	private float alphaDownTime = 1f;

    private HudMessage activeMessage;

	// Use this for initialization
	void Awake ()
	{
		label.alpha = 0f;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (messages.Count > 0 && !isPlaying) {
			TweenLabel (messages.Dequeue ());
		}
	}

	private void TweenLabel (HudMessage message)
	{
        activeMessage = message;
		// Set before the Invokes so Update cannot dequeue a second notice while this one is still
		// fading.
		isPlaying = true;
		label.text = message.Message;
		TweenAlpha.Begin (label.gameObject, alphaUpTime, 1f, 0f);
		Invoke ("TweenDown", alphaUpTime + visibleTime);
		Invoke ("ResetIsPlaying", alphaUpTime + visibleTime + alphaDownTime);


        if (message.MessageType == HudMessageType.Quest)
        {
            // Only positive amounts show a panel; a zero or negative value leaves the XP panel in
            // whatever state it was in.
            if (message.xpData > 0)
            {
                TweenAlpha.Begin(XpLabel.gameObject, alphaUpTime, 1f, 0f);
                XpLabel.transform.parent.gameObject.SetActive(true);
                XpLabel.text = "+" + message.xpData.ToString() + " XP";
            }

            if (message.goldData > 0)
            {
                TweenAlpha.Begin(GoldLabel.parent.gameObject, alphaUpTime, 1f, 0f);
                GoldLabel.transform.parent.gameObject.SetActive(true);
                GoldLabel.color = Color.white;
                GoldLabel.text = "+" + message.goldData.ToString();
            }
        }


        // Death notices print goldData as it is, with no "+" prefix, in red.
        if (message.MessageType == HudMessageType.Death)
        {
            TweenAlpha.Begin(GoldLabel.parent.gameObject, alphaUpTime, 1f, 0f);
            GoldLabel.transform.parent.gameObject.SetActive(true);
            GoldLabel.color = Color.red;
            GoldLabel.text = message.goldData.ToString();               
        }
	}

	private void TweenDown ()
	{
		TweenAlpha.Begin (label.gameObject, alphaDownTime, 0f, 0f);
        // Gold and XP are faded out for every notice, even when this notice never showed them.
        TweenAlpha.Begin(GoldLabel.parent.gameObject, alphaDownTime, 0f, 0f);
        TweenAlpha.Begin(XpLabel.gameObject, alphaDownTime, 0f, 0f);
	}

	private void ResetIsPlaying ()
	{
        isPlaying = false;
        // Clearing activeMessage makes OnPress do nothing in the gap before the next notice
        // starts.
        activeMessage = null;
    }

    public void AddMessage(string message, HudMessageType type)
    {
        HudMessage msg = new HudMessage();
        msg.Message = message;
        msg.MessageType = type;
        AddMessage(msg);
    }

    public void AddMessage(HudMessage message)
    {
        messages.Enqueue(message);
    }

    /// <summary>
    /// Ignored unless a notice is on screen and no view or chat window is open (ViewCount counts
    /// the chat window too).
    /// </summary>
    internal void OnPress()
    {
        if (!isPlaying || activeMessage == null)
            return;

        //if there is a view open, don't do anything, because it doesn't make sense to open other views, before closing the open ones
        if (MonoSingleton<ViewManager>.Instance.ViewCount() != 0)
            return;

        if (activeMessage.MessageType == HudMessageType.Quest)
        {
            MonoSingleton<ViewManager>.Instance.ActivateView(ViewType.Vampire, PartialViewType.QuestPartView);
        }

        if (activeMessage.MessageType == HudMessageType.EnterCity)
        {
            MonoSingleton<ViewManager>.Instance.ActivateView(ViewType.Map);
        }
    }
}
