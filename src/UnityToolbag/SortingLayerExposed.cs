/*
 * Declares an empty PropertyAttribute subclass for sorting-layer string fields and an empty
 * component; neither has behaviour here.
 */
using UnityEngine;

namespace UnityToolbag
{
	/// <summary>
	/// Attribute used to make a string value be shown as a pop up 
	/// to select sorting layer names as defined in Tags & Layers
	/// </summary>
	public class SortingLayerAttribute : PropertyAttribute { }

	[AddComponentMenu("UnityToolbag/Sorting Layer Exposed")]
	public class SortingLayerExposed : MonoBehaviour
	{
	}
}
