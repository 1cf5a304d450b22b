/*
 * Caches this object's Camera and ScreenRecorder and, when loadInAllScenes is set, loads sixteen
 * world scenes named "0.0" through "3.3". takeScreenshot hands off to the recorder.
 */
using UnityEngine;

public class CameraScreenshot : MonoBehaviour {

	[HideInInspector]
	public Camera camera;
	
	[HideInInspector]
	public ScreenRecorder screenRecorder;

	public bool loadInAllScenes = true;

	// Use this for initialization
	void Start () 
	{
		camera = GetComponent<Camera>();
		screenRecorder = GetComponent<ScreenRecorder>();
		
		if(loadInAllScenes){
			for(int i = 0; i < 4; i++) {
				for(int j = 0; j < 4; j++) {
					WorldSceneLoader.LoadScene(i + "." + j);
				}
			}
		}
	}

	
	// Update is called once per frame
	void Update () {
	
	}

	public void takeScreenshot() {
		screenRecorder.takeFuckingScreenshot();
	}
}
