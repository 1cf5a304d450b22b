/*
 * Player area that sets the shared rain effect on the RainPrefab2D object to rainIntensity on
 * entry and to zero on exit; that object must exist when Start runs.
 */
using DigitalRuby.RainMaker;
using UnityEngine;

public class RainArea : PlayerInArea
{
    RainScript2D rain;
    public float rainIntensity = 0.3f;
    public RainArea()
    {
    }

    public override void Start()
    {
        base.Start();
        rain = GameObject.Find("RainPrefab2D").GetComponent<RainScript2D>();
        timeout = 20;
    }
    public override void enterArea()
    {
        base.enterArea();
        rain.RainIntensity = rainIntensity;
    }

    public override void exitArea()
    {
        base.exitArea();
        rain.RainIntensity = 0;
    }
}
