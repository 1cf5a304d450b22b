/*
 * Every frame, in edit mode too, sets the main camera's vertical field of view so that the
 * horizontal field of view stays at horizontalFOV for the current aspect ratio.
 */
using UnityEngine;

[ExecuteInEditMode]
public class WorldCameraRestrictWidth : MonoBehaviour {

	public float camWidth;
	public float desiredWidth;
	public float distance;
    public float horizontalFOV = 120f;

	public WorldCameraRestrictWidth () {
	
	}
	
	void Start () {
        changeCameraToFitWidth();


	}

    public float calculateOrthographicSizeOfMetersX(float metersX)
	{

        // Width divided by aspect gives the view height, and orthographic size is half of that
        // height: 10 m at aspect 1.6 gives 6.25 / 2 = 3.125.
        float viewHeight = metersX / Camera.main.aspect; //1.33333f
        return viewHeight / 2f;
    }

	void changeCameraToFitWidth()
	{
        Camera cam = Camera.main;
        cam.fieldOfView = calcVertivalFOV(horizontalFOV, Camera.main.aspect);
	}

    float calcVertivalFOV(float hFOVInDeg, float aspectRatio)
    {
        float hFOVInRads = hFOVInDeg * Mathf.Deg2Rad;

        // For example, a horizontal angle of 120° at aspect 16:9 gives tan 60° = 1.732, and 1.732
        // / 1.778 = 0.974; atan of that is 44.3°, so the vertical FOV is about 88.5°.
        float vFOVInRads = 2 * Mathf.Atan(Mathf.Tan(hFOVInRads / 2) / aspectRatio);

        float vFOVInDegs = vFOVInRads * Mathf.Rad2Deg;

        return vFOVInDegs;
    }

    // Update is called once per frame
    void Update () {
        changeCameraToFitWidth();
	}
}
