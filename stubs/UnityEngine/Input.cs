// Stand-in for Unity's Input: no key, button or touch is ever down.
namespace UnityEngine
{
	public enum KeyCode { Space = 32, A = 97, D = 100, S = 115, W = 119 }

	public enum TouchPhase { Began }

	public struct Touch
	{
		public Vector2 position;
		public Vector2 deltaPosition;
		public TouchPhase phase;
	}

	public static class Input
	{
		public static int touchCount { get { return 0; } }
		/// <summary>
		/// Always the origin here; Unity reports the pointer's current screen position.
		/// </summary>
		public static Vector3 mousePosition { get { return Vector3.zero; } }
		public static Touch GetTouch(int index) { throw new UnityException("Index out of bounds."); }
		public static bool GetKey(KeyCode key) { return false; }
		public static bool GetKeyDown(KeyCode key) { return false; }
		public static bool GetMouseButtonDown(int button) { return false; }
	}
}
