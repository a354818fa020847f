/*
 * Keeps the player's profile in one Profile object that SaveLoad serializes as a whole. The static
 * properties read through to whatever Profile is current in Data, so they report loaded values
 * once SaveLoad.Load replaces it. Each mutator changes Data and then writes the full profile with
 * SaveLoad.Save; SetGameOptions is the one exception and writes only when bSave is true. Per-hero
 * and per-monster lists are rebuilt from template lists, placed by each template's ID.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The persistent profile. SaveLoad reads and writes the Profile holder, and every setter and
/// counter here saves at once, because SaveLoad.Load runs again later and would drop anything
/// unsaved.
/// </summary>
public static class SaveData
{
    /// <summary>
    /// The fields of the save file. A new Profile holds the defaults used when there is no file.
    /// </summary>
    public class Profile
    {
        /// <summary>
        /// A new profile has difficulty 0, which MiscValues.IsZenTurnBased reads as Zen turn-based
        /// mode.
        /// </summary>
        public int iDifficultySetting, iResolutionSetting;
        public bool bColorBlindMode;
        /// <summary>
        /// MusicController multiplies fAudioVolume by each sound's volume modifier, so at 0.5 a
        /// sound raised with modifier 0.8 plays at 0.4.
        /// </summary>
        public float fAudioVolume = 1f, fMusicVolume = 1f;
        /// <summary>
        /// Dungeons start at 1 and only SetDungeonUnlock raises them. Battle progress starts at 0,
        /// and MiscValues keeps monsters at level 1 while it is below 5.
        /// </summary>
        public int iSaveDataDungeonsUnlocked = 1, iBattleTutorialProgress;
        /// <summary>
        /// These all start false and only SetTutorialProgress sets them.
        /// </summary>
        public bool bChestTutComp, bControlsTutComp, bDeathTutComp, bLastStandTutComp, bTrapTutComp;
        // Indexed by iHeroID and iMonsterID
        public List<bool> SaveDataHeroUnlock = new List<bool>(), SaveDataHeroUnlockRecently = new List<bool>();
        /// <summary>
        /// These lists are empty in a new profile. SetHeroSaveData replaces them with lists sized
        /// to the hero count, so indexing them before that call throws ArgumentOutOfRangeException.
        /// </summary>
        public List<int> SaveDataHeroXP = new List<int>(), SaveDataHeroLevel = new List<int>();
        public List<int> SaveDataMainAttackLevel = new List<int>(), SaveDataStrongAttackLevel = new List<int>(), SaveDataUltraAttackLevel = new List<int>();
        /// <summary>
        /// These lists are also empty until SetMonsterUnlocks sizes them to the monster count.
        /// </summary>
        public List<bool> SaveDataMonsterUnlock = new List<bool>(), SaveDataMonsterUnlockRecently = new List<bool>();
        // Lifetime stats
        public int SaveDataPlayTime, SaveDataMonstersKilled, SaveDataChestsOpened, SaveDataHeroesLost, SaveDataPotionsChugged, SaveDataGoldEarned;
        /// <summary>
        /// SaveDataGoldEarned, declared on the line above, has no counter method here.
        /// MiscValues.UpdateDungeonStats adds to it through Data directly.
        /// </summary>
        public int SaveDataBasicCast, SaveDataStrongCast, SaveDataUltraCast, SaveDataDistanceRun, SaveDataWordsCreated;
        /// <summary>
        /// Each distinct word appears here once, while SaveDataWordsCreated counts every creation.
        /// For example, cat, dog, cat gives a count of 3 and a list of 2.
        /// </summary>
        public List<string> WordsCreatedList = new List<string>();
    }

    /// <summary>
    /// This starts as the defaults of a new Profile. SaveLoad.Load swaps in the parsed file only
    /// when the read succeeds.
    /// </summary>
    internal static Profile Data = new Profile();
    /// <summary>
    /// Only SaveLoad.Load sets this, and only after a file was parsed; nothing here resets it.
    /// </summary>
    public static bool bLoadedProperly;

    public static int iDifficultySetting { get { return Data.iDifficultySetting; } }
    public static int iResolutionSetting { get { return Data.iResolutionSetting; } }
    public static bool bColorBlindMode { get { return Data.bColorBlindMode; } }
    public static float fAudioVolume { get { return Data.fAudioVolume; } }
    public static float fMusicVolume { get { return Data.fMusicVolume; } }
    public static int iSaveDataDungeonsUnlocked { get { return Data.iSaveDataDungeonsUnlocked; } }
    public static int iBattleTutorialProgress { get { return Data.iBattleTutorialProgress; } }
    public static bool bChestTutComp { get { return Data.bChestTutComp; } }
    public static bool bControlsTutComp { get { return Data.bControlsTutComp; } }
    public static bool bDeathTutComp { get { return Data.bDeathTutComp; } }
    public static bool bLastStandTutComp { get { return Data.bLastStandTutComp; } }
    public static bool bTrapTutComp { get { return Data.bTrapTutComp; } }
    /// <summary>
    /// The list getters hand out the live list. Changes made through one alter Data but are not
    /// saved. A list held across SaveLoad.Load or SetHeroSaveData is the old one, because both put
    /// new lists in place.
    /// </summary>
    public static List<bool> SaveDataHeroUnlock { get { return Data.SaveDataHeroUnlock; } }
    public static List<bool> SaveDataHeroUnlockRecently { get { return Data.SaveDataHeroUnlockRecently; } }
    public static List<int> SaveDataHeroXP { get { return Data.SaveDataHeroXP; } }
    public static List<int> SaveDataHeroLevel { get { return Data.SaveDataHeroLevel; } }
    public static List<int> SaveDataMainAttackLevel { get { return Data.SaveDataMainAttackLevel; } }
    public static List<int> SaveDataStrongAttackLevel { get { return Data.SaveDataStrongAttackLevel; } }
    public static List<int> SaveDataUltraAttackLevel { get { return Data.SaveDataUltraAttackLevel; } }
    public static List<bool> SaveDataMonsterUnlock { get { return Data.SaveDataMonsterUnlock; } }
    public static List<bool> SaveDataMonsterUnlockRecently { get { return Data.SaveDataMonsterUnlockRecently; } }
    public static int SaveDataPlayTime { get { return Data.SaveDataPlayTime; } }
    public static int SaveDataMonstersKilled { get { return Data.SaveDataMonstersKilled; } }
    public static int SaveDataChestsOpened { get { return Data.SaveDataChestsOpened; } }
    public static int SaveDataHeroesLost { get { return Data.SaveDataHeroesLost; } }
    public static int SaveDataPotionsChugged { get { return Data.SaveDataPotionsChugged; } }
    public static int SaveDataGoldEarned { get { return Data.SaveDataGoldEarned; } }
    public static int SaveDataBasicCast { get { return Data.SaveDataBasicCast; } }
    public static int SaveDataStrongCast { get { return Data.SaveDataStrongCast; } }
    public static int SaveDataUltraCast { get { return Data.SaveDataUltraCast; } }
    public static int SaveDataDistanceRun { get { return Data.SaveDataDistanceRun; } }
    public static int SaveDataWordsCreated { get { return Data.SaveDataWordsCreated; } }
    public static List<string> WordsCreatedList { get { return Data.WordsCreatedList; } }

    /// <summary>
    /// Each counter rewrites the whole XML file on every call, so one cast or one kill is one disk
    /// write.
    /// </summary>
    public static void AddPlayTime(int iSeconds) { Data.SaveDataPlayTime += iSeconds; SaveLoad.Save(); }
    public static void BasicCast() { Data.SaveDataBasicCast++; SaveLoad.Save(); }
    public static void StrongCast() { Data.SaveDataStrongCast++; SaveLoad.Save(); }
    public static void UltraCast() { Data.SaveDataUltraCast++; SaveLoad.Save(); }
    public static void ChestOpened() { Data.SaveDataChestsOpened++; SaveLoad.Save(); }
    public static void HeroLost() { Data.SaveDataHeroesLost++; SaveLoad.Save(); }
    public static void MonsterKilled() { Data.SaveDataMonstersKilled++; SaveLoad.Save(); }
    public static void PotionDrank() { Data.SaveDataPotionsChugged++; SaveLoad.Save(); }
    public static void DistanceRun(int iDistance) { Data.SaveDataDistanceRun += iDistance; SaveLoad.Save(); }

    public static void WordCreated(string sWord)
    {
        // The total counts repeats, and the list below adds a word only the first time it is seen.
        Data.SaveDataWordsCreated++;
        if (!Data.WordsCreatedList.Contains(sWord))
        {
            Data.WordsCreatedList.Add(sWord);
        }
        SaveLoad.Save();
    }

    /// <summary>
    /// Keeps the highest value, so replaying an earlier world never locks a later one again.
    /// </summary>
    public static void SetDungeonUnlock(int iDungeon)
    {
        // With 3 unlocked, SetDungeonUnlock(2) leaves 3 and SetDungeonUnlock(4) gives 4.
        Data.iSaveDataDungeonsUnlocked = Mathf.Max(Data.iSaveDataDungeonsUnlocked, iDungeon);
        SaveLoad.Save();
    }

    /// <summary>
    /// The volumes reach the listeners every time; the disk only when bSave is true, so a slider
    /// being dragged does not write on every frame.
    /// </summary>
    public static void SetGameOptions(int iDifficulty, int iResolution, bool bColorBlind, float fAudio, float fMusic, bool bSave)
    {
        Data.iDifficultySetting = iDifficulty;
        Data.iResolutionSetting = iResolution;
        Data.bColorBlindMode = bColorBlind;
        Data.fAudioVolume = fAudio;
        Data.fMusicVolume = fMusic;
        // Listeners hear the new volumes even when bSave is false, which lets MusicController
        // change the music volume at once while nothing is written.
        EventHandler.TriggerNewVolumeSettings(fAudio, fMusic);
        if (bSave)
        {
            SaveLoad.Save();
        }
    }

    public static void SetHeroSaveData(List<HeroTemplate> Heroes)
    {
        // Every entry starts as false or 0 and the list holds Heroes.Count entries, so hero IDs
        // must run from 0 to Count-1. An ID at or above Count throws before the save. With a
        // duplicate ID, the later hero wins, and a missing ID keeps the default.
        Data.SaveDataHeroUnlock = new List<bool>(new bool[Heroes.Count]);
        Data.SaveDataHeroUnlockRecently = new List<bool>(new bool[Heroes.Count]);
        Data.SaveDataHeroXP = new List<int>(new int[Heroes.Count]);
        Data.SaveDataHeroLevel = new List<int>(new int[Heroes.Count]);
        Data.SaveDataMainAttackLevel = new List<int>(new int[Heroes.Count]);
        Data.SaveDataStrongAttackLevel = new List<int>(new int[Heroes.Count]);
        Data.SaveDataUltraAttackLevel = new List<int>(new int[Heroes.Count]);
        foreach (HeroTemplate Hero in Heroes)
        {
            // Entries are placed by iHeroID rather than by position in Heroes, so the order of the
            // incoming list does not matter.
            Data.SaveDataHeroUnlock[Hero.iHeroID] = Hero.bUnlocked;
            Data.SaveDataHeroUnlockRecently[Hero.iHeroID] = Hero.bRecentlyUnlocked;
            Data.SaveDataHeroXP[Hero.iHeroID] = Hero.iXP;
            Data.SaveDataHeroLevel[Hero.iHeroID] = Hero.iLevel;
            Data.SaveDataMainAttackLevel[Hero.iHeroID] = Hero.iMainAttackLevel;
            Data.SaveDataStrongAttackLevel[Hero.iHeroID] = Hero.iStrongAttackLevel;
            Data.SaveDataUltraAttackLevel[Hero.iHeroID] = Hero.iUltraAttackLevel;
        }
        SaveLoad.Save();
    }

    public static void SetMonsterUnlocks(List<MonsterTemplate> Monsters)
    {
        // Monster IDs follow the same rule as hero IDs: they must lie in 0 to Count-1, and the
        // last duplicate wins.
        Data.SaveDataMonsterUnlock = new List<bool>(new bool[Monsters.Count]);
        Data.SaveDataMonsterUnlockRecently = new List<bool>(new bool[Monsters.Count]);
        foreach (MonsterTemplate Monster in Monsters)
        {
            Data.SaveDataMonsterUnlock[Monster.iMonsterID] = Monster.bUnlocked;
            Data.SaveDataMonsterUnlockRecently[Monster.iMonsterID] = Monster.bRecentlyUnlocked;
        }
        SaveLoad.Save();
    }

    /// <summary>
    /// "Battle0N" records lesson N as the last battle lesson done; the other lessons set their flag.
    /// </summary>
    public static void SetTutorialProgress(string sLesson)
    {
        if (sLesson.StartsWith("Battle"))
        {
            // For "Battle05", Substring(6) is "05", which parses to 5. The value is assigned
            // rather than compared, so a later "Battle02" sets 2. A bare "Battle" or a non-numeric
            // tail throws FormatException, and nothing is saved.
            Data.iBattleTutorialProgress = int.Parse(sLesson.Substring(6));
        }
        else if (sLesson == "Chest01")
        {
            Data.bChestTutComp = true;
        }
        else if (sLesson == "Trap01")
        {
            Data.bTrapTutComp = true;
        }
        else if (sLesson == "Controls01")
        {
            Data.bControlsTutComp = true;
        }
        else if (sLesson == "Death01")
        {
            Data.bDeathTutComp = true;
        }
        else if (sLesson == "LastStand01")
        {
            Data.bLastStandTutComp = true;
        }
        // This runs for any lesson name, including one matching no branch, in which case unchanged
        // data is written.
        SaveLoad.Save();
    }
}
