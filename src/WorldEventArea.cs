/// <summary>
/// On entering, records the configured world event with its configured status, unless the character
/// already has that event with any status.
/// </summary>
public class WorldEventArea : AreaInteractable
{
    public WorldEventId WorldEventIdToGet;
    public WorldEventStatus WorldEventStatus;

    public override void OnEnter()
    {
        if (!Singleton<Character>.Instance.HasWorldEvent(WorldEventIdToGet))
        {
            Singleton<Character>.Instance.AddEvent(new WorldEvent(WorldEventIdToGet, this.WorldEventStatus));
        }
    }
}
