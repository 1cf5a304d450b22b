// Stand-in for Unity's TextAsset.
namespace UnityEngine
{
	public class TextAsset : Object
	{
		public string text { get; internal set; } = "";
		public byte[] bytes { get; internal set; } = new byte[0];
	}
}
