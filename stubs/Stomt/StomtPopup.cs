// Stand-in for the Stomt feedback widget: showing and hiding raise its events; nothing is drawn or sent.
namespace Stomt
{
	public class StomtPopup : UnityEngine.MonoBehaviour
	{
		public delegate void StomtAction();
		public static event StomtAction OnWidgetOpen;
		public static event StomtAction OnWidgetClosed;

		public void ShowWidget() { if (OnWidgetOpen != null) OnWidgetOpen(); }
		public void HideWidget() { if (OnWidgetClosed != null) OnWidgetClosed(); }
	}
}
