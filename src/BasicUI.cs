using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// The screen-wide UI of every scene: the black fader, the small and large loading windows, the
/// message window, and a blocker that keeps taps from the UI under it.
/// </summary>
public class BasicUI : MonoSingleton<BasicUI>
{
	public GameObject black;
	public GameObject smallLoadingWindow;
	public GameObject largeLoadingWindow;
	public GameObject messageWindow;
	public UILabel messageLabel;
	public GameObject inputBlocker;

	public void showBlack()
	{
		black.SetActive(true);
		TweenAlpha.Begin(black, 0f, 1f);
	}

	public void hideBlack()
	{
		TweenAlpha.Begin(black, 0f, 0f);
		black.SetActive(false);
	}

	/// <summary>
	/// Whatever covers the game goes: the loading windows at once, the black over the given time.
	/// </summary>
	public IEnumerator fadeToGame(float seconds, Action onDone = null)
	{
		hideAnyLoadingWindow();
		yield return StartCoroutine(fade(0f, seconds));
		hideBlack();
		if (onDone != null) onDone();
	}

	public IEnumerator fadeToBlack(float seconds, Action onDone = null)
	{
		yield return StartCoroutine(fade(1f, seconds));
		if (onDone != null) onDone();
	}

	public void startFadeToGame(float seconds, Action onDone = null)
	{
		StartCoroutine(fadeToGame(seconds, onDone));
	}

	public void startFadeToBlack(float seconds, Action onDone)
	{
		StartCoroutine(fadeToBlack(seconds, onDone));
	}

	IEnumerator fade(float alpha, float seconds)
	{
		black.SetActive(true);
		TweenAlpha.Begin(black, seconds, alpha);
		yield return new WaitForSeconds(seconds);
	}

	public void showMessage(string message)
	{
		messageLabel.text = message;
		messageWindow.SetActive(true);
	}

	/// <summary>
	/// The message window's OK button.
	/// </summary>
	public void hideMessage()
	{
		messageWindow.SetActive(false);
	}

	public void showSmallLoadingWindow()
	{
		smallLoadingWindow.SetActive(true);
	}

	public void showLargeLoadingWindow()
	{
		largeLoadingWindow.SetActive(true);
	}

	public void hideAnyLoadingWindow()
	{
		smallLoadingWindow.SetActive(false);
		largeLoadingWindow.SetActive(false);
	}

	public void enableUIInput()
	{
		inputBlocker.SetActive(false);
	}

	public void disableUIInput()
	{
		inputBlocker.SetActive(true);
	}
}
