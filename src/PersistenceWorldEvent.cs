/// <summary>
/// Saved world event with an id and a status. The ObscuredInt id is kept as a plain int.
/// </summary>
public class PersistenceWorldEvent
{
    public PersistenceWorldEvent()
    {
    }

    public PersistenceWorldEvent (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt id, WorldEventStatus status)
    {
        Id = id;
        Status = status;
    }

    public int Id { get; set; }

    public WorldEventStatus Status;
}
