/*
 * Keeps game profiles. Their IDs are stored in ObscuredPrefs under "vf2_profiles" as one string
 * separated by ", ", and each profile's data lives in an ES2 file named from its ID.
 * initPersistanceManager must run first to fill profiles and profilesData. The save and load
 * methods then act on currentProfile, which callers set or which CreateNewGameAndSave fills with a
 * new ID from H.GetCurrentMillis. Saving and loading pass through a PersistenceData object that
 * copies game state in or out.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

public class PersistenceManager 
{	
	/// <summary>
	/// This is appended to each profile ID to form its ES2 path, and its query part asks ES2 to
	/// encrypt the file.
	/// </summary>
	private static string es2Suffix = ".es?encrypt=true&password=ES2_PASSWORD_PLACEHOLDER"; 
	private static bool isLoading=false;
	public static string currentProfile;
	private static string[] profiles;
	public static ProfileBasicData[] profilesData;

	private static bool hasBeenInitialized = false;


	public static bool creatingNewGame 			= false;
	
	public PersistenceManager ()
	{
	}

	public static void initPersistanceManager() {
		//only do it once
		if(hasBeenInitialized) {
			return;
		}

		string profilesString = ObscuredPrefs.GetString("vf2_profiles", string.Empty);
		// RemoveEmptyEntries drops the empty entry left by the leading separator, so "" gives no
		// profiles and ", 123" gives one profile, "123".
		profiles = profilesString.Split(new string[] {", "}, StringSplitOptions.RemoveEmptyEntries);

		loadProfilesData ();

		hasBeenInitialized = true;
	}

	public static void loadProfilesData() {
		List<ProfileBasicData> currentProfilesData = new List<ProfileBasicData>();

		// profiles must already be set, by initPersistanceManager or by the methods below that
		// replace it.
		foreach(string profile in profiles) {
			string filePath = getSaveFilename(profile);
			// A listed profile without a save file is left out.
			if(!ES2.Exists(filePath)) continue;
			ProfileBasicData profileBasicData = LoadProfileBasicData(profile);
			// The ID comes from the stored list entry and is assigned after loading.
			profileBasicData.profileID = profile;

			currentProfilesData.Add(profileBasicData);
		}

		profilesData = currentProfilesData.ToArray();
	}
	
	public static string getCurrentSaveFilename() {
		if(currentProfile == null) throw new Exception ("currentProfile cannot be null here!");

		return getSaveFilename(currentProfile);
	}

	public static string getSaveFilename(string profile) {
		return profile + es2Suffix;
	}

	public static bool GameExists() {
		// Counts listed IDs, including any whose save file is missing.
		if(profiles.Length > 0) return true;
		else return false;
	}

    public static void DeleteAllGames() {
        ES2.DeleteDefaultFolder();

        ObscuredPrefs.SetString("vf2_profiles", string.Empty);
        ObscuredPrefs.DeleteKey("lastPlayedProfile");
        ObscuredPrefs.DeleteAll();
        PlayerPrefs.DeleteAll();

        // In-memory state is reset to match the emptied storage.
        profiles = new string[0];
        profilesData = new ProfileBasicData[0];
        currentProfile = null;


        H.print("ALL GAMES DELETED");
    }

	/// <summary>
	/// Removes the file, then the ID from the in-memory list, then rewrites the stored list and
	/// rebuilds profilesData.
	/// </summary>
	public static void DeleteCurrentGame() {
		if (currentProfile == null) throw new Exception ("Current profile is null!");

		ObscuredPrefs.DeleteKey("lastPlayedProfile");
		// The file is deleted while currentProfile is still set, because getCurrentSaveFilename
		// needs it.
		ES2.Delete(getCurrentSaveFilename());
		
		List<string> newProfiles = profiles.ToList();

		// List.Remove drops only the first matching ID.
		newProfiles.Remove (currentProfile);

		profiles = newProfiles.ToArray();

		currentProfile = null;

		string profilesString = string.Join(", ", profiles);

		ObscuredPrefs.SetString("vf2_profiles", profilesString);
		loadProfilesData();


		H.print ("GAME DELETED");
	}
	
	public static void CreateNewGameAndSave() {
        H.print("CreateNewGameAndSave");
		string timestamp = H.GetCurrentMillis().ToString();
		
		string profilesString = ObscuredPrefs.GetString("vf2_profiles", string.Empty);
		// Each new ID is added after ", ", so the very first entry has a leading separator that
		// Split discards.
		profilesString = profilesString + ", " + timestamp;
		ObscuredPrefs.SetString("vf2_profiles", profilesString);
		profiles = profilesString.Split(new string[] {", "}, StringSplitOptions.RemoveEmptyEntries);

		// The in-memory profiles array follows the stored list; profilesData is not rebuilt here.
		currentProfile = timestamp;
		
		SaveData ();
	}
	
	
	public static void SaveData (System.Action OnFinsihed = null) {
		// When skipped, this returns early without calling OnFinsihed.
		if(isLoading) return;
		
		PersistenceData data = new PersistenceData();
		data.SetData ();
		
		ES2.Save(data, getCurrentSaveFilename());


		// Records which profile was saved last.
		ObscuredPrefs.SetString("lastPlayedProfile", currentProfile);
		
		DestroyData(data);

		if(OnFinsihed != null) {
			OnFinsihed();
		}
		
		H.print ("GAME SAVED");
	}
	
	public static ProfileBasicData LoadProfileBasicData(string profileID) {
		if(profileID == null) throw new Exception ("profileID is null!");

		// The full saved data is loaded to pull out the profile summary.
		PersistenceData data = ES2.Load<PersistenceData>(getSaveFilename (profileID));
		
		ProfileBasicData profileBasicData = data.LoadDataToProfileBasicData();
		
		DestroyData (data);
		
		return profileBasicData;
	}
	
	public static void LoadCharacterData() {
		if(currentProfile == null) throw new Exception ("currentProfile is null!");

		// Guards SaveData against running during data.LoadData(). The flag is reset even if the
		// load throws.
		isLoading = true;
		
		try {
			PersistenceData data = ES2.Load<PersistenceData>(getCurrentSaveFilename());
			
			data.LoadData();
			
			DestroyData (data);
		} finally {
			isLoading = false;
		}
		
		H.print ("GAME LOADED");

		// This is published only after a load that did not throw.
		MessageHub.Publish(new TinyNewGameIsLoadedMessage(Character.Instance));

	}
	
	/// <summary>
	/// Clears only this method's own copy of the reference, then forces a blocking collection that
	/// also waits for finalizers.
	/// </summary>
	private static void DestroyData(PersistenceData data) {
		data = null;
		GC.Collect();
		GC.WaitForPendingFinalizers();
	}


}

/// <summary>
/// Summary of one profile. loadProfilesData sets profileID after loading.
/// </summary>
[System.Serializable]
public class ProfileBasicData {
	public string profileID;
	public string playerName;
	public LineageEnum lineage;
	public int lvl;

	public byte[] faceImage;

	public ProfileBasicData() {

	}

}
