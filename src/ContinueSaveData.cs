using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Snapshot of the run in progress, kept in ContinueSaveLoad's file. Nothing else saves it, so
/// every setter writes the file itself. The run counts as resumable only while WorldMap, the
/// route still ahead, is not empty.
/// </summary>
public static class ContinueSaveData
{
    public class Snapshot
    {
        public bool bValidGame;
        // Hero IDs of the filled slots in slot order, with their HP and buffs in the same order
        public List<int> HeroIDs = new List<int>(), PartyHPs = new List<int>(), StartingParty = new List<int>();
        public List<PartyBuffTemplate> HeroABuffs = new List<PartyBuffTemplate>(), HeroBBuffs = new List<PartyBuffTemplate>(), HeroCBuffs = new List<PartyBuffTemplate>();
        public int SaveDataiPartyGold;
        public SerializablePotionTemplate[] PartyPotions = new SerializablePotionTemplate[3];
        // MiscValues run stats
        public int iWordsCreated, iDamageDone, iGoldEarned, iXPEarned, iMonstersKilledInDungeon;
        public List<string> UniqueWords = new List<string>();
        public string World;
        public List<string> WorldMap = new List<string>();
    }

    internal static Snapshot Data = new Snapshot();
    public static bool bLoadedProperly;

    public static bool bValidGame { get { return Data.bValidGame; } }
    public static List<int> HeroIDs { get { return Data.HeroIDs; } }
    public static List<int> PartyHPs { get { return Data.PartyHPs; } }
    public static List<int> StartingParty { get { return Data.StartingParty; } }
    public static List<PartyBuffTemplate> HeroABuffs { get { return Data.HeroABuffs; } }
    public static List<PartyBuffTemplate> HeroBBuffs { get { return Data.HeroBBuffs; } }
    public static List<PartyBuffTemplate> HeroCBuffs { get { return Data.HeroCBuffs; } }
    public static int SaveDataiPartyGold { get { return Data.SaveDataiPartyGold; } }
    public static SerializablePotionTemplate[] PartyPotions { get { return Data.PartyPotions; } }
    public static int iWordsCreated { get { return Data.iWordsCreated; } }
    public static List<string> UniqueWords { get { return Data.UniqueWords; } }
    public static int iDamageDone { get { return Data.iDamageDone; } }
    public static int iGoldEarned { get { return Data.iGoldEarned; } }
    public static int iXPEarned { get { return Data.iXPEarned; } }
    public static int iMonstersKilledInDungeon { get { return Data.iMonstersKilledInDungeon; } }
    public static string World { get { return Data.World; } }
    public static List<string> WorldMap { get { return Data.WorldMap; } }

    /// <summary>
    /// true takes a snapshot of the party, gold, potions and run stats; false (game over) ends the
    /// run by dropping its route.
    /// </summary>
    public static void SetContinueSaveData(bool bValid)
    {
        if (bValid)
        {
            // The route belongs to one world, so a snapshot taken in another world drops it.
            if (Application.loadedLevelName != Data.World)
            {
                Data.WorldMap.Clear();
            }
            Data.World = Application.loadedLevelName;

            Data.HeroIDs = PartyManager.GetPartyHeroIDs();
            Data.PartyHPs = new List<int>();
            List<PartyBuffTemplate>[] Buffs = { new List<PartyBuffTemplate>(), new List<PartyBuffTemplate>(), new List<PartyBuffTemplate>() };
            Data.PartyPotions = new SerializablePotionTemplate[3];
            for (int i = 0; i < 3; i++)
            {
                Data.PartyPotions[i] = PotionLibrary.GetSerPotionTemp(PartyInventoryManager.GetPartyPotions()[i]);
                if (PartyManager.DoesPartyMemberExist(i))
                {
                    Buffs[Data.PartyHPs.Count].AddRange(PartyBuffManager.GetHeroBuffs(i));
                    Data.PartyHPs.Add(PartyManager.GetPartyMemberData(i).iCurrentHP);
                }
            }
            Data.HeroABuffs = Buffs[0];
            Data.HeroBBuffs = Buffs[1];
            Data.HeroCBuffs = Buffs[2];
            Data.SaveDataiPartyGold = PartyInventoryManager.GetPartyGold();

            int[] DungeonStats = MiscValues.GetDungeonStats();
            Data.iWordsCreated = MiscValues.GetWordsCreated()[0];
            Data.UniqueWords = new List<string>(MiscValues.UniqueWords);
            Data.iDamageDone = DungeonStats[0];
            Data.iGoldEarned = DungeonStats[1];
            Data.iXPEarned = DungeonStats[2];
            Data.iMonstersKilledInDungeon = MiscValues.GetMonstersKilled();
        }
        else
        {
            Data.WorldMap.Clear();
        }
        Data.bValidGame = bValid && Data.WorldMap.Count > 0;
        ContinueSaveLoad.Save();
    }

    public static void SetDungeonProgress(List<string> Route)
    {
        Data.WorldMap = new List<string>(Route);
        Data.bValidGame = Data.WorldMap.Count > 0;
        ContinueSaveLoad.Save();
    }

    /// <summary>
    /// Stores a copy, as PartyManager reuses its list. A new run starts here, so the old route
    /// goes.
    /// </summary>
    public static void SetStartingParty(List<int> Party)
    {
        Data.StartingParty = new List<int>(Party);
        Data.WorldMap.Clear();
        Data.bValidGame = false;
        ContinueSaveLoad.Save();
    }
}
