using System;
using System.Collections;
using System.Collections.Generic;
using GameSparks.Core;
using UnityEngine;

/// <summary>
/// Base of the online backend; the game's is GameSparkBackend, and Instance is the scene's one.
/// The ...Routine calls wrap a call as a coroutine and leave its answer in lastMPName or
/// registeredMPName.
/// </summary>
public abstract class Backend : MonoSingleton<Backend>, BackendInterface
{
	/// <summary>
	/// Called with every chat message the server pushes.
	/// </summary>
	public Action<ChatMessageDTO> ChatMessageListener;
	/// <summary>
	/// The name GetMPNameRoutine got: null when the call failed, empty when none is registered.
	/// </summary>
	[HideInInspector]
	public string lastMPName;
	/// <summary>
	/// Whether the last RegisterMPNameRoutine registered the name.
	/// </summary>
	[HideInInspector]
	public bool registeredMPName;

	/// <summary>
	/// The callback hears once the service is up, and again whenever it comes back, until it is
	/// removed with RemoveInitCallback.
	/// </summary>
	public static void InitializeService(Action<bool> onInitialized)
	{
		GS.GameSparksAvailable += onInitialized;
	}

	public static void RemoveInitCallback(Action<bool> onInitialized)
	{
		GS.GameSparksAvailable -= onInitialized;
	}

	public IEnumerator GetMPNameRoutine()
	{
		return makeCallAsCoroutine<string>(done => GetMPName(name => { lastMPName = name; done(name); }));
	}

	public IEnumerator RegisterMPNameRoutine(string mpname)
	{
		return makeCallAsCoroutine<bool>(done => RegisterMPName(mpname, ok => { registeredMPName = ok; done(ok); }));
	}

	public abstract bool PlayerIsAuthenticated();
	public abstract void RegisterPlayer(Action<bool> callback = null);
	public abstract void RegisterMPName(string mpname, Action<bool> callback);
	public abstract void GetMPName(Action<string> callback);
	public abstract void SendGlobalChatMessage(string message, Action<SendGlobalChatResponse> callback);
	public abstract void GetGlobalChatMessages(Action<List<ChatMessageDTO>> callback, long timestamp = 0);
	public abstract void GetCurrentTime(Action<long> callback, int timeout = 10000);
	public abstract void VersionIsOK(Action<bool> callback);
	public abstract void LoadGameSettings(Action<bool> callback);
	public abstract void RegisterPlayerOnReady();
	public abstract IEnumerator WaitForServiceToBeReadyAndRegister();
	public abstract IEnumerator WaitForServiceToBeReady();
	public abstract IEnumerator makeCallAsCoroutine<T>(Action<Action<T>> call);
}
