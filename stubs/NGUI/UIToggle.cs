// Stand-in for NGUI's UIToggle: a checkbox or, with a group, a radio button; a change runs onChange.
using System.Collections.Generic;
using UnityEngine;

public class UIToggle : MonoBehaviour
{
	public static UIToggle current;

	public int group;
	public bool startsActive;
	public List<EventDelegate> onChange = new List<EventDelegate>();
	bool mIsActive;
	bool mStarted;

	// Before Start the value is startsActive.
	public bool value
	{
		get { return mStarted ? mIsActive : startsActive; }
		set { if (mStarted) Set(value); else startsActive = value; }
	}

	void Start()
	{
		mStarted = true;
		mIsActive = startsActive;
	}

	// A grouped toggle that is on stays on when clicked.
	void OnClick()
	{
		if (enabled && (group == 0 || !value)) value = !value;
	}

	void Set(bool state)
	{
		if (mIsActive == state) return;
		if (state && group != 0)
		{
			foreach (UIToggle t in FindObjectsOfType<UIToggle>())
			{
				if (t != this && t.group == group) t.value = false;
			}
		}
		mIsActive = state;
		UIToggle last = current;
		current = this;
		EventDelegate.Execute(onChange);
		current = last;
	}
}
