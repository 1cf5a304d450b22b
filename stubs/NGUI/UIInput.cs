// Stand-in for NGUI's UIInput: a text field whose value shows on its label (the UILabel on it or under it).
using UnityEngine;

public class UIInput : MonoBehaviour
{
	[SerializeField] string mValue = "";

	public string value { get { return mValue; } set { Set(value); } }

	public void Set(string value)
	{
		mValue = value == null ? "" : value;
		UILabel label = GetComponentInChildren<UILabel>();
		if (label != null) label.text = mValue;
	}
}
