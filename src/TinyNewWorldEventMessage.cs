/// <summary>
/// TinyMessenger message carrying a world event, which also serves as its sender.
/// </summary>
public class TinyNewWorldEventMessage : TinyMessenger.TinyMessageBase
{
    public TinyNewWorldEventMessage(WorldEvent worldEvent) : base(worldEvent)
    {
        WorldEvent = worldEvent;
    }
    public WorldEvent WorldEvent { get; set; }
}
