/*
 * Scales the sprite uniformly on Awake so that its width fills the main orthographic camera's
 * visible world width.
 */
using UnityEngine;

public class Resizer : MonoBehaviour {

	void Awake() {
		var sp = GetComponent<SpriteRenderer>();
		if(sp != null) {
		  	float worldScreenHeight = Camera.main.orthographicSize * 2f;
		  	float worldScreenWidth = (worldScreenHeight / Screen.height) * Screen.width;
	     	float scale = worldScreenWidth / sp.sprite.bounds.size.x;
	     	transform.localScale = new Vector3(scale,scale,1);	     
	    }
  	}

}
