/*
 * Two-finger pinch zoom for the map camera. While two touches are down, the NGUI scroll view is
 * turned off so the fingers do not pan the map. It is turned back on once the touch count changes.
 * The zoom change is the previous finger distance minus the current one, so bringing the fingers
 * together makes the orthographic size or field of view larger, which shows more of the map.
 */
using UnityEngine;

public class PinchZoomMap : MonoBehaviour
{
	public Camera zoomcamera;

	public UIScrollView scrollview;

	public float perspectiveZoomSpeed = 0.5f; // The rate of change of the field of view in perspective mode.
	public float orthoZoomSpeed = 0.05f;      // The rate of change of the orthographic size in orthographic mode.

	public float maxZoom = 2f;
	public float minZoom = 0.7f;

	void Update()
	{
		// If there are two touches on the device...
		if (Input.touchCount == 2)
		{
			// Set again on every pinch frame; the else branch below turns it back on.
			scrollview.enabled = false;

			// Store both touches.
			Touch touchZero = Input.GetTouch(0);
			Touch touchOne = Input.GetTouch(1);

			// Find the position in the previous frame of each touch.
			Vector2 touchZeroPrevPos = touchZero.position - touchZero.deltaPosition;
			Vector2 touchOnePrevPos = touchOne.position - touchOne.deltaPosition;

			// Find the magnitude of the vector (the distance) between the touches in each frame.
			float prevTouchDeltaMag;
			// Previous positions are rebuilt as the current position minus this frame's delta.
			prevTouchDeltaMag = (touchZeroPrevPos - touchOnePrevPos).magnitude;
			float touchDeltaMag;
			// For example, a previous distance of 200 and a current one of 150 give a difference
			// of 50. Times 0.05 that adds 2.5 to the orthographic size, which is then clamped to
			// at most maxZoom.
			touchDeltaMag = (touchZero.position - touchOne.position).magnitude;


			// Find the difference in the distances between each frame.
			float deltaMagnitudeDiff = prevTouchDeltaMag - touchDeltaMag;

			// If the camera is orthographic...
			if (zoomcamera.orthographic)
			{
				// ... change the orthographic size based on the change in distance between the touches.
				zoomcamera.orthographicSize += deltaMagnitudeDiff * orthoZoomSpeed;
                
				// Keep the orthographic size between minZoom and maxZoom.
				if (zoomcamera.orthographicSize < minZoom)
				{
					zoomcamera.orthographicSize = minZoom;
				}
				else if (zoomcamera.orthographicSize > maxZoom)
				{
					zoomcamera.orthographicSize = maxZoom;
				}

			}
			else
			{
				// Otherwise change the field of view based on the change in distance between the touches.
				zoomcamera.fieldOfView += deltaMagnitudeDiff * perspectiveZoomSpeed;

				// Clamp the field of view to make sure it's between 0 and 180.
				zoomcamera.fieldOfView = Mathf.Clamp(zoomcamera.fieldOfView, 0.1f, 179.9f);
			}

            
		}
		else if(scrollview.enabled==false)
		{
			// Runs for any touch count other than two, including a single finger, and only when
			// the scroll view was turned off.
			scrollview.enabled = true;
		}
	}

}
