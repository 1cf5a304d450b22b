/*
 * Shows the text of the ConfirmPopUp passed to Init and sends button presses to its callbacks.
 * Without an OnDecline callback only the Ok button appears; otherwise Confirm and Decline replace
 * it.
 */
using UnityEngine;

public class ConfirmPopUpView : View
{
	public UILabel label;
	private ConfirmPopUp confirmPopUp;
	public UIButton ConfirmButton;
	public UIButton DeclineButton;
	public UIButton OkButton;

	public override void Init(object data, object secondaryData = null)
	{
		confirmPopUp = data as ConfirmPopUp;
		label.text = confirmPopUp.text;
		if(confirmPopUp.OnDecline == null)
		{
			ConfirmButton.gameObject.SetActive (false);
			DeclineButton.gameObject.SetActive (false);
			OkButton.gameObject.SetActive (true);
		}
		else
		{
			ConfirmButton.gameObject.SetActive (true);
			DeclineButton.gameObject.SetActive (true);
			OkButton.gameObject.SetActive (false);
		}
	}

	public void PressYes()
	{
		confirmPopUp.OnConfirm.Invoke ();
	}

	public void PressNo()
	{
		confirmPopUp.OnDecline.Invoke ();
	}
}
