/*
 * Saved state of one store: its id, last level and quest change values, and its items.
 */
using System.Collections.Generic;
public class PersistenceStore
{
	public int storeId;
	public int lastLevelChange;
	public int lastQuestChange;
	public List<PersistenceItem> items = new List<PersistenceItem>();

	public PersistenceStore ()
	{
	}
}
