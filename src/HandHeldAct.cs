/*
 * Wraps an attack made with a held item or a bare hand, recording the item, its action and which
 * hand holds it.
 */
using UnityEngine;

public class HandHeldAct : BattleAct
{
    /// <summary>
    /// When false, the act strikes in place instead of running to the enemy first; Backstab relies
    /// on this.
    /// </summary>
    public bool move = true;

    /// <summary>
    /// This constructor does not run the parameterless one, so it does not set FocusCost or
    /// IsHandHeldAction.
    /// </summary>
    public HandHeldAct(HandHeld handHeld, HandHeldAction handHeldAction, HeldInHand inHand)
    {
        this.handHeld = handHeld;
        this.handHeldAction = handHeldAction;
        this.inHand = inHand;
    }

    public HandHeldAct()
    {
        this.FocusCost = 0;
        this.IsHandHeldAction = true;
    }

    public int getHandHeldActDamage(PlayerController playerController)
    {
        return playerController.PlayerData.getHandHeldDamage(this.handHeld, this.handHeldAction);
    }
}
