/*
 * Implements the Backend abstraction on the GameSparks SDK. Most operations send a LogEventRequest
 * with an event key handled by a server-side script, read ScriptData from the response, and report
 * the outcome through a callback, usually with a fixed timeout in milliseconds. Errors lead to a
 * fallback value passed to the callback, not an exception. Device authentication, display-name
 * storage and waiting for readiness use the SDK's own requests and events. Chat messages arrive
 * both as pushed ScriptMessages, through the listener set in Start, and by polling
 * GetGlobalChatMessages, and both paths fill the same ChatMessageDTO fields.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using GameSparks;
using GameSparks.Core;
using GameSparks.Api;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
using GameSparks.Api.Messages;

public class GameSparkBackend : Backend
{
    /// <summary>
    /// Last time returned by the server, reused as the fallback when a time request fails; 0 until
    /// the first success.
    /// </summary>
    long lastTime;

    public GameSparkBackend()
    {
    }    

    public void Start()  {
        H.print("Starting to listen for all GS messages...");
        // Subscribes to all pushed script messages; gotScriptMessage then keeps only chat
        // messages.
        ScriptMessage.Listener += gotScriptMessage;
    }

    public override bool PlayerIsAuthenticated(){
        // Both must hold: the service must be available and the player authenticated.
        return GS.Available && GS.Authenticated;
    }

    public void gotScriptMessage(ScriptMessage scriptMessage){
        Debug.Log("gotScriptMessage!!!!!!!!!");
        GSData data = scriptMessage.Data;
        // Only messages carrying message, player and timestamp are treated as global chat, and
        // anything else is ignored; title is optional.
        if(data.ContainsKey("message") && data.ContainsKey("player") && data.ContainsKey("timestamp")){
            Debug.Log("Message is a global chatmessage");
            ChatMessageDTO newMessage = new ChatMessageDTO();
            newMessage.messageID = data.GetString("_id");
            newMessage.message = data.GetString("message");
            newMessage.playerName = data.GetString("player");
            // The timestamp arrives as milliseconds and is converted with H.MillisToDateTime.
            newMessage.timestamp = H.MillisToDateTime((long)data.GetLong("timestamp"));
            if(data.ContainsKey("title")){
                newMessage.playerTitle = data.GetString("title");
            }
            ChatMessageListener(newMessage);
        }
    }

    //Register the player with a device registration request, asynchronously.
    public override void RegisterPlayer(Action<bool> callback = null)
    {
        H.print("Calling Registerplayer in GameSparkBackend.");
        new DeviceAuthenticationRequest().Send(
            (response) => {
                // callback is optional here; it gets true on success and false on any error, after
                // the error JSON has been logged.
                if(!response.HasErrors)
                {
                    Debug.Log("Device Authenticated Success!");
                    if(callback!=null)callback(true);
                }
                else
                {
                    Debug.LogWarning("Error Authenticating Device...");
                    Debug.LogWarning("JSON AUTH ERROR: " + response.Errors.JSON.ToString());
                    if(callback!=null)callback(false);
                }
            }
        );       
    }

    //Assigns the MP name passed to the newly created player on gamespark.
    public override void RegisterMPName(string mpname, Action<bool> callback){
        //Store the MPname in the spark server .
        H.print("Calling RegisterMPName in GameSparkBackend.");
        ChangeUserDetailsRequest req = new ChangeUserDetailsRequest();
        req.SetDisplayName(mpname);
        req.Send((response) =>
        {
            H.print("RegisterMPName has errors: " + response.HasErrors);    
            // callback is required here and receives true only when the response had no errors.
            callback(!response.HasErrors);
        });
    }

    public override void  GetMPName(Action<string> callback){
        
        new AccountDetailsRequest().Send((x)=>{
            // Three outcomes: null when the request failed, an empty string when the name is
            // missing or shorter than 2 characters, otherwise the display name.
            if(x.HasErrors){
                callback(null);
                return;
            }else{
                if(x.DisplayName==null || x.DisplayName.Length<2){
                    callback(string.Empty);
                }else{
                    callback(x.DisplayName);
                }
                return;
            }
        });
    }

    public override void SendGlobalChatMessage(string message, Action<SendGlobalChatResponse> callback){
        // Sent with a 5000 ms timeout; on error the callback gets a response whose success is
        // false and whose other fields are unset.
        new LogEventRequest().SetEventKey("sendglobalmessage")
        .SetEventAttribute("message", message).Send((response) => {
            if(!response.HasErrors){
                Debug.Log("Global chat message sent to gamespark!");
                SendGlobalChatResponse returnMessage = new SendGlobalChatResponse(true);
                // messageID and timestamp come from the top-level script data, while the full
                // message comes from the nested messagejson object.
                returnMessage.messageID = response.ScriptData.GetString("messageID");
                returnMessage.timestamp = (long)response.ScriptData.GetLong("timestamp");

                // Return the new message to the caller! (Nice for callers not listening for new messages..)
                ChatMessageDTO newMessage = new ChatMessageDTO();
                newMessage.messageID = response.ScriptData.GetGSData("messagejson").GetString("_id");
                newMessage.playerName = response.ScriptData.GetGSData("messagejson").GetString("player");
                newMessage.message = response.ScriptData.GetGSData("messagejson").GetString("message");
                if(response.ScriptData.GetGSData("messagejson").ContainsKey("title")){
                    newMessage.playerTitle = response.ScriptData.GetGSData("messagejson").GetString("title");
                }
                newMessage.timestamp = H.MillisToDateTime((long)response.ScriptData.GetGSData("messagejson").GetLong("timestamp"));
                returnMessage.chatMessageDTO = newMessage;

                callback(returnMessage);
            }else{
                Debug.Log("Error sending global chat message to gamespark...");
                callback(new SendGlobalChatResponse(false)); 
            }
        }, 5000);
    }

    public override void RegisterPlayerOnReady()
    {
        // Runs as a coroutine, so the call returns at once and registration happens only after the
        // service is available.
        StartCoroutine(WaitForServiceToBeReadyAndRegister());
    }

    public override IEnumerator WaitForServiceToBeReadyAndRegister(){
        // Skips the wait when the service is already available.
        if(!GS.Available){
            yield return StartCoroutine(WaitForServiceToBeReady());
        }
        // Called without a callback, so the result is only logged.
        RegisterPlayer();
    }

    public override IEnumerator WaitForServiceToBeReady(){
        H.print("Waiting For GameSpark...");
        // ready is captured by the handler, and any GameSparksAvailable event ends the wait
        // whatever its bool argument; the loop yields once per frame until then.
        bool ready = false;
        // This handler is added on every call and removed once it has fired.
        Action<bool> onAvailable = (x)=>{
            ready = true;
        };
        GS.GameSparksAvailable += onAvailable;
        while(!ready){
            yield return null;
        }
        GS.GameSparksAvailable -= onAvailable;
        H.print("GameSpark Ready!");
    }
       
    //Tries to get time from Gamespark. Fallbacks to last known valid time from the service.
    public override void GetCurrentTime(Action<long> callback, int timeout = 10000){
        new LogEventRequest().SetEventKey("currenttime")
        .Send((response) => {
            if(!response.HasErrors){
                Debug.Log("Received time from GameSparks.");
                // The script's number is converted to long and cached in lastTime before the
                // callback runs.
                lastTime = Convert.ToInt64(response.ScriptData.GetNumber("currenttime"));
                callback(lastTime);
            }else{
                Debug.Log("Error loading time from GameSparks.");
                // On failure the callback gets the last known time (0 before any success).
                callback(lastTime);
            }
        }, timeout);
    }

    public override void GetGlobalChatMessages(Action<List<ChatMessageDTO>> callback, long timestamp = 0){
        Debug.Log("GetGlobalChatMessages!");
        new LogEventRequest().SetEventKey("getmessages")
        .SetEventAttribute("timestamp", timestamp).Send((response) => {
            if(!response.HasErrors){
                Debug.Log("Received messages from GameSparks.");
                List<GSData> gameSparkData = response.ScriptData.GetGSDataList("messages");

                // Convert the response into DTO objects.
                List<ChatMessageDTO> chatMessages = new List<ChatMessageDTO>();
                // Each GSData entry becomes a DTO with the same fields as a pushed message; title
                // is optional.
                foreach (var item in gameSparkData)
                {
                    ChatMessageDTO newMessage = new ChatMessageDTO();
                    newMessage.messageID = item.GetString("_id");
                    newMessage.playerName = item.GetString("player");
                    newMessage.message = item.GetString("message");
                    if(item.ContainsKey("title")){
                        newMessage.playerTitle = item.GetString("title");
                    }
                    newMessage.timestamp = H.MillisToDateTime((long)item.GetLong("timestamp"));
                    chatMessages.Add(newMessage);
                }
                callback(chatMessages);
            }else{
                Debug.Log("Error loading messages from GameSparks.");
                Debug.Log(response.Errors.ToString());
                // On failure the callback gets an empty list.
                callback(new List<ChatMessageDTO>());
            }
        }, 10000);
    }

    /// <summary>
    /// Turns a callback-style call into something a coroutine can yield on: call is invoked with a
    /// callback that sets done, and this coroutine yields each frame until that happens.
    /// </summary>
    public override IEnumerator makeCallAsCoroutine<T>(Action<Action<T>> call){
        bool done = false;
        T t= default(T);
        call(response=>{
            done = true;
            t = response;
        });

        while(!done){
            yield return null;
        }
    }

    //Asks the current gameserver version if the client version is ok
    public override void VersionIsOK(Action<bool> callback){
        // Sends Application.version; any error response counts as not OK.
        new LogEventRequest().SetEventKey("isVersionOK")
        .SetEventAttribute("version", Application.version)
        .Send((response) => {
            if(!response.HasErrors){
                Debug.Log("Version response looks good!");
                callback(true);
            }else{
                Debug.Log("Version response looks bad!");
                callback(false);
            }
        }, 5000);
    }

    public override void LoadGameSettings(Action<bool> callback){
        new LogEventRequest().SetEventKey("getGameSettings")
        .Send((response) => {
            if(!response.HasErrors){
                Debug.Log("LoadGameSettings looks good: " + response.ScriptData.JSON);
                // On success the settings are loaded from the server's script data; on error the
                // local settings are loaded instead, and the callback's bool says which happened.
                GameSettings.loadGameSettingsFromServer(response.ScriptData);
                callback(true);
            }else{
                Debug.Log("LoadGameSettings looks bad!");
                GameSettings.loadGameSettingsLocal();                
                callback(false);
            }
        }, 5000);
    }    
}
