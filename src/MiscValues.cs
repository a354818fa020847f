using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Counters of the run in progress and the switches for the game's modes.
/// </summary>
public static class MiscValues
{
    static bool bStoryActive;
    static int iWordsCreated, iDamageDone, iGoldEarned, iXPEarned, iMonstersKilled;
    /// <summary>
    /// The farthest the Exit has been in the route this run, which stands for the route's length.
    /// </summary>
    static int iExitIndexStart;
    internal static List<string> UniqueWords = new List<string>();

    public static bool IsTouchMode() { return false; }
    public static bool IsZenTurnBased() { return SaveData.iDifficultySetting == 0; }
    public static bool IsStoryActive() { return bStoryActive; }
    public static void SetStoryActiveOrNot(bool b) { bStoryActive = b; }
    public static bool IsContinueGame() { return GameManager.IsThisAContinueGame(); }

    public static Color GetWorldColor()
    {
        switch (Application.loadedLevelName)
        {
            case "Farmlands":
                return new Color(126f, 178f, 92f, 255f) / 255f;
            case "Ruins":
                return new Color(204f, 168f, 108f, 255f) / 255f;
            case "Castle":
                return new Color(120f, 134f, 170f, 255f) / 255f;
            case "Outlands":
                return new Color(214f, 122f, 74f, 255f) / 255f;
            case "Pass":
                return new Color(112f, 180f, 214f, 255f) / 255f;
            case "Forge":
                return new Color(200f, 72f, 62f, 255f) / 255f;
            default:
                return new Color(209f, 196f, 181f, 255f) / 255f;
        }
    }

    /// <summary>
    /// Share of the route done, 0 to 100. GetExitIndex is the Exit's place in the route ahead,
    /// or -1 once it has been passed.
    /// </summary>
    public static int GetDungeonProgress()
    {
        int iExitIndex = WorldManager.GetExitIndex();
        if (iExitIndex < 0)
        {
            return 100;
        }
        iExitIndexStart = Mathf.Max(iExitIndexStart, iExitIndex);
        return 100 - iExitIndex * 100 / Mathf.Max(1, iExitIndexStart);
    }

    public static int[] GetDungeonStats()
    {
        return new int[] { iDamageDone, iGoldEarned, iXPEarned };
    }

    /// <summary>
    /// Words made this run and the percentage of them that were new this run (0 with no words).
    /// </summary>
    public static int[] GetWordsCreated()
    {
        return new int[] { iWordsCreated, UniqueWords.Count * 100 / Mathf.Max(1, iWordsCreated) };
    }

    public static int GetMonstersKilled() { return iMonstersKilled; }
    public static void MonsterKilled() { iMonstersKilled++; }

    public static void NewWordCreated(string sWord)
    {
        iWordsCreated++;
        if (!UniqueWords.Contains(sWord))
        {
            UniqueWords.Add(sWord);
        }
    }

    /// <summary>
    /// Gold also goes to the lifetime total in SaveData, which nothing else feeds.
    /// </summary>
    public static void UpdateDungeonStats(int iDamage, int iGold, int iXP)
    {
        iDamageDone += iDamage;
        iGoldEarned += iGold;
        iXPEarned += iXP;
        if (iGold != 0)
        {
            SaveData.Data.SaveDataGoldEarned += iGold;
            SaveLoad.Save();
        }
    }

    public static void ClearAllStats()
    {
        iWordsCreated = 0;
        iDamageDone = 0;
        iGoldEarned = 0;
        iXPEarned = 0;
        iMonstersKilled = 0;
        iExitIndexStart = 0;
        UniqueWords.Clear();
    }

    public static void SetDungeonStatsFromContinue(int iWords, List<string> Unique, int iDamage, int iGold, int iXP, int iKills)
    {
        iWordsCreated = iWords;
        UniqueWords = new List<string>(Unique);
        iDamageDone = iDamage;
        iGoldEarned = iGold;
        iXPEarned = iXP;
        iMonstersKilled = iKills;
    }

    /// <summary>
    /// A new player's first two Farmlands fights are against the Dummy, which does not hit back.
    /// </summary>
    public static bool ShouldISpawnADummy()
    {
        return Application.loadedLevelName == "Farmlands" && SaveData.SaveDataMonstersKilled < 2;
    }

    /// <summary>
    /// Farmlands monsters stay at level 1 until the Battle05 lesson is done.
    /// </summary>
    public static bool ShouldISpawnLevelOne()
    {
        return SaveData.iBattleTutorialProgress < 5;
    }
}
