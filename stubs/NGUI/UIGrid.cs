// Stand-in for NGUI's UIGrid and UITable: Reposition lays out the active children by their order.
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
	public int maxPerLine;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public bool repositionNow;

	public List<Transform> GetChildList()
	{
		List<Transform> list = new List<Transform>();
		foreach (Transform t in transform)
		{
			if (t.gameObject.activeSelf) list.Add(t);
		}
		return list;
	}

	public Transform GetChild(int index)
	{
		List<Transform> list = GetChildList();
		return index < list.Count ? list[index] : null;
	}

	void Start() { Reposition(); }

	void Update()
	{
		if (repositionNow)
		{
			repositionNow = false;
			Reposition();
		}
	}

	// Fills a line of maxPerLine cells (0: one line), then starts the next one below it.
	public void Reposition()
	{
		List<Transform> list = GetChildList();
		for (int i = 0; i < list.Count; ++i)
		{
			int x = maxPerLine > 0 ? i % maxPerLine : i, y = maxPerLine > 0 ? i / maxPerLine : 0;
			float z = list[i].localPosition.z;
			list[i].localPosition = new Vector3(cellWidth * x, -cellHeight * y, z);
		}
	}
}

public class UITable : MonoBehaviour
{
	void Start() { Reposition(); }

	// Stacks the active children downwards, each as tall as its widgets.
	public void Reposition()
	{
		float y = 0f;
		foreach (Transform t in transform)
		{
			if (!t.gameObject.activeSelf) continue;
			Bounds b = NGUIMath.CalculateRelativeWidgetBounds(t);
			t.localPosition = new Vector3(t.localPosition.x, y - b.max.y, t.localPosition.z);
			y -= b.size.y;
		}
	}
}
