// Stand-in for NGUI's UIInput: a text field whose value shows on its label (the UILabel on it or under it);
// Submit runs onSubmit.
using System.Collections.Generic;
using UnityEngine;

public class UIInput : MonoBehaviour
{
	public List<EventDelegate> onSubmit = new List<EventDelegate>();
	[SerializeField] string mValue = "";

	public string value { get { return mValue; } set { Set(value); } }

	public void Set(string value)
	{
		mValue = value ?? "";
		UILabel label = GetComponentInChildren<UILabel>();
		if (label != null) label.text = mValue;
	}

	public void Submit() { EventDelegate.Execute(onSubmit); }
}
