// Stand-in for Unity UI's Text: holds its text, draws nothing.
namespace UnityEngine.UI
{
	public class Text : MonoBehaviour
	{
		public string text;
	}
}
