/*
 * A data holder for one monster's damage range, health, armour and resistances by kind, all stored
 * as Anti-Cheat Toolkit ObscuredInt values. The constructor sets only the id and name; every stat
 * keeps its default until it is assigned.
 */
using UnityEngine;

using CodeStage.AntiCheat.ObscuredTypes;

public class Monster 
{ 
    public ObscuredInt minDamage;
    public ObscuredInt maxDamage;

    public ObscuredInt maxHealth;
    public ObscuredInt armor;

    public ObscuredInt BluntResistance;
    public ObscuredInt PiercingResistance;
    public ObscuredInt SlashingResistance;

    public ObscuredInt MagicResistance;
    public ObscuredInt DarkResistance;
    public ObscuredInt FireResistance;
    public ObscuredInt LightningResistance;
    public ObscuredInt SpecialResistance;

    public ObscuredInt PoisonResistance;
    public ObscuredInt BleedResistance;

    public string Name { get; set; }

    public int Id { get; set; }

    public Monster(int id, string name)
    {
        Name = name;
        Id = id;
    }
}
