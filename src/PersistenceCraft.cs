/*
 * Save record for one craft: it copies the craft's finish time, item id and index. The empty
 * constructor leaves all three at zero so they can be filled in one property at a time.
 */
using CodeStage.AntiCheat.ObscuredTypes;

public class PersistenceCraft
{
    public long FinishTime { get; set; }
    public int ItemId { get; set; }
    public int Index { get; set; }

    public PersistenceCraft()
    {
        
    }

    public PersistenceCraft(Craft craft)
    {
        FinishTime = craft.FinishTime;
        ItemId = craft.ItemId;
        Index = craft.Index;
    }
}
