/// <summary>
/// Save record for one item: its id, its inventory slot, and the equipment slot that
/// CharacterEquipment reports for it when the record is built.
/// </summary>
public class PersistenceItem
{
    public int Id { get; set; }
    public int InventorySlotPlace { get; set; }
    public int  equipiedSlot { get; set; }

    public PersistenceItem()
    {
        
    }

    public PersistenceItem(Item item)
    {
        Id = item.ID;
        InventorySlotPlace = item.InventorySlotPlace;
        equipiedSlot = (int)Singleton<CharacterEquipment>.Instance.GetSlotEquipedTo(item);
    }
}
