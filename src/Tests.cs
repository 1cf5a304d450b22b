/*
 * Five seconds after Start, runs a loot test for enemy levels 1 to 9. For each level it asks
 * LootManager for loot 10,000 times from one BEAST_02 enemy and logs how often the result held
 * one, two or three items.
 */
using System.Collections.Generic;
using UnityEngine;

public class Tests : MonoBehaviour 
{
	void Start () 
	{
		Invoke("StartTests", 5);
	}


	void StartTests ()
	{
		DoLootTest();
	}

    public void DoLootTest()
    {
        TestLoot(1);
        TestLoot(2);
        TestLoot(3);
        TestLoot(4);
        TestLoot(5);
        TestLoot(6);
        TestLoot(7);
        TestLoot(8);
        TestLoot(9);
    }
    void TestLoot(int level)
    {
        List<EnemyData> enemies = new List<EnemyData>();
        enemies.Add(new EnemyData() { Level = level, enemyId=(int)EnemyEnum.BEAST_02 });

        int loot1 = 0;
        int loot2 = 0;
        int loot3 = 0;

        int loopCount = 10000;
        for (int i = 0; i < loopCount; i++)
        {
            var result = LootManager.Instance.GetLoot(enemies);
            if (result.Count == 1)
            {
                loot1++;
            }
            if (result.Count == 2)
            {
                loot2++;
            }
            if (result.Count == 3)
            {
                loot3++;
            }
        }

        Debug.Log("Result loot test for level " + level);

        // Each share is a fraction of 10,000 runs, so 2,500 one-item results logs 0.25. Results
        // with zero or more than three items are not counted, so the three shares can add up to
        // less than 1.
        Debug.Log("1: " + ((float)loot1 / (float)loopCount));
        Debug.Log("2: " + ((float)loot2 / (float)loopCount));
        Debug.Log("3: " + ((float)loot3 / (float)loopCount));


    }



}
