// Stand-in for Unity's RectTransform: a Transform that keeps its sizeDelta.
namespace UnityEngine
{
	public class RectTransform : Transform
	{
		public Vector2 sizeDelta;
	}
}
