/*
 * Area trigger restricted to the PlayerWorld layer, set once the base class's Start has run.
 */
using DigitalRuby.LightningBolt;
using UnityEngine;


public class PlayerInArea : InArea
{
    public PlayerInArea()
    {
    }

    public override void Start()
    {
        base.Start();
        whatLayersToCollideWith = LayerMask.NameToLayer("PlayerWorld");
    }
}
