/*
 * Holds one HUD message's text and type, plus xp and gold numbers.
 */
using UnityEngine;

public class HudMessage
{
	public HudMessage ()
	{
	}

	public string Message {
		get;
		set;
	}

	public HudMessageType MessageType {
		get;
		set;
	}

	public int xpData {
		get;
		set;
	}

	public int goldData {
		get;
		set;
	}
}
