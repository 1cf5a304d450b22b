/*
 * Shows smoothed frame time and FPS as green text at the top left.
 */
using UnityEngine;

public class fpsCounter : MonoBehaviour {
	float deltaTime = 0.0f;
	
	void Update()
	{
		// Each frame moves the average a tenth of the way toward the latest unscaled frame time,
		// so time scale has no effect.
		deltaTime += (Time.unscaledDeltaTime - deltaTime) * 0.1f;
	}
	
	void OnGUI()
	{
		int w = Screen.width, h = Screen.height;
		
		GUIStyle style = new GUIStyle();
		
		Rect rect = new Rect(0, 0, w, h * 2 / 100);
		style.alignment = TextAnchor.UpperLeft;
		style.fontSize = h * 2 / 100;
		style.normal.textColor = new Color (0.0f, 0.5f, 0.0f, 1.0f);
		float msec = deltaTime * 1000.0f;
		float fps = 1.0f / deltaTime;
		string text = string.Format("{0:0.0} ms ({1:0.} fps)", msec, fps);
		GUI.Label(rect, text, style);
	}
}
