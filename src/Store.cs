/*
 * A shop's stock together with the level and the finished-quest-segment count recorded at its last
 * stock change.
 */
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

public class Store {
    public ObscuredInt lastLevelChange;
    public ObscuredInt lastQuestChange;
    public WorldObjectId Id;
    public List<Item> items = new List<Item>();

    /// <summary>
    /// Returns true when level gain or quest gain since the last change reaches the area's
    /// threshold; for example, last level 3, current level 5 and threshold 2 give true. On true,
    /// both counters are reset to the current values, so the call has side effects.
    /// </summary>
    internal bool NeedsItemRefresh(ShopArea area) {
        var numberOfFinishedQuests = Singleton<QuestManager>.Instance.GetNumberOfFinishedQuestsSegments();
        if ((Singleton<Character>.Instance.Level - lastLevelChange) >= area.GetStoreChangeLevel() || (numberOfFinishedQuests - lastQuestChange) >= area.GetStoreChangeQuest()) {
            lastLevelChange = Singleton<Character>.Instance.Level;
            lastQuestChange = Singleton<QuestManager>.Instance.GetNumberOfFinishedQuestsSegments();
            return true;
        }
        return false;
    }
}
