/*
 * Base trigger area for subclasses. It calls enterArea when a collider on a chosen layer enters,
 * and exitArea when one leaves or when the component is disabled while occupied.
 */
using UnityEngine;

public class InArea : MonoBehaviour {

	public LayerMask whatLayersToCollideWith;
	public int timeout = 0;
	protected bool inArea = false;
	private long lastEnter = 0;
	
	public virtual void Start() {
		
	}

	public virtual void Awake() {
		
	}

	public void reset () {
		exitArea();
		inArea = false;
	}
	
	void OnDisable () {
		if(inArea) {
			exitArea();
			inArea = false;	
		}
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		if (enabled && (whatLayersToCollideWith.value & 1 << other.gameObject.layer) != 0) {
			// An entry within timeout seconds of the last enterArea is ignored, and timeout 0
			// never blocks. Overrides must call base.enterArea for the time to be recorded.
			if(lastEnter == 0 || lastEnter <= H.GetCurrentMillis () - (timeout * 1000)) {
				enterArea();
				inArea = true;
			}
		}
	}
	
	void OnTriggerExit2D(Collider2D other)
	{
		if ((whatLayersToCollideWith.value & 1 << other.gameObject.layer) != 0) {
			exitArea();
			inArea = false;
		}
	}


	public virtual void enterArea() {
		lastEnter = H.GetCurrentMillis ();
	}
	
	public virtual void exitArea() {
		
	}
	
}
