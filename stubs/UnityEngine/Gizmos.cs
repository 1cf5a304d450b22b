// Stand-in for Unity's Gizmos and immediate-mode GUI (GUI, GUIStyle, TextAnchor): values are kept, nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Gizmos
	{
		public static Color color = Color.white;
		public static void DrawSphere(Vector3 center, float radius) { }
		public static void DrawCube(Vector3 center, Vector3 size) { }
	}

	public enum TextAnchor { UpperLeft }

	public class GUIStyleState
	{
		public Color textColor = Color.black;
	}

	public class GUIStyle
	{
		public TextAnchor alignment;
		public int fontSize;
		public GUIStyleState normal = new GUIStyleState();
	}

	public static class GUI
	{
		// Stand-in only: the text of the labels drawn in the latest OnGUI pass.
		public static readonly List<string> labels = new List<string>();
		public static void Label(Rect position, string text, GUIStyle style) { labels.Add(text); }
	}
}
