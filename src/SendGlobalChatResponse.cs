/*
 * Result of sending a global chat message: success is always set, and in the code shown the ID,
 * timestamp and returned message are filled only on success.
 */
using GameSparks.Api.Responses;
using GameSparks.Api.Requests;

public class SendGlobalChatResponse{
    public bool success;
    public string messageID;
    public long timestamp;
    public ChatMessageDTO chatMessageDTO;    

    public SendGlobalChatResponse(bool success){
        this.success = success;
    }
}
