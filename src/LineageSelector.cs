/*
 * Lets the player pick a lineage by cycling through child objects, showing only the child at the
 * chosen index. Start fills the lineage list and shows Nosferatu, and next and previous wrap
 * around using the child count.
 */
using UnityEngine;

public class LineageSelector : MonoBehaviour {

	public LineageEnum currentLineage;
	[HideInInspector]
	public LineageEnum[] lineages;

	void Start () {
		currentLineage = LineageEnum.Nosferatu;
		lineages = new LineageEnum[]{LineageEnum.Nosferatu, LineageEnum.Magistrav, LineageEnum.Ranjeni, LineageEnum.Equides};
		// The enum's integer value is used as the index into both lineages and the children, so
		// their orders must line up.
		setLineage((int)currentLineage);
	}

	public void setLineage(int index){
		H.print("index: " + index);
		currentLineage = lineages[index];
		for (int i = 0; i < transform.childCount; i++)
		{
			transform.GetChild(i).gameObject.SetActive(false);
		}
		transform.GetChild(index).gameObject.SetActive(true);
	}

	public void changeToNext() {
		var index = (int)currentLineage;
		index++;
		// Wrapping uses childCount, not lineages.Length, e.g. with 4 children, index 4 goes back
		// to 0.
		if(transform.childCount <= index)
			index = 0;
		setLineage(index);
	}

	public void changeToPrevious() {
		var index = (int)currentLineage;
		index--;
		if(index < 0)
			index = transform.childCount-1;
		setLineage(index);
	}

}
