/*
 * Pairs a world event's id, held as an obscured int, with its status.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class WorldEvent {
    public ObscuredInt Id {
        get; set;
    }

    public WorldEventStatus Status;

    public WorldEvent(WorldEventId id, WorldEventStatus status) {
        Id = (int)id;
        Status = status;
    }
}
