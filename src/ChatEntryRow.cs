/*
 * Fills one chat row from a message: the name with an optional bracketed title, a time or date,
 * and the text. The titles "Dev" and "Admin" are wrapped in NGUI color markup, using colors taken
 * from the ChatManager.
 */
using System;
using GameSparks.Core;
using UnityEngine;

public class ChatEntryRow : MonoBehaviour
{

    public UILabel nameLabel;
    public UILabel dateLabel;
    public UILabel messageLabel;
    public UITable uiTable;
    public ChatMessageDTO chatMessageDTO;

    public void setupRow(ChatMessageDTO chatMessageDTO, ChatManager chatManager)
    {
        this.chatMessageDTO = chatMessageDTO;
        // Equivalent to copying playerTitle; the title comparisons below are case-sensitive.
        String title = chatMessageDTO.playerTitle == null ? null : chatMessageDTO.playerTitle;
        if (chatMessageDTO.playerTitle != null)
        {
            if (chatMessageDTO.playerTitle.Equals("Dev"))
            {
                // The color string goes inside brackets before the title, and "[-]" after it,
                // which is NGUI's color markup.
                title = "[" + H.ColorToHex(chatManager.DevColor) + "]" + title + "[-]";
            }
            if (chatMessageDTO.playerTitle.Equals("Admin"))
            {
                title = "[" + H.ColorToHex(chatManager.AdminColor) + "]" + title + "[-]";
            }
        }
        // Example: title "Admin" and name "Kai" give "[" + colored Admin + "] Kai"; with no title
        // the label is just "Kai".
        nameLabel.text = (title == null ? string.Empty : ("[" + title + "] ")) + chatMessageDTO.playerName;
        DateTime dtLocel = chatMessageDTO.timestamp.ToLocalTime();
        // Compares now minus one day with midnight of the message's local day. Example: for a
        // message from yesterday, now minus a day is later than yesterday's midnight, so the date
        // is shown. A message from today always shows HH:mm.
        bool sentBeforeToday = DateTime.Now.AddDays(-1) > dtLocel.Date;
        string dateTimeString = String.Empty;
        if (sentBeforeToday)
        {
            dateTimeString = dtLocel.ToString("yyyy-MM-dd");
        }
        else
        {
            dateTimeString = chatMessageDTO.timestamp.ToLocalTime().ToString("HH:mm");
        }

        dateLabel.text = dateTimeString;
        messageLabel.text = chatMessageDTO.message;
    }
}
