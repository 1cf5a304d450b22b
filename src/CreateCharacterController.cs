/*
 * Drives the character-creation screen through UI callbacks. Gender toggles apply gender-specific
 * appearance, face and hairstyle buttons cycle whichever variant objects are active, and colour
 * buttons cycle colour arrays. Each colour change stores the chosen colour as hex on the Character
 * singleton and tints the preview. Every change also moves the camera near or far.
 * NextButtonClicked validates the name and gender before switching from step 1 to step 2, and
 * StartGame copies the choices onto Character, marks a new game and fades into the first scene.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class CreateCharacterController : MonoBehaviour {

	/* Panel 1 */
	public UIInput input;
	public UIToggle isMale;
	public UIToggle isFemale;
	public UILabel errorLabel;
	public GameObject all;

	/* Colors */
	public Color[] skinColors;
	public Color[] hairColors;
	public Color[] eyeColors;
	public int skinColorIndex = 0;
	public int hairColorIndex = 0;
	public int eyeColorIndex = 0;

	/* Face and hairstyle */
	public UIToggle maleToggle;
	public UIToggle femaleToggle;
	public AppearanceCustomization[] faces;
	public AppearanceCustomization[] hairstyles;
	public CharacterAppearanceController characterAppearance;
	public CreateCharacterCamera ccCamera;

	/* Steps */
	public GameObject step1;
	public GameObject step2;

	/* Lineage Menu */
	public LineageSelector lineageSelector;

	public void Awake(){
		
	}

	public void Start(){
		MonoSingleton<BasicUI>.Instance.startFadeToGame(1f);		
	}	
	
	public void GenderMaleToggle(){
		// UIToggle.current is the toggle that raised the event; acting only when it is this toggle
		// and it is now on ignores the event raised when a toggle is switched off.
		if(UIToggle.current == maleToggle && UIToggle.current.value)
			characterAppearance.GetComponent<GenderMainSwitch>().applyMaleSpecific();
	}

	public void GenderFemaleToggle(){
		if(UIToggle.current == femaleToggle && UIToggle.current.value)
			characterAppearance.GetComponent<GenderMainSwitch>().applyFemaleSpecific();
	}

	/**
	*	Face
	*/
	public void faceNext() {
		ccCamera.moveClose();
		// Only face objects active in the hierarchy are stepped; hidden ones keep their current
		// index.
		foreach (var face in faces){
			if(face.gameObject.activeInHierarchy){
				face.changeToNext();
			}               
		}
	}

	public void facePrevious() {
		ccCamera.moveClose();
		foreach (var face in faces){
			if(face.gameObject.activeInHierarchy){
				face.changeToPrevious();
			}
		}
	}

	/**
	*	Hairstyle
	*/
	public void hairstyleNext() {
		ccCamera.moveClose();
		foreach (var hair in hairstyles){
			if(hair.gameObject.activeInHierarchy){
				hair.changeToNext();
			}
		}
	}

	public void hairstylePrevious() {
		ccCamera.moveClose();
		foreach (var hair in hairstyles){
			if(hair.gameObject.activeInHierarchy){
				hair.changeToPrevious();
			}
		}
	}

	/**
	*	Skin Color
	*/
	public void skinColorNext() {
		// Skin colour uses the far camera view, while hair and eye colour move close.
		ccCamera.moveFar();
		skinColorIndex++;
		// Indices wrap in both directions, e.g. with 4 colours, next from 3 goes to 0 and previous
		// from 0 goes to 3.
		if(skinColorIndex >= skinColors.Length){
			skinColorIndex = 0;
		}
		// Character stores the colour as a hex string, while the preview is given the Color
		// itself.
		Singleton<Character>.Instance.SkinColor = H.ColorToHex(skinColors.ElementAt(skinColorIndex));
		characterAppearance.changeSkinColor(skinColors.ElementAt(skinColorIndex));
	}

	public void skinColorPrevious() {
		ccCamera.moveFar();
		skinColorIndex--;
		if(skinColorIndex < 0){
			skinColorIndex = skinColors.Length - 1;
		}
		Singleton<Character>.Instance.SkinColor = H.ColorToHex(skinColors.ElementAt(skinColorIndex));
		characterAppearance.changeSkinColor(skinColors.ElementAt(skinColorIndex));
	}

	/**
	*	Hair Color
	*/
	public void hairColorNext() {
		ccCamera.moveClose();
		hairColorIndex++;
		if(hairColorIndex >= hairColors.Length){
			hairColorIndex = 0;
		}
		Singleton<Character>.Instance.HairColor = H.ColorToHex(hairColors.ElementAt(hairColorIndex));
		characterAppearance.changeHairColor(hairColors.ElementAt(hairColorIndex));
	}

	public void hairColorPrevious() {
		ccCamera.moveClose();
		hairColorIndex--;
		if(hairColorIndex < 0){
			hairColorIndex = hairColors.Length-1;
		}
		Singleton<Character>.Instance.HairColor = H.ColorToHex(hairColors.ElementAt(hairColorIndex));
		characterAppearance.changeHairColor(hairColors.ElementAt(hairColorIndex));
	}

	/**
	*	Eye Color
	*/
	public void eyeColorNext() {
		ccCamera.moveClose();
		eyeColorIndex++;
		if(eyeColorIndex >= eyeColors.Length){
			eyeColorIndex = 0;
		}
		Singleton<Character>.Instance.EyeColor = H.ColorToHex(eyeColors.ElementAt(eyeColorIndex));
		characterAppearance.changeEyeColor(eyeColors.ElementAt(eyeColorIndex));
	}

	public void eyeColorPrevious() {
		ccCamera.moveClose();
		eyeColorIndex--;
		if(eyeColorIndex < 0){
			eyeColorIndex = eyeColors.Length-1;
		}
		Singleton<Character>.Instance.EyeColor = H.ColorToHex(eyeColors.ElementAt(eyeColorIndex));
		characterAppearance.changeEyeColor(eyeColors.ElementAt(eyeColorIndex));
	}


	/**
	*	Buttons
	*/
	public void NextButtonClicked(){
		// Checks run in order and stop at the first failure, leaving its message in errorLabel:
		// the name needs at least 3 characters and one gender toggle must be on.
		if(input.value.Length < 3){
			errorLabel.text = "Name is must be min. 3 characters";
			return;
		}

		if(!isMale.value && !isFemale.value){
			errorLabel.text = "Choose male or female";
			return;
		}

		ccCamera.moveFar();
		step1.SetActive(false);
		step2.SetActive(true);
	}

	public IEnumerator StartGameRoutine(){
		yield return StartCoroutine(MonoSingleton<BasicUI>.Instance.fadeToBlack(.5f));
		SceneLoader.LoadScene("Introtest");
	}

	public void StartGame(){
		// Hides the whole creation UI before the character state is written and the fade starts.
		all.SetActive(false);

		/* Face and hairstyle */
		Singleton<Character>.Instance.Face = getCurrentFace();
		Singleton<Character>.Instance.HairStyle = getCurrentHairstyle();

		/* Lineage */
		Singleton<Character>.Instance.Lineage = lineageSelector.currentLineage;
        // The chosen lineage is also reported to analytics by its enum name.
        Singleton<Analytics>.Instance.trackLineage(Singleton<Character>.Instance.Lineage.ToString());
		
		/* Character Settings */
		CharacterStartSettings.SetCharacter(input.value, isFemale.value);
		
		//Just load the first scene - the scene controller does the loading of the game.
		PersistenceManager.creatingNewGame = true;
		// The new-game flag is set before this coroutine fades to black over 0.5 s and then loads
		// the Introtest scene.
		StartCoroutine(StartGameRoutine());
	}

	private int getCurrentFace(){
		// Takes the first face object whose own active flag is set; at least one must be active,
		// since its index is read from it directly. Cycling checks activeInHierarchy instead.
		var face = faces.Where(x=>x.gameObject.activeSelf).FirstOrDefault();
		return face.getCurrentIndex();
	}

	private int getCurrentHairstyle(){
		var hairstyle = hairstyles.Where(x=>x.gameObject.activeSelf).FirstOrDefault();
		return hairstyle.getCurrentIndex();
	}

}
