// Stand-in for NGUI's UIScrollView and SpringPanel. Nothing is dragged here; SpringPanel eases its object to a position.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
	public bool isDragging { get { return false; } }

	public void ResetPosition() { }
}

public class SpringPanel : MonoBehaviour
{
	public Vector3 target;
	public float strength = 10f;

	public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
	{
		SpringPanel sp = go.GetComponent<SpringPanel>();
		if (sp == null) sp = go.AddComponent<SpringPanel>();
		sp.target = pos;
		sp.strength = strength;
		sp.enabled = true;
		return sp;
	}

	void Update()
	{
		transform.localPosition = Vector3.Lerp(transform.localPosition, target, Mathf.Clamp01(strength * Time.deltaTime));
		if (Vector3.Distance(transform.localPosition, target) < 0.01f)
		{
			transform.localPosition = target;
			enabled = false;
		}
	}
}
