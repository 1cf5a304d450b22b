// Stand-in for NGUI's UIDragDropItem and the part of UICamera it needs. A drag is the messages
// "OnDragStart" (a clone of the item follows the pointer) and "OnDragEnd" on the item: the object
// in UICamera.hoveredObject then gets "OnDrop" with the clone, and the clone is released.
using UnityEngine;

public class UICamera : MonoBehaviour
{
	public static GameObject hoveredObject;
}

public class UIDragDropItem : MonoBehaviour
{
	protected GameObject clone;

	protected virtual void OnPress(bool isDown) { }

	protected void OnDragStart() { StartDragging(); }

	public virtual void StartDragging()
	{
		clone = NGUITools.AddChild(transform.parent.gameObject, gameObject);
		clone.transform.position = transform.position;
	}

	protected void OnDragEnd()
	{
		if (clone == null) return;
		GameObject surface = UICamera.hoveredObject;
		if (surface != null) surface.SendMessage("OnDrop", clone, SendMessageOptions.DontRequireReceiver);
		UIDragDropItem item = clone.GetComponent<UIDragDropItem>();
		clone = null;
		item.OnDragDropRelease(surface);
	}

	// The released clone goes away.
	protected virtual void OnDragDropRelease(GameObject surface) { NGUITools.Destroy(gameObject); }
}
