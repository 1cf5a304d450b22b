// Stand-in for Unity's Camera and Screen: a camera keeps its settings, maps screen points orthographically and draws nothing.
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public bool orthographic = true;
		public float orthographicSize = 5f;
		public float fieldOfView = 60f;
		public Color backgroundColor = new Color(0.19215687f, 0.3019608f, 0.4745098f, 0f);
		public RenderTexture targetTexture;

		public static Camera main
		{
			get
			{
				Camera[] all = FindObjectsOfType<Camera>().Where(c => c.enabled).ToArray();
				Camera tagged = all.FirstOrDefault(c => c.CompareTag("MainCamera"));
				// Falls back to any enabled camera; Unity returns null when none is tagged
				// MainCamera.
				return !ReferenceEquals(tagged, null) ? tagged : all.FirstOrDefault();
			}
		}

		int pixelWidth { get { return targetTexture != null ? targetTexture.width : Screen.width; } }
		int pixelHeight { get { return targetTexture != null ? targetTexture.height : Screen.height; } }
		public float aspect { get { return (float)pixelWidth / pixelHeight; } }

		/// <summary>
		/// Always orthographic; Unity projects by fieldOfView when orthographic is false.
		/// </summary>
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float unit = orthographicSize * 2f / pixelHeight;
			return transform.position + transform.rotation * new Vector3((position.x - pixelWidth * 0.5f) * unit, (position.y - pixelHeight * 0.5f) * unit, position.z);
		}

		public void Render()
		{
			if (targetTexture == null) return;
			Color[] px = targetTexture.pixels;
			for (int i = 0; i < px.Length; i++)
			{
				px[i] = backgroundColor;
			}
		}
	}

	public static class Screen
	{
		public static int width { get { return 1920; } }
		public static int height { get { return 1080; } }
	}
}
