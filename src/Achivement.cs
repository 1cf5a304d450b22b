/*
 * Plain data record for one achievement; both ids are ObscuredInt, so their values are kept masked
 * in memory.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class Achivement
{
    public ObscuredInt Id { set; get; }
    public ObscuredInt WorldInformationId { set; get; }
    public AchivementType Type { set; get; }
    public string Name { set; get; }
    public string Description { set; get; }
}
