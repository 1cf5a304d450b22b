/*
 * Plays the intro: the text scrolls upward while three pictures fade in and out on a fixed
 * timeline, then the screen fades to black and the main scene loads. Skipping takes two presses:
 * the first shows the skip label and blocks input for 1.3 s, and a later press starts a 2 s fade
 * and loads the main scene. Analytics records whether the intro ended by itself or was skipped.
 */
using UnityEngine;
using System.Collections;

public class Intro : MonoBehaviour {

	public GameObject introObject;
	public float speed;
	public UITexture firstPicture;
	public UITexture secondPicture;
	public UITexture thirdPicture;
	public UISprite black;
	public UILabel skip;

	private bool rollText;

	private int skipCount;
	private bool skipLock;

	// Use this for initialization
	public void Awake () {
		firstPicture.alpha = 0f;
		secondPicture.alpha = 0f;
		thirdPicture.alpha = 0f;
		black.alpha = 0f;
		skip.gameObject.SetActive(false);

		MonoSingleton<BasicUI>.Instance.hideBlack();
		MonoSingleton<BasicUI>.Instance.enableUIInput();
	}

	void Start () {
		StartCoroutine (PictureTweening ());
	}
	
	// Update is called once per frame
	void Update () {
		if (rollText) {
			introObject.transform.Translate(Vector3.up * Time.deltaTime * speed);
		}
	}

	public void PressSkip()
	{
		// The lock also stays set after the second press, so any further presses are ignored.
		if (skipLock) {
			return;
		}

		skipLock = true;

		if (skipCount == 0) {
			skipCount ++;
			skip.gameObject.SetActive(true);
			Invoke("TurnOffLock",1.3f);
		}
		else {
			// Reached only after TurnOffLock has run, at least 1.3 s after the first press.
			StartCoroutine(FastEndingTween());
		}
	}

	private void TurnOffLock()
	{
		skipLock = false;
	}

	public IEnumerator FastEndingTween()
	{
        Singleton<Analytics>.Instance.trackWatchedFirstIntro(false);

        TweenAlpha.Begin (black.gameObject, 2f, 1f, 0f);
		yield return new WaitForSeconds (2f);
		SceneLoader.LoadScene ("mainscene");
	}

	/// <summary>
	/// Total running time is 0.3 + 2 + 30 + 5 + 10 + 2 + 2 + 10 + 2 = 63.3 s before the main scene
	/// loads.
	/// </summary>
	public IEnumerator PictureTweening()
	{
		yield return new WaitForSeconds (0.3f);
		rollText = true;
		yield return new WaitForSeconds(2f);
		TweenAlpha.Begin (firstPicture.gameObject, 2f, 1f, 0f);
		yield return new WaitForSeconds(30f);
		TweenAlpha.Begin (firstPicture.gameObject, 2f, 0f, 0f);
		yield return new WaitForSeconds(5f);
		TweenAlpha.Begin (secondPicture.gameObject, 2f, 1f, 0f);
		yield return new WaitForSeconds(10f);
		TweenAlpha.Begin (secondPicture.gameObject, 2f, 0f, 0f);
		yield return new WaitForSeconds(2f);
		TweenAlpha.Begin (thirdPicture.gameObject, 2f, 1f, 0f);
		yield return new WaitForSeconds (2f);

		yield return new WaitForSeconds(10f);
		TweenAlpha.Begin (black.gameObject, 2f, 1f, 0f);
		yield return new WaitForSeconds (2f);

        Singleton<Analytics>.Instance.trackWatchedFirstIntro(true);

        SceneLoader.LoadScene ("mainscene");
	}
}
