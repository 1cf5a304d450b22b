// Stand-in for NGUI's NGUITools and NGUIMath (the helpers that src/ calls).
using UnityEngine;

public static class NGUITools
{
	// An instance of prefab placed at parent's origin.
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = Object.Instantiate(prefab, parent.transform, false);
		go.transform.localPosition = Vector3.zero;
		go.layer = parent.layer;
		return go;
	}

	// Takes a GameObject out of its parent at once; it is destroyed at the end of the frame.
	public static void Destroy(Object obj)
	{
		if (obj == null) return;
		if (obj is GameObject) ((GameObject)obj).transform.parent = null;
		Object.Destroy(obj);
	}

	public static void DestroyChildren(Transform t)
	{
		for (int i = t.childCount - 1; i >= 0; --i)
		{
			Destroy(t.GetChild(i).gameObject);
		}
	}
}

public static class NGUIMath
{
	// The box around the active widgets under root (their width and height about their position), in root's space.
	public static Bounds CalculateRelativeWidgetBounds(Transform root)
	{
		float l = 0f, r = 0f, b = 0f, t = 0f;
		bool any = false;
		foreach (UIWidget w in root.GetComponentsInChildren<UIWidget>())
		{
			Vector3 p = Vector3.zero;
			for (Transform c = w.transform; c != root; c = c.parent)
			{
				p += c.localPosition;
			}
			float hw = w.width * 0.5f, hh = w.height * 0.5f;
			l = any ? Mathf.Min(l, p.x - hw) : p.x - hw;
			r = any ? Mathf.Max(r, p.x + hw) : p.x + hw;
			b = any ? Mathf.Min(b, p.y - hh) : p.y - hh;
			t = any ? Mathf.Max(t, p.y + hh) : p.y + hh;
			any = true;
		}
		return new Bounds(new Vector3((l + r) * 0.5f, (b + t) * 0.5f, 0f), new Vector3(r - l, t - b, 0f));
	}

	// Puts t over target.
	public static void OverlayPosition(Transform t, Transform target) { t.position = target.position; }
}
