/*
 * Tracks the current world part and a list of unlocked parts; WorldPartId.None is current and
 * unlocked from construction.
 */
using System.Collections.Generic;
using UnityEngine;

public class WorldPlaceVisitManager : Singleton<WorldPlaceVisitManager> {
    List<WorldPartId> UnlockedAreas = new List<WorldPartId>();

    public WorldPlaceVisitManager() {
        CurrentWorldPart = WorldPartId.None;
        UnlockWorldPart(CurrentWorldPart);
    }

    public WorldPartId CurrentWorldPart {
        get;
        private set;
    }

    public void ArriveAtWorldPart(WorldPartId areaIdArrivedTo) {
        CurrentWorldPart = areaIdArrivedTo;
    }

    public bool IsWorldpartUnlocked(WorldPartId id) {
        if (UnlockedAreas.Contains(id)) {
            return true;
        }
        else {
            return false;
        }
    }

    /// <summary>
    /// The Contains check keeps the list duplicate-free, so unlocking twice is harmless; arriving
    /// at a part does not unlock it.
    /// </summary>
    public void UnlockWorldPart(WorldPartId id) {
        if (!UnlockedAreas.Contains(id)) {
            UnlockedAreas.Add(id);
        }
    }

}
