/*
 * A singleton holding the master item list and handing out copies of it. SetUpItemRepository loads
 * persisted items, appends those from UnDynamicalItemManager and sorts by ItemLevel, replacing the
 * previous list; until it runs, lookups find nothing. Lookups by name or ID return a clone of the
 * first match, or null. GetItems and GetRandomItem filter by name, item type and, for hand-held
 * items, the hand used.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class ItemRepository : Singleton<ItemRepository>
{
		List<Item> originalItems = new List<Item>();

		public ItemRepository()
		{
		}

		public void SetUpItemRepository()
		{
			originalItems = ItemsPersistance.LoadItems();     
			originalItems.AddRange(UnDynamicalItemManager.GetItems());
			// The sort is by ItemLevel alone, and List.Sort is unstable, so the order among items
			// of the same level is arbitrary. That order decides which item FirstOrDefault and the
			// ID grouping pick.
			originalItems.Sort((x1, x2) => ((int)x1.ItemLevel).CompareTo((int)x2.ItemLevel));
		}

		public Item GetItem(string name)
		{
            // Exact, case-sensitive name match; the caller gets its own clone.
            Item i = originalItems.FirstOrDefault(x => x.Name == name);
            return i == null ? null : (Item)i.Clone();
		}

        public Item GetItem(int id)
        {
            Item i = originalItems.FirstOrDefault(x => x.ID == id);
            return i == null ? null : (Item)i.Clone();
        }

		public List<Item> GetItems(ItemsFilter filter = null)
		{
			if (filter == null)
			{
				return originalItems;
			}

			IEnumerable<Item> items = null;

			if (!string.IsNullOrEmpty(filter.Name))
			{
				items  = originalItems.Where(x => x.Name == filter.Name);
			}

			if (filter.ItemType != PrimaryType.None)
			{
				items = originalItems.Where(x => x.PrimaryType == filter.ItemType);
				items = filterForHeldInHand(items, filter);
			}
			else if (items == null)
			{
				items = originalItems; 
			}
            // Items with the same ID collapse to the first in level order; the survivors go
            // through CloneItemCollection.
            var grouped = items.GroupBy(x => x.ID);
            return  grouped.Select(x => x.First()).ToList().CloneItemCollection();
		}

		internal List<Item> GetAllItems()
		{
			var items = new List<Item>();
			foreach (var item in originalItems)
			{
				items.Add((Item)item.Clone());
			}
			return items;
		}

		public Item GetRandomItem(ItemsFilter filter = null, Item currentItem = null)
		{
            IEnumerable<Item> items = null;

            if (filter == null)
            {
                items = originalItems;
            }
            else
            {

                if (!string.IsNullOrEmpty(filter.Name))
                {
                    items = originalItems.Where(x => x.Name == filter.Name);
                }

                if (filter.ItemType != PrimaryType.None)
                {
                    items = originalItems.Where(x => x.PrimaryType == filter.ItemType);
                    items = filterForHeldInHand(items, filter);
                }
                else if (items == null)
                {
                    items = originalItems;
                }
            }

			// With fewer than two candidates the only item is returned without excluding
			// currentItem; with none, null.
			if (items.Count() < 2)
            {
                Item i = items.FirstOrDefault();
                return i == null ? null : (Item)i.Clone();
            }

            if (currentItem != null)
            {
                items = items.Except(new [] { currentItem });
            }
			// Random.Range with int arguments excludes the upper bound, so every index from 0 to
			// Count − 1 can be chosen.
			return (Item)items.ElementAt(UnityEngine.Random.Range(0, items.Count())).Clone();
		}

        /// <summary>
        /// Affects only HandHeld filters. Left keeps items held Left or Both, Right keeps Right or
        /// Both, and any other InHand value keeps all. The casts require every HandHeld-typed item
        /// to be a HandHeld instance.
        /// </summary>
        IEnumerable<Item> filterForHeldInHand(IEnumerable<Item> items, ItemsFilter filter)
        {
            if (filter.ItemType != PrimaryType.HandHeld)
            {
                return items;
            }

            if (filter.InHand == HeldInHand.Left)
            {
                items = items.Where(x => ((HandHeld)x).heldInHand == HeldInHand.Left || ((HandHeld)x).heldInHand == HeldInHand.Both);
            } 
            else if (filter.InHand == HeldInHand.Right)
            {
                items = items.Where(x => ((HandHeld)x).heldInHand == HeldInHand.Right || ((HandHeld)x).heldInHand == HeldInHand.Both);
            }
            return items;
        }
}
