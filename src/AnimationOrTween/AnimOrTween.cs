/*
 * Options for tween playback: which way to play, and what happens to the target object's active
 * state before and after.
 */
namespace AnimationOrTween
{
	/// <summary>
	/// The direction to play the animation in
	/// </summary>
	public enum Direction
	{
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}

	/// <summary>
	/// If the target object is disabled when the tween is at the 'from' state, it can warrant additional actions.
	/// </summary>

	public enum DisableCondition
	{
		/// <summary>
		/// The signs match Direction: -1 pairs with Reverse and 1 with Forward.
		/// </summary>
		DisableAfterReverse = -1,
		DoNotDisable = 0,
		DisableAfterForward = 1,
	}

	public enum EnableCondition
	{
		/// <summary>
		/// Do nothing.
		/// </summary>

		DoNothing = 0,

		/// <summary>
		/// First set the object to be active.
		/// </summary>

		EnableThenPlay = 1,

		/// <summary>
		/// Play even if the game object is disabled.
		/// </summary>

		IgnoreDisabledState = 2,
	}
}
