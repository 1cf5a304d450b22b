// Stand-in for NGUI's UIButton: an "OnClick" message runs onClick while the button is enabled.
using System.Collections.Generic;
using UnityEngine;

public class UIButton : MonoBehaviour
{
	public List<EventDelegate> onClick = new List<EventDelegate>();
	public Color defaultColor = Color.white;
	bool mIsEnabled = true;
	string mNormalSprite;

	public bool isEnabled { get { return enabled && mIsEnabled; } set { mIsEnabled = value; } }

	// The sprite shown when idle; setting it sets the sprite on this object.
	public string normalSprite
	{
		get
		{
			UISprite s = GetComponent<UISprite>();
			return mNormalSprite != null ? mNormalSprite : (s != null ? s.spriteName : "");
		}
		set
		{
			mNormalSprite = value;
			UISprite s = GetComponent<UISprite>();
			if (s != null) s.spriteName = value;
		}
	}

	void OnClick()
	{
		if (isEnabled) EventDelegate.Execute(onClick);
	}
}
