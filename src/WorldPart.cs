/// <summary>
/// A named world region identified by a WorldPartId.
/// </summary>
public class WorldPart {

    public WorldPart(WorldPartId id, string name)
    {
        Name = name;
        Id = id;
    }

    public WorldPartId Id { get; set; }
    public string Name { get; set; }
}
