/*
 * Maps a target level to the total XP needed to reach it: fixed values up to level five, then a
 * quadratic in level minus two, with an extra term from level 18.
 */
using UnityEngine;
using System;

public class CharacterXpHandler : MonoBehaviour {

    public static int GetXpRequiredToReachLevel(int levelToReach) {
        switch (levelToReach)
        {
            case 0: return 0;
            case 1: return 0;
            case 2: return 10;
            case 3: return 50;
            case 4: return 110;
            case 5: return 210;
        }
        // Level 6 gives x=4 and 20*16+20=340; level 18 adds (18-17)*16*50, giving
        // 5120+800+80=6000.
        int x = levelToReach - 2;
        if (levelToReach < 18)
        {
            return Round(20 * x * x + 5 * x, 5);
        } else
        {
            return Round(20 * x * x +  (levelToReach-17)*x*50 + 5 * x, 5);
        }
    }

    public static int Round(decimal source, decimal modulus) {
        return (int)(Math.Round(source / modulus) * modulus);
    }
}
