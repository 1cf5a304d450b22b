/*
 * A tenth of a second after Start, sets the attached TweenPosition to run from the current local
 * position to one offset by x and y.
 */
using UnityEngine;

public class PotionArrow : MonoBehaviour {

	public int x;
	public int y;

	void Start () 
	{
		Invoke("DoTween", 0.1f);
	}
	
	void DoTween()
	{
		TweenPosition tweenPosition = GetComponent<TweenPosition>();
		tweenPosition.from = transform.localPosition;
		tweenPosition.to = new Vector3(transform.localPosition.x + x, transform.localPosition.y + y, transform.localPosition.z);
	}
}
