/*
 * On each frame, turns new touches and left mouse clicks into 2D raycasts at the pointed world
 * position. It then looks for an AreaInteractable on the object that was hit.
 */
using UnityEngine;

public class AreaInputHandler : MonoBehaviour
{

	// Update is called once per frame
	void Update()
	{
	    // Both handlers convert screen positions through Camera.main, so input is ignored while no
	    // camera is tagged main.
	    if(Camera.main != null)
        { 
            this.HandleMobileInput();

		    this.HandleMouseInput();
		}
	}

	private void HandleMobileInput()
	{

		// Each touch that began this frame is raycast separately, so several fingers in one frame
		// give several hits.
		for(int i = 0; i < Input.touchCount; i++)
		{
			Touch touch = Input.GetTouch(i);
			if(touch.phase == TouchPhase.Began)
			{							
				// Casting with a zero direction only tests colliders at that single point.
				RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.GetTouch(i).position), Vector2.zero);
				this.ActOnInput(hit);
			}			
		}
	}

	private void HandleMouseInput()     //Handles mouse input events.
	{
		if(Input.GetMouseButtonDown(0))
		{ 
			Vector2 touchPos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);

			RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(touchPos), Vector2.zero);
			this.ActOnInput(hit);
		}
	}

	private void ActOnInput(RaycastHit2D hitInfo)
	{
		if(hitInfo)
		{
			var area = hitInfo.transform.gameObject.GetComponent<AreaInteractable>();
            if(area != null)
            {
            }
		}
	}
}
