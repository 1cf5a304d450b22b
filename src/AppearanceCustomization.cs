/*
 * Shows one child of this transform at a time as the chosen look, tracked by index. The next and
 * previous methods wrap the index around the child count, then setCustomization hides every child,
 * shows the chosen one and passes it to the overridable doSpecificCustomizations hook.
 */
using UnityEngine;

public class AppearanceCustomization : MonoBehaviour {

	int index;
	void Start () {
	
	}
	 
	public void changeToNext(){
		this.index++;
		// With three children, index 3 wraps back to 0.
		if(this.transform.childCount <= this.index){
			this.index = 0;
		}
		setCustomization (this.index);
	}
	public void changeToPrevious(){
		this.index--;
		if (this.index < 0) {
			this.index = this.transform.childCount - 1;		
		}
		setCustomization (this.index);
	}

	public void setCustomization(int index){
		//turns off the old
		for(int i = 0; i < this.transform.childCount; i++){
			this.transform.GetChild (i).gameObject.SetActive (false);
		}
		//turns on the new
		this.transform.GetChild (index).gameObject.SetActive (true);
		doSpecificCustomizations (this.transform.GetChild (index).gameObject);
	}

	public int getCurrentIndex(){
		return this.index;
	}

	public virtual void doSpecificCustomizations(GameObject gameObject){
	}
	public virtual void doSpecificCustomizationsOnAllChildren(){
		for (int i = 0; i < this.transform.childCount; i++) {
			doSpecificCustomizations(this.transform.GetChild(i).gameObject);			
		}
	}
}
