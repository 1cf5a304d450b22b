// Stand-in for Unity's EventSystem: holds the current one and its selected object.
namespace UnityEngine.EventSystems
{
	public class EventSystem : MonoBehaviour
	{
		public static EventSystem current;
		public GameObject currentSelectedGameObject { get; set; }
		void OnEnable() { current = this; }
	}
}
