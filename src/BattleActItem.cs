/*
 * Wraps a BattleAct with an ID taken from a shared static counter, so IDs start at 1 and rise with
 * each instance.
 */
using UnityEngine;

public class BattleActItem  {
    public BattleAct act;
    public int actItemID;
    public static int actItemsIDCount;
    public BattleActItem(BattleAct act)
    {
        this.act = act;
        actItemID = ++actItemsIDCount;
    }
}
