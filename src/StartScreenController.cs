/*
 * Runs the start screen. On Start it shows a one-time intro message, records once on Android
 * whether the installer was the Play Store, starts the backend, fills the slot grid from profiles
 * and fades in. Backend callbacks set response flags that StartButtonClickedRoutine polls each
 * frame before checking the install source, registration, beta settings and version. It then opens
 * the saved-games panel or goes to character creation. A filled slot sets currentProfile and loads
 * the main scene, while an empty one opens character creation. isLoading blocks repeat start
 * presses until a failure path clears it.
 */
using UnityEngine;
using System.Collections;
using DarkTonic.MasterAudio;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine.SceneManagement;

public class StartScreenController : MonoBehaviour {
	public UILabel versionLabel;	
	public PlaylistController playlist;
	public UITweener savedGamesTween;
	public GameObject profilesGrid;
	public int slots = 4;
	private bool isLoading = false; 

	public Color emptyColor;
	public Color exitingGameColor;

	public GameObject creditScreen;
	public UILabel madeByLabel;
	public GameObject introMessage;
	public GameObject getNewVersion;
    private const string INTROMESSAGEKEY = "IntroMessage";
	public ObscuredBool versionIsOk = false; 
	
	private bool registeredPlayerResponse = false;
	private bool registeredPlayer = false;
	private bool loadGameSettingsResponse = false;

	void Start () {
		// The intro shows only while the key is absent, and the key is set at once.
		if (!PlayerPrefs.HasKey (INTROMESSAGEKEY)) {
            introMessage.SetActive(true);
            PlayerPrefs.SetInt(INTROMESSAGEKEY, 1);
        }

		H.print ("Checking if android source is GP! (if the platform is android)");
		// This check runs once, since later starts find the key stored. A null installer name or
		// any exception counts as not official.
		if(Application.platform == RuntimePlatform.Android && !ObscuredPrefs.HasKey("IsOfficialSource")) {
			try {
				bool verifySuccess = (Application.installerName == null) ? false : Application.installerName.Equals("com.android.vending");

				ObscuredPrefs.SetBool("IsOfficialSource", verifySuccess);
				Analytics.Instance.trackLegitAPKSource(verifySuccess);

			} catch(System.Exception e) {
				Debug.LogError(e);

				ObscuredPrefs.SetBool("IsOfficialSource", false);
				Analytics.Instance.trackLegitAPKSource(false);
			}	
		}
		H.SetSoundOnOrOffFromSetting();
		versionLabel.text = "mod by modsite.example";
		// GSInitialized runs when the service is ready and then removes itself, so it runs once.
		Backend.InitializeService(GSInitialized);
		
		// This must come before loadProfilesToGUI, which reads profilesData.
		PersistenceManager.initPersistanceManager();

		loadProfilesToGUI();

		MonoSingleton<BasicUI>.Instance.startFadeToGame(1.0f, null);

		madeByLabel.text += GetCredText();
	}

    public void HideIntroScreen() {
        introMessage.SetActive(false);
    }

	public void HideVersionCheck() {
		getNewVersion.SetActive (false);
		
		if(Application.platform == RuntimePlatform.Android) {
			Application.OpenURL ("https://store.example/app");
		}
	}

	string GetCredText() {
		// Integer Random.Range excludes the upper bound, so rand is 0, 1 or 2.
		int rand = Random.Range(0, 3);

		if(rand == 0) {
			return "\nAlex, Maria and Sam";
		}
		else if(rand == 1) {
			return "\nMaria, Sam and Alex";
		}
		else if(rand == 2) {
			return "\nSam, Alex and Maria";
		}

		return string.Empty;
	}

	private void GSInitialized(bool initialized) {
		H.print ("calling RegisterPlayer from StartScreenController");
		Backend.Instance.RegisterPlayer(registeredPlayerCallback);
		Backend.Instance.LoadGameSettings(loadedGameSettingsCallback);
		Backend.RemoveInitCallback(GSInitialized);
	}

	private void loadedGameSettingsCallback(bool success) {
		H.print ("loadGameSettingsCallback: " + success);
		
		loadGameSettingsResponse = true;
	}

	private void registeredPlayerCallback(bool success) {
		H.print ("registeredPlayerCallback: " + success);
		
		registeredPlayerResponse = true;
		registeredPlayer = success;
	}


	
	public void loadProfilesToGUI() {
		// The grid needs at least `slots` slot components, because profileSlots[i] goes up to
		// slots-1. With 2 profiles and 4 slots, slots 0 and 1 show profiles and slots 2 and 3 are
		// empty.
		GameSlotGUIElenent[] profileSlots = profilesGrid.GetComponentsInChildren<GameSlotGUIElenent>();
		
		for (int i = 0; i < slots; i++) {
			GameSlotGUIElenent profileSlot = profileSlots[i];
			profileSlot.controller = this;
			
			if(PersistenceManager.profilesData.Length > i)
				profileSlot.setProfileData(PersistenceManager.profilesData[i], exitingGameColor);
			else
				profileSlot.setEmptySlot(emptyColor);
		}
	}
	
	public void slotClicked(GameSlotGUIElenent clicked) {
		if(clicked.isEmpty){
			StartCoroutine(loadCharacterCreateScreen());
		}
		else {
			PersistenceManager.currentProfile = clicked.profileID;
			StartCoroutine(loadMainScene());
		}
	}
	
	public IEnumerator StartButtonClickedRoutine() {
		H.print("StartButtonClicked");
		// The loading window appears only if a response is still outstanding. The loop then waits
		// one frame at a time until both arrive.
		if(!registeredPlayerResponse || !loadGameSettingsResponse)
			MonoSingleton<BasicUI>.Instance.showSmallLoadingWindow();
		
		while(!registeredPlayerResponse || !loadGameSettingsResponse) {
			yield return null;
		}		
		MonoSingleton<BasicUI>.Instance.hideAnyLoadingWindow();

		// A missing IsOfficialSource key counts as official, and the letRippedPlay setting lifts
		// the block.
		if (Application.platform == RuntimePlatform.Android && !GameSettings.get().letRippedPlay && !ObscuredPrefs.GetBool("IsOfficialSource", true)) {
			MonoSingleton<BasicUI>.Instance.showMessage("1. Uninstall. 2. Download from Google Play. 3. Profit :)");
			yield break;
		}

		if(registeredPlayer) {
			// The result arrives in the callback. A closed beta wins over the version result, and
			// the editor passes whatever the version.
			Backend.Instance.VersionIsOK((bool ok) => {
				H.print("VersionIsOK: " + ok);
				if(GameSettings.get().betaPeriod && !GameSettings.get().betaActive) {
					MonoSingleton<BasicUI>.Instance.showMessage("The beta is disabled for now. Please check our facebook-page for updates: facebook.com/examplegame.");
					isLoading = false;
				}
				else if(ok || Application.isEditor) {
					// Any listed profile opens the saved-games panel. With none, play goes
					// straight to character creation.
					if(PersistenceManager.GameExists ()) {
						savedGamesTween.gameObject.SetActive(true);
						savedGamesTween.PlayForward();
					} else {
						StartCoroutine(loadCharacterCreateScreen());
					}
				}
				else {
					getNewVersion.SetActive (true);
					isLoading = false;
				}
			});
		}
		else {
			MonoSingleton<BasicUI>.Instance.showMessage("The beta of Vampire's Fall Origins is not avaliable without an internet connection. The full release will be.");
			isLoading = false;
		}
		
	}
	
	public void StartButtonClicked() {
		if(isLoading) return;	

		isLoading = true;
		StartCoroutine(StartButtonClickedRoutine());
	}
	
	
	IEnumerator loadCharacterCreateScreen() {
		playlist.FadeToVolume(0f, 1f, null);

		// The scene load starts only after the fade to black ends.
		yield return StartCoroutine(MonoSingleton<BasicUI>.Instance.fadeToBlack(1f, null));
		SceneManager.LoadSceneAsync("CharacterCreateScreen");
	}

	IEnumerator loadMainScene() {
		playlist.FadeToVolume (0f, 1f, null);
		MonoSingleton<BasicUI>.Instance.showLargeLoadingWindow();
		// Waits one frame so the loading window can appear before the scene load begins.
		yield return null;
		SceneManager.LoadSceneAsync("mainscene");
	}
	

	public void ShowCredit() {
		// Credits don't toggle while the intro or update prompt is showing.
		if(introMessage.activeInHierarchy || getNewVersion.activeInHierarchy) return;

		creditScreen.SetActive(!creditScreen.activeInHierarchy);
	}
}
