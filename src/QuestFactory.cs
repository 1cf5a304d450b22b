/*
 * Builds the game's whole quest list in one static call. Each quest is made of segments, and each
 * segment holds one or more parts. The parts come from private helpers that build a typed part and
 * then set its gold and experience rewards. CreateQuests fills every quest, appends the quests to
 * a list in a fixed order and, only inside the Unity editor, checks that quest ids and part ids
 * are not repeated before returning the list. The helpers take experience before gold, but
 * SetGoldAndXp is called with gold first, so a caller's positional reward numbers go in as xp,
 * then gold.
 */
using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Has no fields and keeps no state. Each call to CreateQuests builds new Quest, QuestSegment and
/// part objects, so two callers never share the same instances.
/// </summary>
public class QuestFactory
{

    public static List<Quest> CreateQuests()
    {
        // Quests are appended at scattered points below, so the position of each Add call, not
        // where the quest is built, decides its place in this list.
        var quests = new List<Quest>();
        
        //Create quest and add segments with parts
        var q1 = new Quest(QuestId.Thirst, "The First Recruit");
        // Among the quests built here, this flag is set only on q1. The later quests keep whatever
        // default Quest gives it.
        q1.HideQuestionMark = true;
        var q1S1 = new QuestSegment();
        // Has no reward arguments, so the helper passes 0 gold and 0 xp to SetGoldAndXp.
        q1S1.parts.Add(GetTalkQuestPart(100, "Talk to Captain Angmar", WorldObjectId.CaptainAngmar));
        
        var q1S2 = new QuestSegment();
        // Uses the single-id kill overload: CaptainAngmar is wrapped into a one-item list, and it
        // survives the NoneImportant filter, so the part keeps one talk-after-fight target.
        q1S2.parts.Add(GetKillQuestPart(101, "Talk to Captain Angmar", EnemyEnum.STARTINGRAT, 1, WorldObjectId.CaptainAngmar));
        
        var q1S3 = new QuestSegment();
        q1S3.parts.Add(GetTalkQuestPart(102, "Follow the road outside the Village, past the weapon stand, and find Sava Savanovic. He can heal you.", WorldObjectId.FirstSava));
        
        var q1S4 = new QuestSegment();
        // TalkAfterFightWith is left out, so it defaults to NoneImportant, which the list overload
        // filters away, leaving WorldObjectWillTalkAfterFight empty.
        q1S4.parts.Add(GetKillQuestPart(103, "Go west from Sava and find the mushrooms. Interact with them to bring forth the beast to kill", EnemyEnum.BEAST_SAVAQUEST, 1));
        
        var q1S5 = new QuestSegment();
        // The positional 15 fills xpGain, the first reward parameter, so this part gives 15 xp and
        // 0 gold.
        q1S5.parts.Add(GetTalkQuestPart(104, "Return to Sava and tell him you killed the beast guarding the mushrooms", WorldObjectId.FirstSava, 15));
        
        var q1S6 = new QuestSegment();
        q1S6.parts.Add(GetTalkQuestPart(105, "Report back to Captain Angmar at the gates", WorldObjectId.CaptainAngmar));
        
        q1.AddQuestSegment(q1S1);
        q1.AddQuestSegment(q1S2);
        q1.AddQuestSegment(q1S3);
        q1.AddQuestSegment(q1S4);
        q1.AddQuestSegment(q1S5);
        q1.AddQuestSegment(q1S6);
        
        
        //Create quest and add steps with parts
        var q2 = new Quest(QuestId.PackageForGrandma, "The Package");
        
        var q2S1 = new QuestSegment();
        // This segment is flagged CanOnlyDoOnePart and holds two alternative delivery parts, each
        // with its own reward.
        q2S1.CanOnlyDoOnePart = true;
        // The positional arguments 0 and 20 map to xp 0 and gold 20, and the helper then calls
        // SetGoldAndXp(20, 0).
        q2S1.parts.Add(GetTalkQuestPart(150, "Follow the road out of the village and deliver the package to one of the guards past Savas house.", WorldObjectId.PackageGuard, 0, 20));
        // Gives 8 xp and 10 gold, compared with 0 xp and 20 gold for the other choice in this
        // segment.
        q2S1.parts.Add(GetTalkQuestPart(151, "Give the package to Deputy Maria.", WorldObjectId.DeputyMaria, 8 , 10));
        
        q2.AddQuestSegment(q2S1);
        // q2 is the first quest in the returned list.
        quests.Add(q2);
        
        
        //Create quest and add steps with parts
        var q3 = new Quest(QuestId.KillingSolidersOutsideVampireVillage, "Clearing the fields");
        
        var q3S1 = new QuestSegment();
        var q3S2 = new QuestSegment();
        // amountToKill is 2, and with no talker given the part gets an empty talk-after-fight
        // list.
        q3S1.parts.Add(GetKillQuestPart(152, "Kill 2 Crazy Farmers. They are more common at farm in south. Follow the road.", EnemyEnum.HUNGRY_PEASANT_01, 2));
        // The reward is 15 xp and 20 gold.
        q3S2.parts.Add(GetTalkQuestPart(153, "Return to deputy Maria", WorldObjectId.DeputyMaria, 15, 20));
        
        q3.AddQuestSegment(q3S1);
        q3.AddQuestSegment(q3S2);
        
        quests.Add(q3);
        
        
        
        //Create quest and add steps with parts
        var q4 = new Quest(QuestId.FindTheBooze, "Find the booze");
        
        var q4S1 = new QuestSegment();
        var q4S2 = new QuestSegment();
        // The explicit 0 is the same as the xpGain default, so this part gives no reward.
        q4S1.parts.Add(GetTalkQuestPart(154, "Find the booze stash belonging to Old Man Gorvenal", WorldObjectId.OldManGorvenalBoozeStash, 0));
        q4S2.parts.Add(GetTalkQuestPart(155, "Return to Old Man Gorvenal", WorldObjectId.OldManGorvenal, 10, 20));
        q4.AddQuestSegment(q4S1);
        q4.AddQuestSegment(q4S2);
        
        quests.Add(q4);
        
        
        var q1AvanS1 = new QuestSegment();
        var q1AvanS2 = new QuestSegment();
        var q1AvanS3 = new QuestSegment(); 
        var q1AvanS4 = new QuestSegment();
        var q1AvanS5 = new QuestSegment();
        var q1AvanS6 = new QuestSegment();
        var q1AvanS7 = new QuestSegment();
        var q1AvanS8 = new QuestSegment();
        var q1AvanS9 = new QuestSegment();
        var q1AvanS10 = new QuestSegment();
        var q1AvanS11 = new QuestSegment();
        var q1AvanS12 = new QuestSegment();
        var q1AvanS13 = new QuestSegment();
        var q1AvanS14 = new QuestSegment();
        var q1AvanS15 = new QuestSegment();
        var q1AvanS16 = new QuestSegment();
        var q1AvanS17 = new QuestSegment();
        var q1AvanS18 = new QuestSegment();
        var q1AvanS19 = new QuestSegment();
        var q1AvanS20 = new QuestSegment();
        var q1AvanS21 = new QuestSegment();
        var q1AvanS22 = new QuestSegment();
        var q1AvanS23 = new QuestSegment();
        var q1AvanS24 = new QuestSegment();
        var q1AvanS25 = new QuestSegment();
        var q1AvanS26 = new QuestSegment();
        var q1AvanS27 = new QuestSegment();
        var q1AvanS28 = new QuestSegment();
        var q1AvanS29 = new QuestSegment();
        var q1AvanS30 = new QuestSegment();
        var q1AvanS31 = new QuestSegment();
        var q1AvanS32 = new QuestSegment();
        var q1AvanS33 = new QuestSegment();
        var q1AvanS34 = new QuestSegment();
        var q1AvanS35 = new QuestSegment();
        
        // The first of these parts has id 110. The Avan chain uses ids 110 to 147, which does not
        // clash with q1's earlier ids 100 to 105.
        q1AvanS1.parts.Add(GetTalkQuestPart(110, "Drink water from well", WorldObjectId.BecomeVampireWell));
        q1AvanS2.parts.Add(GetTalkQuestPart(111, "Find source of scent", WorldObjectId.FirstBloodBody));
        // A travel part keyed on a WorldPartId instead of a world object. No reward is given, so
        // it gets 0 gold and 0 xp.
        q1AvanS3.parts.Add(GetTravelToQuestPart(112, "Travel to Avan", WorldPartId.Avan));
        q1AvanS4.parts.Add(GetTalkQuestPart(113, "Find information about The Witchmasters army passing by Avan. Find the right person to talk to.", WorldObjectId.SecondInCommandArchil, 20));
        q1AvanS5.QuestTextTop = "Walk straight from the fire in center of Avan in each direction and find fires to lit.";
        q1AvanS5.parts.Add(GetTalkQuestPart(114, "Light North Fire", WorldObjectId.AvanFireNorth, 15));
        q1AvanS5.parts.Add(GetTalkQuestPart(115, "Light West Fire", WorldObjectId.AvanFireWest, 15));
        q1AvanS5.parts.Add(GetTalkQuestPart(116, "Light South Fire", WorldObjectId.AvanFireSouth, 15));
        q1AvanS5.parts.Add(GetTalkQuestPart(117, "Light East Fire", WorldObjectId.AvanFireEast, 15));
        
        // The reward is 0 xp and 30 gold.
        q1AvanS6.parts.Add(GetTalkQuestPart(118, "Talk to Second-In-Command-Archil again", WorldObjectId.SecondInCommandArchil, 0, 30));
        q1AvanS7.parts.Add(GetTalkQuestPart(119, "Follow the road to the south-east and find out why the wagon is late", WorldObjectId.AvanLostWagon));
        q1AvanS8.parts.Add(GetTravelToQuestPart(120, "Follow the blood trace", WorldPartId.WestwoodFarm));
        // The kill part names WestwoodFarmWagonAttacker as the talk-after-fight target for its
        // single kill.
        q1AvanS9.parts.Add(GetKillQuestPart(121, "Find the person responsible for the wagon attack", EnemyEnum.HOODEDFIGURE_WESTWOODFARM, 1, WorldObjectId.WestwoodFarmWagonAttacker));
        // The positional rewards mean 60 xp and 70 gold.
        q1AvanS10.parts.Add(GetTalkQuestPart(122, "Report back to Second In Command Archil in Avan", WorldObjectId.SecondInCommandArchil, 60, 70));
        q1AvanS11.parts.Add(GetTalkQuestPart(123, "Talk to Vaso at the center of the village", WorldObjectId.Vaso));
        q1AvanS12.parts.Add(GetTalkQuestPart(124, "Talk to Tsisana The Potion Maker and get the potion that will make you stronger. She owns the potion store", WorldObjectId.TsisanaThePotionMaker));
        // The positional arguments map to requeiredItemWeight 0, requeiredCount 3 and xpGain 50,
        // with gold 0. This segment also holds the pillar part on the next line.
        q1AvanS13.parts.Add(GetInformationGatherQuestPart(125, "Drink blood from people at the market", WorldInformationCategory.CollectBloodInAvanQuest, 0, 3, 50));
        q1AvanS13.parts.Add(GetPillarQuestPart(126, "Go to the sacred bush circle south-west of Avan and stand in the center of it for a couple of seconds. Examine what happens.", WorldObjectId.Pillar1));
        // Passing a List picks the list overload. None of the three ids is NoneImportant, so all
        // three stay as talk-after-fight targets.
        q1AvanS14.parts.Add(GetKillQuestPart(128, "Find the headquarter of the Hooded Brotherhood. Look west of Avan. Kill them all and release Nicholas", EnemyEnum.VAMPIRE_HUNTER_02, 1, new List<WorldObjectId>() { WorldObjectId.HoodedBrotherHoodAvan1, WorldObjectId.HoodedBrotherHoodAvan2, WorldObjectId.HoodedBrotherHoodAvan3 }));
        q1AvanS15.parts.Add(GetTalkQuestPart(129, "Speak to Second-In-Command Archil", WorldObjectId.SecondInCommandArchil, 0, 75));
        q1AvanS16.parts.Add(GetKillQuestPart(130, "Speak to Vaso who just found a clue where his son is. Meet him in the graveyard at the church", EnemyEnum.VAMPIRE_HUNTER_VASO, 1, WorldObjectId.Vaso2));
        // The named xpGain skips nothing in between, because talkerId is the last required
        // parameter. The reward is 320 xp and 0 gold.
        q1AvanS17.parts.Add(GetTalkQuestPart(131, "Speak to Tsisana The Potion Maker again. See what information she has.", WorldObjectId.TsisanaThePotionMaker, xpGain: 320));
        q1AvanS18.parts.Add(GetTravelToQuestPart(132, "NOT IN BETA. Travel to University of Kámengrad. Find Tsisanas friend Professor Ozin", WorldPartId.Yorkshire));
        q1AvanS19.parts.Add(GetTalkQuestPart(133, "Find Tsisanas friend Professor Ozin", WorldObjectId.ProfessorOzin));
        q1AvanS20.parts.Add(GetTalkQuestPart(134, "Go to the Council", WorldObjectId.CouncilGuard));
        q1AvanS21.parts.Add(GetTalkQuestPart(135, "Return back to Professor Ozin", WorldObjectId.ProfessorOzin));
        q1AvanS22.parts.Add(GetTalkQuestPart(136, "Visit the former Council member Jakov", WorldObjectId.OldmanJakov));
        q1AvanS23.parts.Add(GetKillQuestPart(137, "Kill 3 Wild Boars", EnemyEnum.WILDBOAR_01, 3));
        q1AvanS24.parts.Add(GetTalkQuestPart(138, "Return to Jakov", WorldObjectId.OldmanJakov));
        // Talks to OldmanJakov, like segments 22 and 24 on the lines above. Each is a separate
        // segment with its own part id.
        q1AvanS25.parts.Add(GetTalkQuestPart(139, "Get the approval from the 3 former council members", WorldObjectId.OldmanJakov));
        // Segment 26 holds three approval parts, one per talker, and it has no CanOnlyDoOnePart
        // flag.
        q1AvanS26.parts.Add(GetTalkQuestPart(140, "Get the approval from Barzel", WorldObjectId.Barzel));
        q1AvanS26.parts.Add(GetTalkQuestPart(141, "Get the approval from Sibila", WorldObjectId.Sibila));
        q1AvanS26.parts.Add(GetTalkQuestPart(142, "Get the approval from Adrijana", WorldObjectId.Adrijana));
        q1AvanS27.parts.Add(GetTalkQuestPart(143, "Go to the Council in Kámengrad", WorldObjectId.CouncilMemberMarko));
        // The single positional 100 lands in requeiredItemWeight, not in xpGain. This leaves
        // requeiredCount at 0 and the rewards at 0.
        q1AvanS28.parts.Add(GetInformationGatherQuestPart(144, "Investigate the ruins for information about The Witchmaster", WorldInformationCategory.KamengradRuins, 100));
        q1AvanS29.parts.Add(GetTalkQuestPart(145, "Return to the Council in Kámengrad", WorldObjectId.CouncilMemberMarko));
        q1AvanS30.parts.Add(GetTalkQuestPart(146, "Go to the library of Shade and bring back the Scrolls of the abyss", WorldObjectId.CouncilMemberMarko));
        q1AvanS31.parts.Add(GetTalkQuestPart(147, "Return to the Council in Kámengrad", WorldObjectId.CouncilMemberMarko));
        
        

        q1.AddQuestSegment(q1AvanS1);
        q1.AddQuestSegment(q1AvanS2);
        q1.AddQuestSegment(q1AvanS3);
        q1.AddQuestSegment(q1AvanS4);
        q1.AddQuestSegment(q1AvanS5);
        q1.AddQuestSegment(q1AvanS6);
        q1.AddQuestSegment(q1AvanS7);
        q1.AddQuestSegment(q1AvanS8);
        q1.AddQuestSegment(q1AvanS9);
        q1.AddQuestSegment(q1AvanS10);
        q1.AddQuestSegment(q1AvanS11);
        q1.AddQuestSegment(q1AvanS12);
        q1.AddQuestSegment(q1AvanS13);
        q1.AddQuestSegment(q1AvanS14);
        q1.AddQuestSegment(q1AvanS15);
        q1.AddQuestSegment(q1AvanS16);
        q1.AddQuestSegment(q1AvanS17);
        q1.AddQuestSegment(q1AvanS18);
        q1.AddQuestSegment(q1AvanS19);
        q1.AddQuestSegment(q1AvanS20);
        q1.AddQuestSegment(q1AvanS21);
        q1.AddQuestSegment(q1AvanS22);
        q1.AddQuestSegment(q1AvanS23);
        q1.AddQuestSegment(q1AvanS24);
        q1.AddQuestSegment(q1AvanS25);
        q1.AddQuestSegment(q1AvanS26);
        q1.AddQuestSegment(q1AvanS27);
        q1.AddQuestSegment(q1AvanS28);
        q1.AddQuestSegment(q1AvanS29);
        q1.AddQuestSegment(q1AvanS30);
        q1.AddQuestSegment(q1AvanS31);
        q1.AddQuestSegment(q1AvanS32);
        q1.AddQuestSegment(q1AvanS33);
        q1.AddQuestSegment(q1AvanS34);
        q1.AddQuestSegment(q1AvanS35);
        
        // q1 becomes the fourth entry, after q2, q3 and q4.
        quests.Add(q1);

        
        var qSujinMurder = new Quest(QuestId.SujinMurder, "Who did it?");
        var qSujinMurderS1 = new QuestSegment();
        qSujinMurderS1.parts.Add(GetKillQuestPart(300, "Not implemented 4", EnemyEnum.RAT_01, 1));
        qSujinMurder.AddQuestSegment(qSujinMurderS1);
        
        quests.Add(qSujinMurder);
        
        
        //Create quest and add steps with parts
        var q1Hunter = new Quest(QuestId.HuntersLunch, "Hunters lunch");
        
        var q1HunterS1 = new QuestSegment();
        q1HunterS1.parts.Add(GetTalkQuestPart(200, "Bring the lunch to the hunter Lado in the cabin just north of Avan.", WorldObjectId.HunterNeedingLunch, 30, 30));
        
        q1Hunter.AddQuestSegment(q1HunterS1);
        

        var q2Avan = new Quest(QuestId.AbramsSoul, "Buried Bones");
        
        var q2AvanS1 = new QuestSegment();
        var q2AvanS2 = new QuestSegment();
        var q2AvanS3 = new QuestSegment();
        var q2AvanS4 = new QuestSegment();
        
        // Each of the three talk parts in this segment gives 20 xp and 0 gold.
        q2AvanS1.parts.Add(GetTalkQuestPart(201, "Talk to Abrams Sister", WorldObjectId.AbramsSister, 20, 0));
        q2AvanS1.parts.Add(GetTalkQuestPart(202, "Talk to Abrams best friend", WorldObjectId.AbramsBestFriend, 20, 0));
        q2AvanS1.parts.Add(GetTalkQuestPart(203, "Talk to Abrams neighbour", WorldObjectId.AbramsNeighbour, 20, 0));
        q2AvanS2.parts.Add(GetTalkQuestPart(204, "Talk to Holy Fredrich of The Sun again and find out were Abrams body is located", WorldObjectId.HolyFredrichofTheSun, 40, 0));
        q2AvanS3.parts.Add(GetKillQuestPart(205, "Find the Green-Wood Cemetery south west of Avan and bring Abrams bones from there.", EnemyEnum.SPIRIT_ABRAMSQUEST, 1, WorldObjectId.Abram));
        // The final segment offers two alternatives, both ending the quest: part 206 gives 110 xp
        // and 100 gold, and part 207, with an empty description, gives 200 xp and 70 gold.
        q2AvanS4.CanOnlyDoOnePart = true;
        q2AvanS4.parts.Add(GetTalkQuestPart(206, "Return Abrams bones.", WorldObjectId.HolyFredrichofTheSun, 110, 100));
        q2AvanS4.parts.Add(GetTalkQuestPart(207, "", WorldObjectId.AbramsSister, 200, 70));
        
        q2Avan.AddQuestSegment(q2AvanS1);
        q2Avan.AddQuestSegment(q2AvanS2);
        q2Avan.AddQuestSegment(q2AvanS3);
        q2Avan.AddQuestSegment(q2AvanS4);
        
        
        //Create quest and add steps with parts
        var q3Avan = new Quest(QuestId.MasterTheHunt, "Master the Hunt");
        
        var q3AvanS1 = new QuestSegment();
        var q3AvanS2 = new QuestSegment();
        var q3AvanS3 = new QuestSegment();
        var q3AvanS4 = new QuestSegment();
        var q3AvanS5 = new QuestSegment();
        var q3AvanS6 = new QuestSegment();
            
        // Three kills of BEAST_01 are needed, with no reward on the kill part itself.
        q3AvanS1.parts.Add(GetKillQuestPart(208, "Kill 3 Wolf Beasts in the forest around Avan", EnemyEnum.BEAST_01, 3));
        // Rewards come from the report-back talk parts and grow over the chain: 80/30, then
        // 150/50, then 250/80 xp/gold.
        q3AvanS2.parts.Add(GetTalkQuestPart(209, "Report back to Master of Hunts", WorldObjectId.MasterOfHunts, 80, 30));
        q3AvanS3.parts.Add(GetKillQuestPart(210, "Find and kill a Stalker Beast in the forest around Avan. They are rare.", EnemyEnum.BEAST_02, 1));
        q3AvanS4.parts.Add(GetTalkQuestPart(211, "Report back to Master of Hunts", WorldObjectId.MasterOfHunts, 150, 50));
        q3AvanS5.parts.Add(GetKillQuestPart(212, "The Grim Beast have a lair in the mountains to the west, on the side facing Avan. Find and kill it.", EnemyEnum.BEAST_03, 1));
        q3AvanS6.parts.Add(GetTalkQuestPart(213, "Report back to Master of Hunts", WorldObjectId.MasterOfHunts, 250, 80));
        
        q3Avan.AddQuestSegment(q3AvanS1);
        q3Avan.AddQuestSegment(q3AvanS2);
        q3Avan.AddQuestSegment(q3AvanS3);
        q3Avan.AddQuestSegment(q3AvanS4);
        q3Avan.AddQuestSegment(q3AvanS5);
        q3Avan.AddQuestSegment(q3AvanS6);
        
        
        var q4Avan = new Quest(QuestId.DeadHunterInForest, "Bringing the bad news");
        
        var q4AvanS1 = new QuestSegment();
        // The reward is 75 xp and 10 gold.
        q4AvanS1.parts.Add(GetTalkQuestPart(214, "Find the wife dead hunter's wife, Elisabed, and tell her the bad news", WorldObjectId.DeadHunterInForestWife, 75, 10));
        
        q4Avan.AddQuestSegment(q4AvanS1);
        
        var q5Avan = new Quest(QuestId.FindLostSonAvanSideQuest, "Finding the lost son - for real");
        var q5AvanS1 = new QuestSegment();
        q5AvanS1.parts.Add(GetTalkQuestPart(215, "NOT IN BETA. Find out what happend to Vasa's son Nicholas", WorldObjectId.HoodedBrotherHoodAvan1));
        
        q5Avan.AddQuestSegment(q5AvanS1);
        
        var q6Avan = new Quest(QuestId.FindBlueRat, "The blue rat");
        var q6AvanS1 = new QuestSegment();
        var q6AvanS2 = new QuestSegment();
        
        q6AvanS1.parts.Add(GetKillQuestPart(216, "Find the blue rat in the small grass field behind Jessa", EnemyEnum.RAT_BLUERAT, 1));
        // The reward is 45 xp and 25 gold on the talk part that follows the kill.
        q6AvanS2.parts.Add(GetTalkQuestPart(217, "Talk to Jessa again", WorldObjectId.Jessa, 45, 25));
        
        
        q6Avan.AddQuestSegment(q6AvanS1);
        q6Avan.AddQuestSegment(q6AvanS2);

        var q7Avan = new Quest(QuestId.SergentTents, "Find the sergents tents");
        var q7AvanS1 = new QuestSegment();
        // The segment text sits above three kill parts, each needing one kill of a different
        // sergeant enemy.
        q7AvanS1.QuestTextTop = "Find the tents in forest north of Avan and kill the deserter sergeants";
        q7AvanS1.parts.Add(GetKillQuestPart(218, "First sergeant killed", EnemyEnum.SOLDIER_TENTSERGENT1, 1));
        q7AvanS1.parts.Add(GetKillQuestPart(219, "Second sergeant killed", EnemyEnum.SOLDIER_TENTSERGENT2, 1));
        q7AvanS1.parts.Add(GetKillQuestPart(220, "Third sergeant killed", EnemyEnum.SOLDIER_TENTSERGENT3, 1));
        var q7AvanS2 = new QuestSegment();
        // The reward is 150 xp and 100 gold.
        q7AvanS2.parts.Add(GetTalkQuestPart(221, "Return to Maxin at the center of Avan", WorldObjectId.MaximTheCommander, 150, 100));
        
        q7Avan.AddQuestSegment(q7AvanS1);
        q7Avan.AddQuestSegment(q7AvanS2);
        
        var q8Avan = new Quest(QuestId.CollectWood, "Collect wood");
        var q8AvanS1 = new QuestSegment();
        var q8AvanS2 = new QuestSegment();
        // The positional arguments map to requeiredItemWeight 0 and requeiredCount 5, and no
        // reward is given.
        q8AvanS1.parts.Add(GetInformationGatherQuestPart(222, "Find at least 5 drop off points for wood in the forest around Avan", WorldInformationCategory.CollectWood, 0, 5));
        q8AvanS2.parts.Add(GetTalkQuestPart(223, "Return to the junior hunter in cabin north of Avan", WorldObjectId.JuniorHunter, 200, 50));
        
        q8Avan.AddQuestSegment(q8AvanS1);
        q8Avan.AddQuestSegment(q8AvanS2);
        
        var qWestwoodFarm = new Quest(QuestId.CurseOfWestwoodFarm, "Curse of Westwood Farm");
        var qWestwoodFarmS1 = new QuestSegment();
        var qWestwoodFarmS2 = new QuestSegment();
        
        // No reward arguments are given, so removing the stone gives 0 xp and 0 gold. The reward
        // is on segment 2's talk part, 85 xp and 75 gold.
        qWestwoodFarmS1.parts.Add(GetTalkQuestPart(400, "Go to the secret meadow somewhere in the Forest south of Avan. Find the stone that holds the stupidity curse over Westwood Farm and remove it.", WorldObjectId.WestWoodCursedStone));
        qWestwoodFarmS2.parts.Add(GetTalkQuestPart(401, "Talk to Ellen in Westwood Farm again", WorldObjectId.WestWoodEllen, 85, 75));
        
        qWestwoodFarm.AddQuestSegment(qWestwoodFarmS1);
        qWestwoodFarm.AddQuestSegment(qWestwoodFarmS2);
        
        var qPaddock = new Quest(QuestId.SokriatiesBuddy, "Helping the philosopher");
        var qPaddockS1 = new QuestSegment();
        // A single-segment quest whose one talk part gives 400 xp and 200 gold.
        qPaddockS1.parts.Add(GetTalkQuestPart(1000, "Find 3 bottles of Lesser Vigour Vial for Ignisius in Paddock Village Ruins", WorldObjectId.Ignisius, 400, 200));
        
        qPaddock.AddQuestSegment(qPaddockS1);
        
        
        var qFindTheMissingLumberJack = new Quest(QuestId.TheMissingLumberJack, "Find The Missing Lumberjack");
        var qFindTheMissingLumberJackS1 = new QuestSegment();
        
        qFindTheMissingLumberJackS1.parts.Add(GetTalkQuestPart(1001, "Find The Missing Lumberjack", WorldObjectId.MissingLumberJack, 150, 50));
        
        qFindTheMissingLumberJack.AddQuestSegment(qFindTheMissingLumberJackS1);
        
        var qPetyrEyelessInfo = new Quest(QuestId.PetyrEyelessInfo, "Gather information about the eye-less order.");
        var qPetyrEyelessInfoS1 = new QuestSegment();
        
        // Id 20001 sits outside the other id blocks. The editor check tests only for repeats, not
        // for ranges.
        qPetyrEyelessInfoS1.parts.Add(GetTalkQuestPart(20001, "Learn about the eye-less order", WorldObjectId.EyeLessPetyr, 15));
        
        qPetyrEyelessInfo.AddQuestSegment(qPetyrEyelessInfoS1);
        
        var qFindingTheMedallions = new Quest(QuestId.FindingTheMedallions, "Finding The Medallions");
        var qFindingTheMedallionsS1 = new QuestSegment();
        var qFindingTheMedallionsS2 = new QuestSegment();
        var qFindingTheMedallionsS3 = new QuestSegment();
        // Segment 3 gets two event parts on the same BuryMedallion event. Part 1004 waits for
        // status Yes and gives 500 xp and 0 gold. Part 1005 waits for status No and gives 250 xp
        // and 400 gold.
        qFindingTheMedallionsS3.CanOnlyDoOnePart = true;
        
        // requeiredCount is 4 and requeiredItemWeight is 0, matching the four medallions in the
        // text.
        qFindingTheMedallionsS1.parts.Add(GetInformationGatherQuestPart(1002, "Find the 4 lost Medallions in North Kaarja Battlegrounds", WorldInformationCategory.Medallion, 0, 4));
        qFindingTheMedallionsS2.parts.Add(GetTalkQuestPart(1003, "Return to Arja with the Medallions", WorldObjectId.ArjaMedallions, 150, 25));
        qFindingTheMedallionsS3.parts.Add(GetWorldIEventQuestPart(1004, "Place the Medallions in the family grave. Follow the road outside North Kaarja to find it.", WorldEventId.BuryMedallion, WorldEventStatus.Yes, 500));
        qFindingTheMedallionsS3.parts.Add(GetWorldIEventQuestPart(1005, "", WorldEventId.BuryMedallion, WorldEventStatus.No, 250, 400));
        
        
        qFindingTheMedallions.AddQuestSegment(qFindingTheMedallionsS1);
        qFindingTheMedallions.AddQuestSegment(qFindingTheMedallionsS2);
        qFindingTheMedallions.AddQuestSegment(qFindingTheMedallionsS3);
        
        var qKillTheLieutenants = new Quest(QuestId.KillTheLieutenants, "Kill The Lieutenants");
        var qKillTheLieutenantsS1 = new QuestSegment();
        
        qKillTheLieutenantsS1.QuestTextTop = "Kill 3 Lieutenants in battlefields somewhere south of North Kaarja. Find first in North Kaarja BattleGrounds";
        // Named xpGain with no talker picks the single-id overload. Its talk target defaults to
        // NoneImportant and is filtered out, so each lieutenant part gives 300 xp and has no
        // talk-after-fight target.
        qKillTheLieutenantsS1.parts.Add(GetKillQuestPart(1006, "1st Lieutenants", EnemyEnum.SOLDIER_LIEUTENANT1, 1, xpGain:300));
        qKillTheLieutenantsS1.parts.Add(GetKillQuestPart(1007, "2nd Lieutenant", EnemyEnum.SOLDIER_LIEUTENANT2, 1, xpGain:300));
        qKillTheLieutenantsS1.parts.Add(GetKillQuestPart(1008, "3rd Lieutenant", EnemyEnum.SOLDIER_LIEUTENANT3, 1, xpGain:300));
        
        qKillTheLieutenants.AddQuestSegment(qKillTheLieutenantsS1);
        
        var qCornerstones = new Quest(QuestId.WorldCornerStones, "Visiting the World Cornerstones");
        // Among the quests built here, this flag is set only on qCornerstones.
        qCornerstones.HideInQuestMenu = true;
        var qCornerstonesS1 = new QuestSegment();
        
        // The four cornerstone parts all have empty descriptions and give 300 xp each. They share
        // one segment with no CanOnlyDoOnePart flag.
        qCornerstonesS1.parts.Add(GetTalkQuestPart(1009, "", WorldObjectId.WorldCornerStone1, 300));
        qCornerstonesS1.parts.Add(GetTalkQuestPart(1010, "", WorldObjectId.WorldCornerStone2, 300));
        qCornerstonesS1.parts.Add(GetTalkQuestPart(1011, "", WorldObjectId.WorldCornerStone3, 300));
        qCornerstonesS1.parts.Add(GetTalkQuestPart(1012, "", WorldObjectId.WorldCornerStone4, 300));
        
        qCornerstones.AddQuestSegment(qCornerstonesS1);
        
        var qFightingFarmers = new Quest(QuestId.FightingFarmers, "Beating Farmers");
        var qFightingFarmersS1 = new QuestSegment();
        var qFightingFarmersS2 = new QuestSegment();
        
        // The explicit zeros match the defaults, so this part gives no reward.
        qFightingFarmersS1.parts.Add(GetTalkQuestPart(1013, "Beat Mark The Farmer", WorldObjectId.MarkTheFarmer, 0, 0));
        qFightingFarmersS2.CanOnlyDoOnePart = true;
        // The named arguments give xp 0 and gold 50. Part 1015 gives 55 gold, and the segment's
        // CanOnlyDoOnePart flag marks them as alternatives.
        qFightingFarmersS2.parts.Add(GetKillQuestPart(1014, "Beat Mark The Farmer", EnemyEnum.HUNGRY_PEASANT_MARKTHEFARMER, 1, xpGain: 0, goldGain:50));
        qFightingFarmersS2.parts.Add(GetKillQuestPart(1015, "Beat Chris The Farmer", EnemyEnum.HUNGRY_PEASANT_CHRISTHEFARMER, 1, xpGain: 0, goldGain:55));
        
        qFightingFarmers.AddQuestSegment(qFightingFarmersS1);
        qFightingFarmers.AddQuestSegment(qFightingFarmersS2);
        
        var qFindTheBrotherOfTheBrotherHood = new Quest(QuestId.FindTheBrotherOfTheBrotherHood, "Find a Brother of the Hooded BrotherHood");
        var qFindTheBrotherOfTheBrotherHoodS1 = new QuestSegment();
        var qFindTheBrotherOfTheBrotherHoodS2 = new QuestSegment();
        
        // All rewards are zero. The gold comes from the return talk part, which gives 200 xp and
        // 120 gold.
        qFindTheBrotherOfTheBrotherHoodS1.parts.Add(GetKillQuestPart(1016, "There is a brother of the Hooded BrotherHood somewhere in the valley east of Lonely Man's Tavern. Kill him", EnemyEnum.HOODEDFIGURE_LONLEYMANSTAVERN, 1, xpGain: 0, goldGain:0));
        // Named arguments can set rewards directly after the talker without positional
        // placeholders.
        qFindTheBrotherOfTheBrotherHoodS2.parts.Add(GetTalkQuestPart(1017, "Return to Shady Sam at the Lonely Man's Tavern", WorldObjectId.ShadySam, xpGain: 200, goldGain:120));
        
        qFindTheBrotherOfTheBrotherHood.AddQuestSegment(qFindTheBrotherOfTheBrotherHoodS1);
        qFindTheBrotherOfTheBrotherHood.AddQuestSegment(qFindTheBrotherOfTheBrotherHoodS2);
        
        var qShadeWalker = new Quest(QuestId.WalkerOfSoil1, "Walker of Soil - Mountain");
        var qShadeWalkerS1 = new QuestSegment();
        
        // WorldEventStatus.None is passed explicitly, the same as the default. The reward is 400
        // xp and 50 gold.
        qShadeWalkerS1.parts.Add(GetWorldIEventQuestPart(1018, "Finish the Walker of Soil walk", WorldEventId.WalkedSoilWalk1, WorldEventStatus.None, 400, 50));
        
        qShadeWalker.AddQuestSegment(qShadeWalkerS1);

        
        // The list order after qSujinMurder is set by these calls, not by where each quest was
        // built. For example, qPetyrEyelessInfo is built before qFindingTheMedallions but appended
        // last.
        quests.Add(q1Hunter);
        quests.Add(q2Avan);
        quests.Add(q3Avan);
        quests.Add(q4Avan);
        quests.Add(q5Avan);
        quests.Add(q6Avan);
        quests.Add(q7Avan);
        quests.Add(q8Avan);
        quests.Add(qWestwoodFarm);
        quests.Add(qPaddock);
        quests.Add(qFindTheMissingLumberJack);
        quests.Add(qFindingTheMedallions);
        quests.Add(qKillTheLieutenants);
        quests.Add(qCornerstones);
        quests.Add(qFightingFarmers);
        quests.Add(qFindTheBrotherOfTheBrotherHood);
        quests.Add(qShadeWalker);
        quests.Add(qPetyrEyelessInfo);
        
        // These checks run only when Application.isEditor is true. In player builds, repeated ids
        // go into the list without any error.
        if (UnityEngine.Application.isEditor)
        {
            //Make sure every quest id is different
            var distinctQuests = quests.GroupBy(p => p.Id).Select(p => p.First()).ToList();
            if (distinctQuests.Count != quests.Count)
                throw new Exception("Duplicates ids");
            
            // This dictionary exists only so that Dictionary.Add throws an ArgumentException when
            // two parts, in the same or different quests, share an Id. It is never read or
            // returned.
            var allQuestParts = new Dictionary<int, QuestPart>();
            foreach (var quest in quests)
            {
                foreach (var segment in quest.GetQuestSegments())
                {
                    foreach (var questPart in segment.parts)
                    {
                        allQuestParts.Add(questPart.Id, questPart);
                    }
                }
            }
        }
        
        
        // Returns the list built in this call, and the caller owns it.
        return quests;
    }
    
    /// <summary>
    /// The single-target kill overload. It wraps one talk target in a list and hands off to the
    /// list overload, so both overloads finish the part the same way.
    /// </summary>
    private static KillQuestPart GetKillQuestPart(int id, string description, EnemyEnum monsterId, 
                int amountToKill, WorldObjectId TalkAfterFightWith = WorldObjectId.NoneImportant, int xpGain = 0, int goldGain = 0)
    {
        // With the default NoneImportant, this passes a one-item list that the other overload then
        // filters down to empty.
        return GetKillQuestPart(id, description, monsterId, amountToKill, new List<WorldObjectId>() {TalkAfterFightWith}, xpGain, goldGain);
    }
    
    private static KillQuestPart GetKillQuestPart(int id, string description, EnemyEnum monsterId, 
        int amountToKill, List<WorldObjectId> TalkAfterFightWith, int xpGain = 0, int goldGain = 0)
    {
        var questPart = new KillQuestPart(id, description, monsterId, amountToKill);
        // Where/ToList builds a new list without NoneImportant entries, so the caller's list is
        // never changed. An input of only NoneImportant values gives an empty list.
        TalkAfterFightWith = TalkAfterFightWith.Where(x => x != WorldObjectId.NoneImportant).ToList();
        questPart.WorldObjectWillTalkAfterFight = TalkAfterFightWith;
        
        // Gold is passed first and xp second, the reverse of this method's parameter order.
        questPart.SetGoldAndXp(goldGain, xpGain);

        return questPart;
    }
    
    /// <summary>
    /// The talk-part helper: builds the part for one talker, then sets rewards with gold first.
    /// </summary>
    private static TalkQuestPart GetTalkQuestPart(int id, string description, WorldObjectId talkerId, int xpGain = 0, int goldGain = 0)
    {
        var questPart = new TalkQuestPart(id, description, talkerId);
        questPart.SetGoldAndXp(goldGain, xpGain);
        
        return questPart;
    }
    
    /// <summary>
    /// The travel helper targets a WorldPartId. Its reward handling is the same as the other
    /// helpers.
    /// </summary>
    private static TravelToQuestPart GetTravelToQuestPart(int id, string description, WorldPartId worldPartId, int xpGain = 0, int goldGain = 0)
    {
        var questPart = new TravelToQuestPart(id, description, worldPartId);
        questPart.SetGoldAndXp(goldGain, xpGain);
        return questPart;
    }
    
    private static PillarQuestPart GetPillarQuestPart(int id, string description, WorldObjectId objectId, int xpGain = 0, int goldGain = 0)
    {
        // Unlike the other part constructors, PillarQuestPart takes the object id before the
        // description.
        var questPart = new PillarQuestPart(id, objectId, description);
        questPart.SetGoldAndXp(goldGain, xpGain);
        return questPart;
    }
    
    private static InformationGatherQuestPart GetInformationGatherQuestPart(int id, string description, WorldInformationCategory requiredCategory, int requeiredItemWeight = 0, int requeiredCount = 0, int xpGain = 0, int goldGain = 0)
    {
        var questPart = new InformationGatherQuestPart(id, description, requiredCategory, requeiredItemWeight, requeiredCount);
        questPart.SetGoldAndXp(goldGain, xpGain);
        return questPart;
    }
    
    /// <summary>
    /// status defaults to WorldEventStatus.None. The event id and status go straight into the
    /// EventQuestPart constructor.
    /// </summary>
    private static EventQuestPart GetWorldIEventQuestPart(int id, string description, WorldEventId eventId, WorldEventStatus status = WorldEventStatus.None, int xpGain = 0, int goldGain = 0)
    {
        var questPart = new EventQuestPart(id, description, eventId, status);
        questPart.SetGoldAndXp(goldGain, xpGain);
        return questPart;
    }
}
