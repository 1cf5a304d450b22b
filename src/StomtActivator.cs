/*
 * Opens and closes the Stomt feedback widget from one button, and pauses the game while it is
 * open. The widget's open and close events, not the button, set showing, time scale and UI input,
 * so state stays correct however the widget is closed.
 */
using UnityEngine;

public class StomtActivator : MonoBehaviour {

	private Stomt.StomtPopup stomtPopup;
	private bool showing;

	void Start()
	{
		stomtPopup = (Stomt.StomtPopup)GameObject.FindObjectOfType(typeof(Stomt.StomtPopup));
		Stomt.StomtPopup.OnWidgetClosed += new Stomt.StomtPopup.StomtAction(StomtClosed);
		Stomt.StomtPopup.OnWidgetOpen += new Stomt.StomtPopup.StomtAction(StomtOpen);
	}

	void OnDestroy() 
	{
		// Removing a newly created delegate works because delegates compare equal when their
		// target and method match.
		Stomt.StomtPopup.OnWidgetClosed -= new Stomt.StomtPopup.StomtAction(StomtClosed);
		Stomt.StomtPopup.OnWidgetOpen -= new Stomt.StomtPopup.StomtAction(StomtOpen);
	}


	private void StomtOpen() {
		showing = true;
		// A time scale of 0 freezes scaled-time gameplay while the widget is open; StomtClosed
		// sets it back to 1.
		Time.timeScale = 0;
		MonoSingleton<BasicUI>.Instance.disableUIInput ();
	}

	private void StomtClosed() {
		showing = false;
		Time.timeScale = 1;
		MonoSingleton<BasicUI>.Instance.enableUIInput ();
	}

	public void FeedbackButtonPressed()
	{
		if (showing)
			stomtPopup.HideWidget();
		else
			stomtPopup.ShowWidget();
	}
}
