// Stand-in for Unity's WWW: the stand-in makes no network requests, so a request ends at once with an error.
namespace UnityEngine
{
	public class WWW
	{
		public WWW(string url) { }
		public bool isDone { get { return true; } }
		public string error { get { return "Cannot connect to destination host"; } }
	}
}
