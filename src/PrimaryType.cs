/// <summary>
/// Main item category, by armor slot, hand-held or usable; None is 0.
/// </summary>
public enum PrimaryType
{
   None,
   ChestArmor,
   LegArmor,
   FeetArmor,
   BackArmor,
   HandHeld,
   Ring,
   Necklace,
   HeadArmor,
   GloveArmor,
   UsableItem
}
