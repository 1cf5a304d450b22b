/*
 * Contract for objects a blend brush paints, with begin, per-stroke paint and end hooks.
 */
using UnityEngine;

namespace Ferr
{
	public interface IBlendPaintable
	{
		bool OverridePainting { get; }
		void OnPaint(Vector3 aBrushPoint, float aBrushSize, float aBrushStrength, Color aColor);
		bool OnSetPaintObject();
		void OnBeginPaint();
		void OnEndPaint();
	}
}
