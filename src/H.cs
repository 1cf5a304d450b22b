/*
 * Holds static helpers used across the game. Sound is muted through MasterAudio, and the sound and
 * chat flags are stored in ObscuredPrefs. Other helpers convert to and from epoch milliseconds and
 * hex colours, run coroutines that move or rotate a Transform frame by frame, roll random numbers,
 * apply armor to damage and compute a throw velocity. hasInternetConnection is the only method
 * shown that writes hasInternet, using the address in testURL. print has an empty body, so every
 * log call routed through it outputs nothing.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Globalization;
using CodeStage.AntiCheat.ObscuredTypes;
using DarkTonic.MasterAudio;

public class H
{
	/// <summary>
	/// Written by hasInternetConnection after its check finishes, and stays false until then.
	/// </summary>
	public static bool hasInternet = false;
	/// <summary>
	/// The address hasInternetConnection requests to test connectivity.
	/// </summary>
	public static string testURL = "http://google.com";

	/// <summary>
	/// Applies the mute state at once but does not store it; setSoundSetting stores it.
	/// </summary>
	public static void SetSoundOnOrOff (bool soundOn)
	{
        print("SetSoundOnOrOff: " + soundOn);

		if (soundOn) {
			MasterAudio.UnmuteEverything ();
		} else {
			MasterAudio.MuteEverything ();
		}
	}

	public static void SetSoundOnOrOffFromSetting ()
	{
		// Reads the stored flag and applies it, so the saved sound preference is put into effect.
		SetSoundOnOrOff (getSoundSetting ());
	}

	public static bool getSoundSetting ()
	{
		// Sound defaults to on when the key is absent; chatGlobal defaults to off and chatMention
		// to on.
		return ObscuredPrefs.GetBool ("soundOn", true);
	}

	public static void setSoundSetting (bool soundOn)
	{
		ObscuredPrefs.SetBool ("soundOn", soundOn);
	}

	public static bool getChatGlobalSetting ()
	{
		return ObscuredPrefs.GetBool ("chatGlobal", false);
	}

	public static void setChatGlobalSetting (bool chatGlobal)
	{
		ObscuredPrefs.SetBool ("chatGlobal", chatGlobal);
	}

	public static bool getChatMentionSetting ()
	{
		return ObscuredPrefs.GetBool ("chatMention", true);
	}

	public static void setChatMentionSetting (bool chatMention)
	{
		ObscuredPrefs.SetBool ("chatMention", chatMention);
	}





	public static long DateTimeToMillis (DateTime datetime)
	{
		// DateTime subtraction ignores DateTimeKind, so the argument should be UTC, because a
		// local time is treated as if it were UTC. The cast truncates fractional milliseconds.
		DateTime origin = new DateTime (1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
		TimeSpan diff = datetime - origin;
		return (long)diff.TotalMilliseconds;
	}

	public static DateTime MillisToDateTime (long millis)
	{
		DateTime origin = new DateTime (1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
		// The result is a UTC DateTime.
		return origin.AddMilliseconds (millis);
	}

	/// <summary>
	/// Captures the start position once and moves the Transform each frame with SmoothStep on t =
	/// timePassed / time, with time in seconds. Example: from x 0 to 10 over 1 s, at 0.5 s x is 5,
	/// with slow speed near both ends.
	/// </summary>
	public static IEnumerator SmoothMoveToVectorRoutine (Transform toMove, Vector3 to, float time)
	{
		var from = toMove.position;
		var timePassed = 0f;
		while (timePassed <= time) {
			var returnVec = new Vector3 ();
			returnVec.x = Mathf.SmoothStep (from.x, to.x, timePassed / time);
			returnVec.y = Mathf.SmoothStep (from.y, to.y, timePassed / time);
			returnVec.z = Mathf.SmoothStep (from.z, to.z, timePassed / time);
			toMove.position = returnVec;
			yield return null;
			// The time is advanced after the yield, so the first frame places the object at t 0.
			timePassed += Time.deltaTime;
		}
		// The last loop pass usually stops short of t 1, so the position is snapped to the exact
		// target.
		toMove.position = to;
		yield return null;
	}

	public static Color hexStringToColor (string hex)
	{
		hex = hex.Replace ("0x", string.Empty);
		hex = hex.Replace ("#", string.Empty);
		byte a = 255;
		byte r = byte.Parse (hex.Substring (0, 2), NumberStyles.HexNumber);
		byte g = byte.Parse (hex.Substring (2, 2), NumberStyles.HexNumber);
		byte b = byte.Parse (hex.Substring (4, 2), NumberStyles.HexNumber);
		if (hex.Length == 8) {
			a = byte.Parse (hex.Substring (6, 2), NumberStyles.HexNumber);
		}
		return new Color32 (r, g, b, a);
	}

	public static string ColorToHex (Color32 color)
	{
		string hex = color.r.ToString ("X2") + color.g.ToString ("X2") + color.b.ToString ("X2") + color.a.ToString ("X2");
		return hex; 
	}

	public static IEnumerator SmoothMoveToVectorRoutineNoZ (Transform toMove, Vector3 to, float time)
	{
		// Overwriting to.z with the current z keeps the object on its plane; only x and y are
		// eased.
		to.z = toMove.position.z;
		var from = toMove.position;
		from.z = toMove.position.z;
		var timePassed = 0f;
		while (timePassed <= time) {
			var returnVec = new Vector3 ();
			returnVec.x = Mathf.SmoothStep (from.x, to.x, timePassed / time);
			returnVec.y = Mathf.SmoothStep (from.y, to.y, timePassed / time);
			returnVec.z = from.z;
			toMove.position = returnVec;
			yield return null;
			timePassed += Time.deltaTime;
		}
		toMove.position = to;
		yield return null;
	}

	public static IEnumerator SmoothMoveToVectorRoutineNoZ (Transform toMove, Vector3 to, float time, Action<float> callback)
	{
		to.z = toMove.position.z;
		var from = toMove.position;
		from.z = toMove.position.z;
		var timePassed = 0f;
		while (timePassed <= time) {
			var returnVec = new Vector3 ();
			returnVec.x = Mathf.SmoothStep (from.x, to.x, timePassed / time);
			returnVec.y = Mathf.SmoothStep (from.y, to.y, timePassed / time);
			returnVec.z = from.z;
			toMove.position = returnVec;
			// The callback gets the progress fraction every frame, starting at 0, but it is not
			// called for the final snap, so the last value it sees can be below 1.
			callback (timePassed / time);
			yield return null;
			timePassed += Time.deltaTime;
		}
		toMove.position = to;
		yield return null;
	}

	public static IEnumerator MoveToVectorRoutineNoZ (Transform toMove, Vector3 to, float time, Action<float> callback)
	{
		to.z = toMove.position.z;
		var from = toMove.position;
		from.z = toMove.position.z;
		var timePassed = 0f;
		while (timePassed <= time) {
			// Uses linear Lerp instead of SmoothStep, so the speed is constant; Vector3.Lerp
			// clamps t to the range 0 to 1.
			var returnVec = Vector3.Lerp (from, to, timePassed / time);
			returnVec.z = from.z;
			toMove.position = returnVec;
			callback (timePassed / time);
			yield return null;
			timePassed += Time.deltaTime;
		}
		toMove.position = to;
		yield return null;
	}

	public static IEnumerator MoveToVectorRoutineJustX (Transform toMove, Vector3 to, float time, Action<float> callback)
	{
		var from = toMove.position;
		var timePassed = 0f;
		while (timePassed <= time) {
			var returnVec = Vector3.Lerp (from, to, timePassed / time);
			// y and z are read from the Transform every frame, so other changes to them during the
			// move are kept and only x comes from the lerp.
			returnVec.z = toMove.position.z;
			returnVec.y = toMove.position.y;
			toMove.position = returnVec;
			callback (timePassed / time);
			yield return null;
			timePassed += Time.deltaTime;
		}
		toMove.position = new Vector3 (to.x, toMove.position.y, toMove.position.z);
		yield return null;
	}

	public static Vector3 SmoothMoveToVector (Vector3 from, Vector3 to, float time)
	{
		var returnVec = new Vector3 ();
		// Here time is a fraction from 0 to 1, not seconds; SmoothStep clamps it.
		returnVec.x = Mathf.SmoothStep (from.x, to.x, time);
		returnVec.y = Mathf.SmoothStep (from.y, to.y, time);
		returnVec.z = Mathf.SmoothStep (from.z, to.z, time);
		return returnVec;
	}

	public static IEnumerator smoothRotateTo (Transform target, Quaternion to, float inTime = 1f)
	{
		Quaternion from = target.rotation;
		float timePassed = 0f;
		while (timePassed <= inTime) {

			// The rotation is linear in time, and the final assignment snaps to the exact target.
			Quaternion rotation = Quaternion.Lerp (from, to, timePassed / inTime);
			target.rotation = rotation;
			yield return null;
			timePassed += Time.deltaTime;
		}
		target.rotation = to;
		yield return null;
	}

	public static IEnumerator smoothMoveTo (Transform toMove, Vector3 to, float smoothTime, float precision = 0.01f)
	{
		var lerpVelocity = Vector3.zero;
		// Loops until both x and y lie strictly within precision of the target; z is not checked
		// and is set only by the final assignment.
		while (!(toMove.position.x > to.x - precision) ||
		       !(toMove.position.x < to.x + precision) ||
		       !(toMove.position.y > to.y - precision) ||
		       !(toMove.position.y < to.y + precision)) {
			var targetPosition = 	new Vector3 (to.x, to.y, to.z);
			// lerpVelocity is passed by ref so SmoothDamp carries its velocity across frames;
			// smoothTime is roughly how long the approach takes.
			toMove.position = Vector3.SmoothDamp (toMove.position, targetPosition, ref lerpVelocity, smoothTime);
			yield return null;
		}
		toMove.position = new Vector3 (to.x, to.y, to.z);
	}

	public static void sendToRateGame ()
	{
		// Opens the platform's store page: the Android market scheme, the iOS store, or a web
		// store page elsewhere.
		if (Application.platform == RuntimePlatform.Android) {
			Application.OpenURL ("market://details?id=com.example.mutantninjarush");
		} else if (Application.platform == RuntimePlatform.IPhonePlayer) {
			Application.OpenURL ("itms://itunes.apple.com/se/app/mutant-ninja-rush/idYOUR_APP_STORE_ID?mt=8"); 
		} else {
			Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.mutantninjarush");
		}
	}

	public static Vector3 putInVectorAtX (float value, Vector3 vec)
	{
		// Vector3 is a struct, so this changes a copy and returns it; the caller's vector is
		// untouched.
		vec.x = value;
		return vec;
	}

	public static Vector3 putInVectorAtY (float value, Vector3 vec)
	{
		vec.y = value;
		return vec;
	}

	public static Vector3 putInVectorAtZ (float value, Vector3 vec)
	{
		vec.z = value;
		return vec;
	}

	public static void print (string toPrint)
	{
	}

	public static T ParseEnum<T> (string value)
	{
		// Matching ignores case; Enum.Parse throws on a name that is not in T.
		return (T)Enum.Parse (typeof(T), value, true);
	}

	public static string GetJsonString (JSONObject data, string jsonName, string defaultValue = "")
	{
		// A null result from the indexer counts as a missing key and yields defaultValue; the Int
		// and Float variants below behave the same way.
		if (data [jsonName] == null) {
			return defaultValue;
		}
		return data [jsonName].str;
	}

	public static int GetJsonInt (JSONObject data, string jsonName, int defaultValue = 0)
	{
		if (data [jsonName] == null) {
			return defaultValue;
		}
		return (int)(data [jsonName].i);
	}

	public static float GetJsonFloat (JSONObject data, string jsonName, float defaultValue = 0f)
	{
		if (data [jsonName] == null) {
			return defaultValue;
		}
		return (data [jsonName].f);
	}

	public static void changeMaterialSoft (Renderer smr, Color c = new Color (), Texture t = null, bool hideIfTextureIsNull = false)
	{
		// default(Color) means no colour was given and becomes white, so passing transparent black
		// explicitly also gives white.
		if (c == new Color ()) {
			c = Color.white;
		}
		// The shared material is copied before editing, so other renderers that use the original
		// keep their look.
		Material mat = new Material (smr.sharedMaterial);
		if (t != null) {
			mat.mainTexture = t;
		}
		mat.color = c;
		smr.sharedMaterial = mat;
		if (hideIfTextureIsNull) {
			// With hideIfTextureIsNull set, a null texture deactivates the object; otherwise the
			// object is always activated.
			smr.gameObject.SetActive ((t != null));
		} else {
			smr.gameObject.SetActive (true);
		}
	}

	public static void changeMaterialSoft (Renderer smr, Texture t = null, bool hideIfTextureIsNull = false)
	{
		changeMaterialSoft (smr, Color.white, t, hideIfTextureIsNull);
	}

	public static int getRandomInRange (int baseValue, float range, int extraMaxRange = 0)
	{
		// range is a fraction of baseValue; values outside 0 to 1 log a warning and are clamped.
		if (range > 1 || range < 0) {
			Debug.LogWarning ("range is bigger than 1 or lower than 0, clamping...");
		}
		range = Mathf.Clamp01 (range);

		int rangeAmount = Mathf.RoundToInt (baseValue * range);
		// The int Random.Range excludes max, so +1 makes base + rangeAmount reachable. Example:
		// base 10, range 0.2 gives rangeAmount 2 and a result from 8 to 12, and extraMaxRange 3
		// raises the top to 15.
		int max = baseValue + rangeAmount + 1 + extraMaxRange;
		int min = baseValue - rangeAmount;
		return UnityEngine.Random.Range (min, max);
	}

	public static bool rollForNumber (int chance)
	{
		// A chance of -5 behaves as 0 and 150 as 100.
		chance = Mathf.Clamp (chance, 0, 100);
		// Rolls 0..99 and accepts val < chance, so chance 0 never passes and chance 100 always does.
		int val = UnityEngine.Random.Range (0, 100);
		return val < chance;
	}

	// chance is 0 to 100
	public static bool rollForNumber (float chance, bool log = false)
	{
		chance = Mathf.Clamp (chance, 0, 100);
		// The float Random.Range can return either end, and the test uses <=, so a chance of 0
		// still passes on a roll of exactly 0.
		float val = UnityEngine.Random.Range (0f, 100f);
		if (log) {
			print ("rolling for number " + chance + ". Roll was " + val);
		}
		return val <= chance;
	}

	public static int getDamageWithResistance (int damage, float armor)
	{
		// The fraction of damage taken is 100 / (100 + armor). Example: damage 50 with armor 100
		// gives 0.5, so 25; armor 0 leaves the damage unchanged.
		float percentageDamageHasToTake = 100 / (100 + armor);
		return Mathf.RoundToInt (damage * percentageDamageHasToTake);
	}

	public static long GetCurrentMillis ()
	{
		DateTime Jan1st1970 = new DateTime (1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
		return (long)((DateTime.UtcNow - Jan1st1970).TotalMilliseconds);
	}

	/// <summary>
	/// Must run as a coroutine. It polls the request once per frame for up to 5 seconds of
	/// Time.deltaTime, and sets hasInternet true only when the request finished in time with no
	/// error.
	/// </summary>
	public static IEnumerator hasInternetConnection ()
	{
		WWW serverConnector = new WWW (testURL);
		float timeout = 5;
		float passedTime = 0;
		bool abortedEarly = true;
		while (passedTime < timeout) {
			passedTime += Time.deltaTime;
			if (serverConnector.isDone) {
				abortedEarly = false;
				break;
			}
			yield return null;
		}

		if (abortedEarly || serverConnector.error != null) {
			hasInternet = false;
		} else {
			hasInternet = true;
		}
	}

	public static Vector2 calculateBestThrowSpeed (Vector2 origin, Vector2 target, float timeToTarget)
	{
		// calculate vectors
		Vector2 toTarget = target - origin;
		// In 2D this vector keeps its y, so xz is the full distance and normalized times xz / t
		// works out to toTarget / t, with y replaced below.
		Vector2 toTargetXZ = toTarget;
		
		// calculate xz and y
		float y = toTarget.y;

		float xz = toTargetXZ.magnitude;
		
		// calculate starting speeds for xz and y. Physics forumulase deltaX = v0 * t + 1/2 * a * t * t
		// where a is "-gravity" but only on the y plane, and a is 0 in xz plane
		// so xz = v0xz * t => v0xz = xz / t
		// and y = v0y * t - 1/2 * gravity * t * t => v0y * t = y + 1/2 * gravity * t * t => v0y = y / t + 1/2 * gravity * t
		float t = timeToTarget;
		// Gravity is taken as a downward magnitude, whatever direction Physics2D.gravity points.
		// Example: target 10 to the right at the same height, t 2, gravity 9.81, gives v0y 9.81
		// and x 5.
		float v0y = y / t + 0.5f * Mathf.Abs (Physics2D.gravity.magnitude) * t;
		float v0xz = xz / t;
		
		// create result vector for calculated starting speeds
		Vector2 result = toTargetXZ.normalized;		// get direction of xz but with magnitude 1
		result *= v0xz;								// set magnitude of xz to v0xz (starting speed in xz plane)
		result.y = v0y;
		
		return result;
	}

	public static Vector2 to2D (Vector3 v)
	{
		// Drops z.
		return new Vector2 (v.x, v.y);
	}
}
