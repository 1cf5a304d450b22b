/*
 * Marks a 150-unit square world cell centred where this object stood at Init. It tests whether
 * points lie in the cell and draws it as a translucent gizmo cube.
 */
using UnityEngine;

public class DrawWorldPart : MonoBehaviour 
{
	
	private Rect rect;
	
	private int size = 150;
	public int x;
	public int y;
	
	public bool ShouldContainGameObject(Vector2 pos)
	{
		return rect.Contains(pos);
	}
	
	public void Init (int x, int y) 
	{
		this.x = x;
		this.y = y;
		
		rect = new Rect(new Vector2(this.transform.position.x - size/2, this.transform.position.y - size/2), new Vector3(size, size, size));
	}
	
	void OnDrawGizmos () 
	{
		if(WorldSceneCreation.ShowDrawAllTheTime){
			DrawGizmo();
		}
	}
	
	void OnDrawGizmosSelected () {
		DrawGizmo();
	}

	private void DrawGizmo ()
	{
		// Cells where x and y are both even or both odd are red and the rest are green, so
		// neighbouring cells alternate.
		if( (x % 2 == 0 && y % 2 == 0) ||(x % 2 == 1 && y % 2 == 1))
		{
			Gizmos.color = new Color(1f, 0, 0, 0.25f);
		}
		else
		{
			Gizmos.color = new Color(0, 1f, 0, 0.25f);
		}
		Gizmos.DrawCube (this.transform.position, new Vector3 (size, size, size));
	}

}
