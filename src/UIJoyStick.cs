using UnityEngine;

/// <summary>
/// The on-screen joystick. While it is pressed, dragging moves the thumb up to radius from the
/// centre, and joyStickPosX and joyStickPosY give the thumb's place from -1 to 1 on each axis.
/// </summary>
public class UIJoyStick : MonoBehaviour
{
	public Transform thumb;
	public UISprite joyStickSprite;
	public string humanSpriteName = "joystick";
	public string vampireSpriteName = "joystick vampire";
	public float radius = 100f;
	[HideInInspector]
	public float joyStickPosX;
	[HideInInspector]
	public float joyStickPosY;
	bool isPressed;

	public bool IsPressed()
	{
		return isPressed;
	}

	public void SetIsPressedFalse()
	{
		isPressed = false;
		joyStickPosX = 0f;
		joyStickPosY = 0f;
		thumb.localPosition = Vector3.zero;
	}

	/// <summary>
	/// A player turned into a vampire gets the vampire joystick.
	/// </summary>
	public void SetJoyStickSprite()
	{
		joyStickSprite.spriteName = Singleton<Character>.Instance.HasWorldEvent(WorldEventId.TurnedIntoVampire) ? vampireSpriteName : humanSpriteName;
	}

	void OnPress(bool isDown)
	{
		if (isDown)
		{
			isPressed = true;
		}
		else
		{
			SetIsPressedFalse();
		}
	}

	void OnDrag(Vector2 delta)
	{
		Vector3 pos = thumb.localPosition + new Vector3(delta.x, delta.y, 0f);
		if (pos.magnitude > radius)
		{
			pos = pos.normalized * radius;
		}
		thumb.localPosition = pos;
		joyStickPosX = pos.x / radius;
		joyStickPosY = pos.y / radius;
	}
}
