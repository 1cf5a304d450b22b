/*
 * Holds the fields of one chat message and has no behavior.
 */
using System;

public class ChatMessageDTO
{
    public string messageID;
    public string playerName;
    public string playerTitle;
    public string message;
    public DateTime timestamp;

    public ChatMessageDTO() { }
}
