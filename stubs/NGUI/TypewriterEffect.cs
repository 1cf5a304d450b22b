// Stand-in for NGUI's TypewriterEffect: times the typing of its label's text (the label keeps the whole
// text) and runs onFinished when it is all typed or Finish is called.
using System.Collections.Generic;
using UnityEngine;

public class TypewriterEffect : MonoBehaviour
{
	public int charsPerSecond = 20;
	public float delayOnPeriod;
	public List<EventDelegate> onFinished = new List<EventDelegate>();
	int mShown;
	float mWait;
	bool mActive;

	void OnEnable()
	{
		mShown = 0;
		mWait = 0f;
		mActive = true;
	}

	// Finishes the typing under way, then types the label's text from its start.
	public void ResetToBeginning()
	{
		Finish();
		OnEnable();
	}

	public void Finish()
	{
		if (!mActive) return;
		mActive = false;
		EventDelegate.Execute(onFinished);
	}

	void Update()
	{
		if (!mActive) return;
		string text = GetComponent<UILabel>().text;
		if (text == null) text = "";
		for (mWait -= Time.deltaTime; mWait <= 0f; ++mShown)
		{
			if (mShown >= text.Length)
			{
				Finish();
				return;
			}
			char c = text[mShown];
			mWait += 1f / Mathf.Max(1, charsPerSecond) + (c == '.' || c == '!' || c == '?' ? delayOnPeriod : 0f);
		}
	}
}
