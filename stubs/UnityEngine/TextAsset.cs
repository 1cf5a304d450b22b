// Stand-in for Unity's TextAsset.
namespace UnityEngine
{
	public class TextAsset : Object
	{
		public string text { get; internal set; } = "";
	}
}
