/// <summary>
/// Saved world-information entry whose ObscuredInt id is kept as a plain int.
/// </summary>
public class PersistenceWorldInformation
{
    public PersistenceWorldInformation()
    {
    }

    public PersistenceWorldInformation (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt id)
    {
        Id = id;
    }

    public int Id { get; set; }
}
