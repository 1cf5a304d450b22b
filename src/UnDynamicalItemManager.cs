/*
 * Returns a new list of items that is always empty.
 */
using System.Collections.Generic;
using UnityEngine;

public class UnDynamicalItemManager {
    public static List<Item> GetItems() {
        var items = new List<Item>();

        return items; 
    }
}
