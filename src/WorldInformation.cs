/*
 * Record of a world information entry: obscured id and item weight plus a category, defaulting to
 * 0 and None.
 */
using CodeStage.AntiCheat.ObscuredTypes;

public class WorldInformation {
    public ObscuredInt Id;
    public ObscuredInt ItemWeight;
    public WorldInformationCategory Category;

    public WorldInformation(int id, int itemWeight = 0, WorldInformationCategory category = WorldInformationCategory.None) {
        Id = id;
        ItemWeight = itemWeight;
        Category = category;
    }
}
