/*
 * Contract for the online backend: each call is asynchronous and reports its result through a
 * callback, except PlayerIsAuthenticated, which answers at once.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/*Backend interface, handle communication between server and game*/
public interface BackendInterface{	
	//Your code might differ depending on backend provider.
	void RegisterPlayer(Action<bool> callback);
	void  LoadGameSettings(Action<bool> callback);
	bool PlayerIsAuthenticated();
	void VersionIsOK(Action<bool> callback);
	void  GetMPName(Action<string> callback);	
	void RegisterMPName(string mpname, Action<bool> callback);	
	/// <summary>
	/// The time comes back as a long, and the unit of timeout is set by whatever implements this.
	/// </summary>
	void GetCurrentTime(Action<long> callback, int timeout);
	void SendGlobalChatMessage (string message, Action<SendGlobalChatResponse> callback);
	void GetGlobalChatMessages (Action<List<ChatMessageDTO>> callback, long timestamp = 0);
}
