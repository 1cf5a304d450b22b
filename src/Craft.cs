/*
 * One running craft: finish time in UTC ticks, item id and slot index.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class Craft {

    public ObscuredLong FinishTime {
        get; set;
    }

    public ObscuredInt ItemId {
        get; set;
    }

    public ObscuredInt Index {
        get; set;
    }
}
