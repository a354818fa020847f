/*
 * Builds a fixed, in-memory catalogue of playable heroes and keeps each hero's progress in one
 * shared list indexed by hero ID. That progress is the unlock flags, XP, level and ability levels.
 * The static constructor fills every template from hard-coded values and Resources assets, resets
 * progress to defaults, overlays whatever SaveLoad.Load left in SaveData, and writes the list back
 * through SaveData.SetHeroSaveData. Methods that change progress read an entry by ID, edit it,
 * store it back at the same index and save again. CalculateStats turns a template's level and
 * bonus fields into HP, damage, mana, armor and clamped secondary stats, and the description
 * helpers fill #MA/#SA/#UA-style placeholders from per-level value arrays.
 */
using System.Collections.Generic;
using UnityEngine;

internal static class HeroLibrary
{
    /// <summary>
    /// Within this class these fields are only written by CreateLibrary and then added to HeroList;
    /// every method after that reads and writes HeroList by ID, not these fields.
    /// </summary>
    public static HeroTemplate ArcwoodRanger;
    public static HeroTemplate RiverSpirit;
    public static HeroTemplate DoyenScholar;
    public static HeroTemplate Swordmaster;
    public static HeroTemplate Silkfoot;
    public static HeroTemplate TribalHunter;
    public static HeroTemplate FlamePriestess;
    public static HeroTemplate FrostWizard;
    public static HeroTemplate StormJarl;
    public static HeroTemplate FieldCaptain;
    public static HeroTemplate MountainKing;
    public static HeroTemplate HighOracle;
    public static HeroTemplate NobleAssassin;
    public static HeroTemplate Songbird;
    public static HeroTemplate DesertKnight;
    public static HeroTemplate LordTimber;
    public static HeroTemplate NorthernEmpress;
    public static HeroTemplate RoyalShaman;
    public static HeroTemplate SantaClaus;
    public static HeroTemplate FrostySnowman;
    public static HeroTemplate PopeVocabulary;

    /// <summary>
    /// Every lookup indexes this list with iHeroID, so an entry's position must equal its iHeroID;
    /// that holds because CreateLibrary assigns IDs from a counter in the same order it adds
    /// entries.
    /// </summary>
    static List<HeroTemplate> HeroList = new List<HeroTemplate>();

    //XP Requirements
    public static int[] XPLevels = {0, 300, 1000, 3000, 7000, 12000, 18000, 34000, 65000, 100000};
    
    //Stat Multipliers
    static int iStrengthHPMultiplier = 15;
    /// <summary>
    /// Each agility point adds this much damage in CalculateDamage, while the strength multiplier
    /// above adds 15 max HP per strength point in CalculateHP.
    /// </summary>
    static int iAgilityDamageMultiplier = 4;

    //Secondary Stat Limits
    static int iMaxCritChance = 50;
    /// <summary>
    /// Bounds that CalculateStats clamps iCritAmount into; crit chance is clamped separately to
    /// 0..iMaxCritChance.
    /// </summary>
    static int iMinCritAmount = 20;
    static int iMaxCritAmount = 100;
    /// <summary>
    /// Floor for the final accuracy percentage; CalculateStats clamps 100 plus the hero's accuracy
    /// offset into 40..100, so an offset of -80 still leaves 40.
    /// </summary>
    static int iMinAccuracy = 40;

    //Mana Values
    static float fManaMultiplier = 0.05f;
    /// <summary>
    /// Multiplies the diminishing fraction in CalculateMana, which stays below 1, so unclamped mana
    /// stays below iMinMana + 6; iMaxMana then caps the result at 6.
    /// </summary>
    static int iManaScaler = 6;
    static int iMinMana = 2;
    static int iMaxMana = 6;

    /// <summary>
    /// Runs once, before the first access to any static member, so the catalogue is built and saves
    /// are loaded the first time anything touches HeroLibrary.
    /// </summary>
    static HeroLibrary()
    {
        //Setup the hero library
        CreateLibrary();
    }
    /// <summary>
    /// Has no body, but calling it still makes the static constructor run first if it has not yet
    /// run, which builds the library and loads saved progress at that point.
    /// </summary>
    public static void SetupLibrary()
    {
    }
    /// <summary>
    /// Fills every template in a fixed order and adds each to HeroList, then checks that the
    /// prefabs loaded and hands off to SaveLoadLibrary. Region order decides each hero's ID, and
    /// saved progress is read by ID. Reordering or inserting regions therefore changes which saved
    /// entry each hero receives.
    /// </summary>
    static void CreateLibrary()
    {
        // Next hero ID. It is copied into iHeroID and incremented right after each Add, so the IDs
        // run 0, 1, 2… in step with list positions.
        int i = 0;

        // Starting from an empty list keeps position 0 aligned with the first ID assigned below.
        HeroList.Clear();

        #region Arcwood Ranger ---------------------------------------------------------
        // The prefab and card texture share one Resources path; the type argument picks which
        // asset at that path comes back. The "as" cast gives null instead of throwing when nothing
        // fits, and the check after all regions reports a null prefab.
        ArcwoodRanger.HeroObject = Resources.Load("Heroes/ArcwoodRanger/ArcwoodRanger", typeof(GameObject)) as GameObject;
        ArcwoodRanger.HeroTexture = Resources.Load("Heroes/ArcwoodRanger/ArcwoodRanger", typeof(Texture)) as Texture;
        ArcwoodRanger.iHeroID = i;
        ArcwoodRanger.HeroName = "Arcwood Ranger";
        // Channels are written in 0-255 and divided by 255 into Unity's 0-1 range, e.g. red
        // 111/255 ≈ 0.435.
        ArcwoodRanger.CardColor = new Color(111f, 202f, 130f, 255f) / 255f;
        // Only this hero and River Spirit set this flag here; SaveLoadLibrary and ResetHeroes copy
        // it into bUnlocked as the default.
        ArcwoodRanger.bStartsUnlocked = true;

        // Stored as a label only; nothing in this class reads it, and stat growth comes from
        // StatGain instead.
        ArcwoodRanger.CoreAttribute = "Agility";
        ArcwoodRanger.iBaseStrength = 24;
        ArcwoodRanger.iBaseAgility = 18;
        ArcwoodRanger.iBaseIntel = 18;
        ArcwoodRanger.iBaseLuck = 15;

        // Per-level growth in the order CalculateStats reads it: [0] strength, [1] agility, [2]
        // intel, [3] luck. Each entry is multiplied by level and truncated, so at level 3 agility
        // gains (int)7.5 = 7.
        ArcwoodRanger.StatGain = new float[]{ 2f, 2.5f, 2f, 1.5f };

        // Flat amounts that CalculateStats adds to the strength and agility contributions. At
        // level 1 with no bonuses this hero gets 60 + 26*15 = 450 max HP and 10 + 20*4 = 90
        // damage.
        ArcwoodRanger.iBaseHP = 60;
        ArcwoodRanger.iBaseDamage = 10;

        // Added to iBonusArmor and clamped to 0..1000 in CalculateStats.
        ArcwoodRanger.iBaseArmor = 2;

        ArcwoodRanger.MainAttack = "Arrow";
        // GetAbilityDescription replaces #MA with the value for the current main attack level, and
        // GetLevelUpAbilityDescription replaces it with levels 1-3 joined by slashes. At main
        // level 2 this text reads "Hits enemy for 105% damage".
        ArcwoodRanger.MainAttackDescription = "Hits enemy for #MA% damage";
        // Ability arrays are indexed by ability level 0-3, so each needs four entries.
        // SaveLoadLibrary and ResetHeroes start the main attack at level 1, while ResetHeroes puts
        // strong and ultra at 0, which reads index 0.
        ArcwoodRanger.MainA = new int[] { 100, 100, 105, 110 };

        ArcwoodRanger.StrongAttack = "Quickfire";
        ArcwoodRanger.StrongAttackDescription = "Fires two shots for #SA% damage, with a chance to crit";
        // Separate text for turn-based mode; it uses the same #SA token, filled from StrongATB
        // when that array is set and otherwise from StrongA.
        ArcwoodRanger.StrongAttackDescriptionTB = "Party gains #SA% evasion for 2 turns";
        ArcwoodRanger.StrongA = new int[] { 60, 60, 70, 80 };

        ArcwoodRanger.UltraAttack = "Charged Shot";
        ArcwoodRanger.UltraAttackDescription = "Attack for #UA damage";
        ArcwoodRanger.UltraA = new int[] { 300, 300, 400, 500 };

        // Joins HeroList at position i, which is the iHeroID set above.
        HeroList.Add(ArcwoodRanger);
        // Advances the ID for the next region; without it two heroes would share an ID and later
        // lookups by ID would hit the wrong entry.
        i++;
        #endregion

        #region River Spirit -----------------------------------------------------------
        RiverSpirit.HeroObject = Resources.Load("Heroes/RiverSpirit/RiverSpirit", typeof(GameObject)) as GameObject;
        RiverSpirit.HeroTexture = Resources.Load("Heroes/RiverSpirit/RiverSpirit", typeof(Texture)) as Texture;
        RiverSpirit.iHeroID = i;
        RiverSpirit.HeroName = "River Spirit";
        RiverSpirit.CardColor = new Color(140f, 211f, 224f, 255f) / 255f;
        RiverSpirit.bStartsUnlocked = true;

        RiverSpirit.CoreAttribute = "Wisdom";
        RiverSpirit.iBaseStrength = 20;
        RiverSpirit.iBaseAgility = 10;
        RiverSpirit.iBaseIntel = 30;
        RiverSpirit.iBaseLuck = 15;

        RiverSpirit.StatGain = new float[] { 2f, 1.5f, 3f, 1.5f };

        RiverSpirit.iBaseHP = 70;
        RiverSpirit.iBaseDamage = 25;

        RiverSpirit.iBaseArmor = 1;

        RiverSpirit.MainAttack = "Splash";
        RiverSpirit.MainAttackDescription = "Hits the enemy for #MA% damage";
        RiverSpirit.MainA = new int[] { 100, 100, 105, 110 };

        RiverSpirit.StrongAttack = "Life Current";
        RiverSpirit.StrongAttackDescription = "Heals weakest party member by #SA";
        RiverSpirit.StrongA = new int[] { 20, 20, 40, 60 };

        RiverSpirit.UltraAttack = "Drench";
        RiverSpirit.UltraAttackDescription = "#UA damage and a 5 second stun";
        // This region sets only UltraA, so the turn-based and real-time texts show the same
        // per-level damage, e.g. 300 at ultra level 2.
        RiverSpirit.UltraAttackDescriptionTB = "#UA damage and a stun";
        RiverSpirit.UltraA = new int[] { 150, 150, 300, 450 };

        HeroList.Add(RiverSpirit);
        i++;
        #endregion

        #region Swordmaster ---------------------------------------------------------
        Swordmaster.HeroObject = Resources.Load("Heroes/Swordmaster/Swordmaster", typeof(GameObject)) as GameObject;
        Swordmaster.HeroTexture = Resources.Load("Heroes/Swordmaster/Swordmaster", typeof(Texture)) as Texture;
        Swordmaster.iHeroID = i;
        Swordmaster.HeroName = "Swordmaster";
        Swordmaster.CardColor = new Color(146f, 189f, 221f, 255f) / 255f;

        Swordmaster.CoreAttribute = "Strength";
        Swordmaster.iBaseStrength = 25;
        Swordmaster.iBaseAgility = 13;
        Swordmaster.iBaseIntel = 22;
        Swordmaster.iBaseLuck = 15;

        Swordmaster.StatGain = new float[] { 2.5f, 2.2f, 1.8f, 1.5f };

        Swordmaster.iBaseHP = 80;
        Swordmaster.iBaseDamage = 5;

        Swordmaster.iBaseArmor = 3;

        Swordmaster.MainAttack = "Stab";
        Swordmaster.MainAttackDescription = "Hits for 100% and adds #MA bonus damage for 20 seconds";
        Swordmaster.MainAttackDescriptionTB = "Hits for 100% and adds #MA bonus damage for 3 turns";
        // For this hero #MA is a flat bonus-damage value rather than a percentage, growing from 8
        // to 16 with main attack level.
        Swordmaster.MainA = new int[] { 8, 8, 12, 16 };

        Swordmaster.StrongAttack = "Triple Strike";
        Swordmaster.StrongAttackDescription = "3 hits for 50% - Each adds #SA bonus damage for 20 seconds";
        Swordmaster.StrongAttackDescriptionTB = "3 hits for 50% - Each adds #MA bonus damage for 3 turns";
        Swordmaster.StrongA = new int[] { 8, 8, 12, 16 };

        Swordmaster.UltraAttack = "Fury Strike";
        Swordmaster.UltraAttackDescription = "Hits enemy for #UA% damage";
        Swordmaster.UltraA = new int[] { 200, 200, 250, 300 };

        HeroList.Add(Swordmaster);
        i++;
        #endregion

        #region Silkfoot -------------------------------------------------------------
        Silkfoot.HeroObject = Resources.Load("Heroes/Silkfoot/Silkfoot", typeof(GameObject)) as GameObject;
        Silkfoot.HeroTexture = Resources.Load("Heroes/Silkfoot/Silkfoot", typeof(Texture)) as Texture;
        Silkfoot.iHeroID = i;
        Silkfoot.HeroName = "Silkfoot";
        Silkfoot.CardColor = new Color(253f, 196f, 125f, 255f) / 255f;

        Silkfoot.CoreAttribute = "Luck";
        Silkfoot.iBaseStrength = 20;
        Silkfoot.iBaseAgility = 10;
        Silkfoot.iBaseIntel = 20;
        Silkfoot.iBaseLuck = 30;

        Silkfoot.StatGain = new float[] { 2f, 1.5f, 1.5f, 3f };

        Silkfoot.iBaseHP = 80;
        Silkfoot.iBaseDamage = 24;

        Silkfoot.iBaseArmor = 4;

        Silkfoot.MainAttack = "Quick Hands";
        Silkfoot.MainAttackDescription = "Damages enemy for 100% and steals #MA gold";
        // Gold stolen at each main attack level, from 5 up to 15.
        Silkfoot.MainA = new int[] { 5, 5, 10, 15 };

        Silkfoot.StrongAttack = "Patronage";
        Silkfoot.StrongAttackDescription = "Party gains #SA armor for 20 seconds";
        Silkfoot.StrongAttackDescriptionTB = "Party gains #SA armor (3 turns)";
        Silkfoot.StrongA = new int[] { 5, 5, 15, 25 };

        Silkfoot.UltraAttack = "Hire Assassin";
        Silkfoot.UltraAttackDescription = "Damages for #UA plus a bonus based on party gold";
        Silkfoot.UltraA = new int[] { 100, 100, 150, 200 };

        HeroList.Add(Silkfoot);
        i++;
        #endregion

        #region Tribal Huntress ------------------------------------------------------------
        TribalHunter.HeroObject = Resources.Load("Heroes/TribalHunter/TribalHunter", typeof(GameObject)) as GameObject;
        TribalHunter.HeroTexture = Resources.Load("Heroes/TribalHunter/TribalHunter", typeof(Texture)) as Texture;
        TribalHunter.iHeroID = i;
        TribalHunter.HeroName = "Tribal Huntress";
        TribalHunter.CardColor = new Color(166f, 221f, 156f, 255f) / 255f;

        TribalHunter.CoreAttribute = "Agility";
        TribalHunter.iBaseStrength = 22;
        TribalHunter.iBaseAgility = 18;
        TribalHunter.iBaseIntel = 20;
        TribalHunter.iBaseLuck = 15;

        TribalHunter.StatGain = new float[] { 1.8f, 2.5f, 2.2f, 1.5f };

        TribalHunter.iBaseHP = 80;
        TribalHunter.iBaseDamage = 8;

        TribalHunter.iBaseArmor = 5;

        TribalHunter.MainAttack = "Spear Toss";
        TribalHunter.MainAttackDescription = "Hits the enemy for #MA% damage";
        TribalHunter.MainA = new int[] { 100, 100, 105, 110 };

        TribalHunter.StrongAttack = "Poison Spear";
        TribalHunter.StrongAttackDescription = "Hits for #SA, and reduces damage by #SB (10 seconds)";
        TribalHunter.StrongAttackDescriptionTB = "Hits for #SA, and reduces damage by #SB (1 turns)";
        TribalHunter.StrongA = new int[] { 125, 125, 175, 225 };
        // Fills #SB in the same description and shares iStrongAttackLevel as its index, so at
        // strong level 2 the text reads "Hits for 175, and reduces damage by 15 (10 seconds)".
        TribalHunter.StrongB = new int[] { 10, 10, 15, 20 };

        TribalHunter.UltraAttack = "Easy Prey";
        TribalHunter.UltraAttackDescription = "Hexes the enemy for #UA seconds";
        TribalHunter.UltraAttackDescriptionTB = "Hexes the enemy for 1 - #UA turns";
        // Turn-based replacement runs first and uses UltraATB, so "1 - #UA turns" becomes "1 - 3
        // turns" at ultra level 2. In real-time mode "#UA seconds" gets 12 from this array.
        TribalHunter.UltraA = new int[] { 8, 8, 12, 16 }; //Hex Time
        TribalHunter.UltraATB = new int[] { 2, 2, 3, 4 }; //Hex Turns

        HeroList.Add(TribalHunter);
        i++;
        #endregion

        #region Flame Priestess --------------------------------------------------------------
        FlamePriestess.HeroObject = Resources.Load("Heroes/FlamePriestess/FlamePriestess", typeof(GameObject)) as GameObject;
        // One of five heroes here that also load an Alt prefab into HeroTransformObject; the null
        // check after all regions covers only HeroObject, so a missing Alt prefab is not logged.
        FlamePriestess.HeroTransformObject = Resources.Load("Heroes/FlamePriestess/FlamePriestessAlt", typeof(GameObject)) as GameObject;
        FlamePriestess.HeroTexture = Resources.Load("Heroes/FlamePriestess/FlamePriestess", typeof(Texture)) as Texture;
        FlamePriestess.iHeroID = i;
        FlamePriestess.HeroName = "Flame Priestess";
        FlamePriestess.CardColor = new Color(211f, 134f, 134f, 255f) / 255f;

        FlamePriestess.CoreAttribute = "Agility";
        FlamePriestess.iBaseStrength = 15;
        FlamePriestess.iBaseAgility = 20;
        FlamePriestess.iBaseIntel = 25;
        FlamePriestess.iBaseLuck = 15;

        FlamePriestess.StatGain = new float[] { 1.5f, 3f, 2f, 1.5f };

        FlamePriestess.iBaseHP = 50;
        FlamePriestess.iBaseDamage = 10;

        FlamePriestess.iBaseArmor = 1;

        FlamePriestess.MainAttack = "Fireball";
        FlamePriestess.MainAttackDescription = "Hits the enemy for #MA% damage";
        FlamePriestess.MainA = new int[] { 100, 100, 105, 110 };

        FlamePriestess.StrongAttack = "Scorch";
        FlamePriestess.StrongAttackDescription = "Bonus crit chance/amount (#SA/#SB for 25 seconds)";
        FlamePriestess.StrongAttackDescriptionTB = "Bonus crit chance/amount (#SA/#SB for 3 turns)";
        FlamePriestess.StrongA = new int[] { 50, 50, 65, 80 };
        // Second Scorch value (#SB), indexed like StrongA, so strong level 3 shows 80/350.
        FlamePriestess.StrongB = new int[] { 150, 150, 250, 350 };

        FlamePriestess.UltraAttack = "Inner Flame";
        FlamePriestess.UltraAttackDescription = "Bonus #UA% damage for 25 seconds";
        FlamePriestess.UltraAttackDescriptionTB = "Bonus #UA% damage for 3 turns";
        FlamePriestess.UltraA = new int[] { 100, 100, 150, 200 };

        HeroList.Add(FlamePriestess);
        i++;
        #endregion

        #region Frost Wizard -------------------------------------------------------------
        FrostWizard.HeroObject = Resources.Load("Heroes/FrostWizard/FrostWizard", typeof(GameObject)) as GameObject;
        FrostWizard.HeroTexture = Resources.Load("Heroes/FrostWizard/FrostWizard", typeof(Texture)) as Texture;
        FrostWizard.iHeroID = i;
        FrostWizard.HeroName = "Frost Wizard";
        FrostWizard.CardColor = new Color(98f, 177f, 213f, 255f) / 255f;

        FrostWizard.CoreAttribute = "Wisdom";
        FrostWizard.iBaseStrength = 20;
        FrostWizard.iBaseAgility = 10;
        FrostWizard.iBaseIntel = 30;
        FrostWizard.iBaseLuck = 15;

        FrostWizard.StatGain = new float[] { 1.5f, 2f, 3f, 1.5f };

        FrostWizard.iBaseHP = 60;
        FrostWizard.iBaseDamage = 15;

        FrostWizard.iBaseArmor = 1;

        FrostWizard.MainAttack = "Snowball";
        FrostWizard.MainAttackDescription = "Hits the enemy for #MA% damage";
        FrostWizard.MainA = new int[] { 100, 100, 105, 110 };

        FrostWizard.StrongAttack = "Flash Freeze";
        FrostWizard.StrongAttackDescription = "Damages for #SA and freezes for 3 seconds";
        FrostWizard.StrongAttackDescriptionTB = "Damages for #SA with a chance to freeze";
        FrostWizard.StrongA = new int[] { 100, 100, 150, 200 };

        FrostWizard.UltraAttack = "Ice Comet";
        FrostWizard.UltraAttackDescription = "Damages for #UA and freezes for 5 seconds";
        FrostWizard.UltraAttackDescriptionTB = "Damages for #UA and freezes for 1 turn";
        FrostWizard.UltraA = new int[] { 200, 200, 300, 400 };

        HeroList.Add(FrostWizard);
        i++;
        #endregion

        #region Storm Jarl ---------------------------------------------------------------
        StormJarl.HeroObject = Resources.Load("Heroes/StormJarl/StormJarl", typeof(GameObject)) as GameObject;
        StormJarl.HeroTexture = Resources.Load("Heroes/StormJarl/StormJarl", typeof(Texture)) as Texture;
        StormJarl.iHeroID = i;
        StormJarl.HeroName = "Storm Jarl";
        StormJarl.CardColor = new Color(226f, 189f, 105f, 255f) / 255f;

        StormJarl.CoreAttribute = "Strength";
        StormJarl.iBaseStrength = 30;
        StormJarl.iBaseAgility = 10;
        StormJarl.iBaseIntel = 20;
        StormJarl.iBaseLuck = 15;

        StormJarl.StatGain = new float[] { 3f, 1.8f, 1.7f, 1.5f };

        StormJarl.iBaseHP = 70;
        StormJarl.iBaseDamage = 10;

        StormJarl.iBaseArmor = 5;

        StormJarl.MainAttack = "Smash";
        StormJarl.MainAttackDescription = "Hits the enemy for #MA% damage";
        StormJarl.MainA = new int[] { 100, 100, 105, 110 };

        StormJarl.StrongAttack = "Static Charge";
        StormJarl.StrongAttackDescription = "Enemy takes #SA damage when attacking (20 seconds)";
        StormJarl.StrongAttackDescriptionTB = "Enemy takes #SA damage when attacking (2 turns)";
        StormJarl.StrongA = new int[] { 40, 40, 70, 100 };

        StormJarl.UltraAttack = "Storm Strike";
        StormJarl.UltraAttackDescription = "Hits the enemy for #UA";
        StormJarl.UltraA = new int[] { 300, 300, 400, 500 };

        HeroList.Add(StormJarl);
        i++;
        #endregion

        #region Lansguard Captain ------------------------------------------------------
        FieldCaptain.HeroObject = Resources.Load("Heroes/FieldCaptain/FieldCaptain", typeof(GameObject)) as GameObject;
        FieldCaptain.HeroTexture = Resources.Load("Heroes/FieldCaptain/FieldCaptain", typeof(Texture)) as Texture;
        FieldCaptain.iHeroID = i;
        // HeroName is the display text that UnlockHeroByName compares, so this hero is found by
        // "Lansguard Captain", not by its field name.
        FieldCaptain.HeroName = "Lansguard Captain";
        FieldCaptain.CardColor = new Color(113f, 178f, 206f, 255f) / 255f;

        FieldCaptain.CoreAttribute = "Strength";
        FieldCaptain.iBaseStrength = 28;
        FieldCaptain.iBaseAgility = 12;
        FieldCaptain.iBaseIntel = 20;
        FieldCaptain.iBaseLuck = 15;

        FieldCaptain.StatGain = new float[] { 3f, 1.5f, 2f, 1.5f };

        FieldCaptain.iBaseHP = 70;
        FieldCaptain.iBaseDamage = 14;

        FieldCaptain.iBaseArmor = 8;

        FieldCaptain.MainAttack = "Pierce";
        FieldCaptain.MainAttackDescription = "Hits the enemy for #MA% damage";
        FieldCaptain.MainA = new int[] { 100, 100, 105, 110 };

        FieldCaptain.StrongAttack = "Fortify";
        FieldCaptain.StrongAttackDescription = "Party gains #SA armor for #SB seconds";
        FieldCaptain.StrongAttackDescriptionTB = "Party gains #SA armor for #SB turns";
        FieldCaptain.StrongA = new int[] { 10, 10, 15, 20 };
        FieldCaptain.StrongB = new int[] { 10, 10, 15, 20 };
        // In turn-based mode #SB comes from this array instead of StrongB, showing 4 turns at
        // strong level 2 rather than 15 seconds; #SA still comes from StrongA.
        FieldCaptain.StrongBTB = new int[] { 3, 3, 4, 5 };

        FieldCaptain.UltraAttack = "Rally";
        FieldCaptain.UltraAttackDescription = "Party gains #UA bonus HP for 15 seconds";
        FieldCaptain.UltraAttackDescriptionTB = "Party gains #UA bonus HP for 2 turns";
        FieldCaptain.UltraA = new int[] { 300, 300, 400, 500 };

        HeroList.Add(FieldCaptain);
        i++;
        #endregion

        #region Mountain King ---------------------------------------------------------
        MountainKing.HeroObject = Resources.Load("Heroes/MountainKing/MountainKing", typeof(GameObject)) as GameObject;
        MountainKing.HeroTexture = Resources.Load("Heroes/MountainKing/MountainKing", typeof(Texture)) as Texture;
        MountainKing.iHeroID = i;
        MountainKing.HeroName = "Mountain King";
        MountainKing.CardColor = new Color(237f, 175f, 77f, 255f) / 255f;

        MountainKing.CoreAttribute = "Luck";
        MountainKing.iBaseStrength = 28;
        MountainKing.iBaseAgility = 10;
        MountainKing.iBaseIntel = 22;
        MountainKing.iBaseLuck = 15;

        MountainKing.StatGain = new float[] { 2.3f, 1.5f, 2.2f, 2f };

        MountainKing.iBaseHP = 50;
        MountainKing.iBaseDamage = 25;

        MountainKing.iBaseArmor = 6;

        MountainKing.MainAttack = "Pickaxe";
        MountainKing.MainAttackDescription = "Hits the enemy for #MA% damage";
        MountainKing.MainA = new int[] { 100, 100, 105, 110 };

        MountainKing.StrongAttack = "Tremor";
        MountainKing.StrongAttackDescription = "Damages the enemy for #SA";
        MountainKing.StrongA = new int[] { 100, 100, 150, 200 };

        MountainKing.UltraAttack = "Quake";
        MountainKing.UltraAttackDescription = "Damages for #UA. #UB% chance of casting Tremor";
        MountainKing.UltraA = new int[] { 300, 300, 350, 400 };
        // Percent chance shown for #UB, indexed by ultra level like UltraA, so level 2 reads 350
        // damage and 60%.
        MountainKing.UltraB = new int[] { 50, 50, 60, 70 };

        HeroList.Add(MountainKing);
        i++;
        #endregion

        #region High Oracle ------------------------------------------------------------
        HighOracle.HeroObject = Resources.Load("Heroes/HighOracle/HighOracle", typeof(GameObject)) as GameObject;
        HighOracle.HeroTexture = Resources.Load("Heroes/HighOracle/HighOracle", typeof(Texture)) as Texture;
        HighOracle.iHeroID = i;
        HighOracle.HeroName = "High Oracle";
        HighOracle.CardColor = new Color(217f, 166f, 189f, 255f) / 255f;

        HighOracle.CoreAttribute = "Luck";
        HighOracle.iBaseStrength = 16;
        HighOracle.iBaseAgility = 14;
        HighOracle.iBaseIntel = 25;
        HighOracle.iBaseLuck = 20;

        HighOracle.StatGain = new float[] { 2f, 1.5f, 1.5f, 3f };

        HighOracle.iBaseHP = 80;
        HighOracle.iBaseDamage = 18;

        HighOracle.iBaseArmor = 2;

        HighOracle.MainAttack = "Bolt";
        HighOracle.MainAttackDescription = "Hits the enemy for #MA% damage";
        HighOracle.MainA = new int[] { 100, 100, 105, 110 };

        HighOracle.StrongAttack = "Flash";
        HighOracle.StrongAttackDescription = "100% damage, and lowers accuracy by #SA% for 10 seconds";
        HighOracle.StrongAttackDescriptionTB = "100% damage, and lowers accuracy by #SA% for 2 turns";
        HighOracle.StrongA = new int[] { 20, 20, 40, 60 };

        HighOracle.UltraAttack = "Prophecy";
        HighOracle.UltraAttackDescription = "Gain an additional #UA% gold on defeat";
        HighOracle.UltraA = new int[] { 20, 20, 30, 40 };

        HeroList.Add(HighOracle);
        i++;
        #endregion

        #region Noble Assassin --------------------------------------------------------------------
        NobleAssassin.HeroObject = Resources.Load("Heroes/NobleAssassin/NobleAssassin", typeof(GameObject)) as GameObject;
        NobleAssassin.HeroTexture = Resources.Load("Heroes/NobleAssassin/NobleAssassin", typeof(Texture)) as Texture;
        NobleAssassin.iHeroID = i;
        NobleAssassin.HeroName = "Noble Assassin";
        NobleAssassin.CardColor = new Color(139f, 143f, 166f, 255f) / 255f;

        NobleAssassin.CoreAttribute = "Agility";
        NobleAssassin.iBaseStrength = 20;
        NobleAssassin.iBaseAgility = 20;
        NobleAssassin.iBaseIntel = 20;
        NobleAssassin.iBaseLuck = 15;

        NobleAssassin.StatGain = new float[] { 2f, 2.3f, 2.2f, 1.5f };

        NobleAssassin.iBaseHP = 80;
        NobleAssassin.iBaseDamage = 8;

        NobleAssassin.iBaseArmor = 2;

        NobleAssassin.MainAttack = "Cut";
        NobleAssassin.MainAttackDescription = "Hits the enemy for #MA% damage";
        NobleAssassin.MainA = new int[] { 100, 100, 105, 110 };

        NobleAssassin.StrongAttack = "Smokebomb";
        NobleAssassin.StrongAttackDescription = "#SA% damage immunity for 15 seconds";
        NobleAssassin.StrongAttackDescriptionTB = "#SA% damage immunity for 2 turns";
        NobleAssassin.StrongA = new int[] { 25, 25, 40, 65 };

        NobleAssassin.UltraAttack = "Backstab";
        NobleAssassin.UltraAttackDescription = "Removes #UA% of enemy HP";
        NobleAssassin.UltraA = new int[] { 30, 30, 40, 50 };

        HeroList.Add(NobleAssassin);
        i++;
        #endregion

        #region Songbird -------------------------------------------------------------------------
        Songbird.HeroObject = Resources.Load("Heroes/Songbird/Songbird", typeof(GameObject)) as GameObject;
        Songbird.HeroTexture = Resources.Load("Heroes/Songbird/Songbird", typeof(Texture)) as Texture;
        Songbird.iHeroID = i;
        Songbird.HeroName = "Songbird";
        Songbird.CardColor = new Color(235f, 203f, 123f, 255f) / 255f;

        Songbird.CoreAttribute = "Wisdom";
        Songbird.iBaseStrength = 22;
        Songbird.iBaseAgility = 12;
        Songbird.iBaseIntel = 26;
        Songbird.iBaseLuck = 15;

        Songbird.StatGain = new float[] { 2f, 2f, 2.5f, 1.5f };

        Songbird.iBaseHP = 80;
        Songbird.iBaseDamage = 10;

        Songbird.iBaseArmor = 1;

        Songbird.MainAttack = "Strum";
        Songbird.MainAttackDescription = "Hits the enemy for #MA% damage";
        Songbird.MainA = new int[] { 100, 100, 105, 110 };

        Songbird.StrongAttack = "Lullaby";
        Songbird.StrongAttackDescription = "Enemy sleeps for #SA seconds, or until attacked";
        Songbird.StrongAttackDescriptionTB = "Enemy is weaked by #SA% for 2 turns";
        Songbird.StrongA = new int[]{ 3, 3, 4, 5 };
        // Because turn-based replacement runs first, in turn-based mode #SA gets 40 at strong
        // level 2 from this array; in real-time mode the sleep text gets 4 from StrongA.
        Songbird.StrongATB = new int[]{ 30, 30, 40, 50 };

        Songbird.UltraAttack = "Healing Song";
        Songbird.UltraAttackDescription = "Heals the party for #UA%";
        Songbird.UltraA = new int[]{ 10, 10, 15, 20 };

        HeroList.Add(Songbird);
        i++;
        #endregion

        #region Lord Timber -----------------------------------------------------------
        LordTimber.HeroObject = Resources.Load("Heroes/LordTimber/LordTimber", typeof(GameObject)) as GameObject;
        LordTimber.HeroTransformObject = Resources.Load("Heroes/LordTimber/LordTimberAlt", typeof(GameObject)) as GameObject;
        LordTimber.HeroTexture = Resources.Load("Heroes/LordTimber/LordTimber", typeof(Texture)) as Texture;
        LordTimber.iHeroID = i;
        LordTimber.HeroName = "Lord Timber";
        LordTimber.CardColor = new Color(145f, 117f, 159f, 255f) / 255f;

        LordTimber.CoreAttribute = "Strength";
        LordTimber.iBaseStrength = 28;
        LordTimber.iBaseAgility = 12;
        LordTimber.iBaseIntel = 20;
        LordTimber.iBaseLuck = 15;

        LordTimber.StatGain = new float[] { 2.5f, 1.8f, 2.2f, 1.5f };

        LordTimber.iBaseHP = 80;
        LordTimber.iBaseDamage = 12;

        LordTimber.iBaseArmor = 4;

        LordTimber.MainAttack = "Slash";
        LordTimber.MainAttackDescription = "Hits the enemy for #MA% damage";
        LordTimber.MainA = new int[] { 100, 100, 105, 110 };

        LordTimber.StrongAttack = "Shout";
        LordTimber.StrongAttackDescription = "Damages for #SA (plus a stun when in True Form)";
        LordTimber.StrongA = new int[]{ 120, 120, 160, 200 };

        LordTimber.UltraAttack = "True Form";
        LordTimber.UltraAttackDescription = "Bonus #UA damage plus #UB% lifesteal for 25 seconds";
        LordTimber.UltraAttackDescriptionTB = "Bonus #UA damage plus #UB% lifesteal for 3 turns";
        LordTimber.UltraA = new int[]{ 50, 50, 100, 150 };
        LordTimber.UltraB = new int[]{ 50, 50, 75, 100 };

        HeroList.Add(LordTimber);
        i++;
        #endregion

        #region Northern Empress ----------------------------------------------------
        NorthernEmpress.HeroObject = Resources.Load("Heroes/NorthernEmpress/NorthernEmpress", typeof(GameObject)) as GameObject;
        NorthernEmpress.HeroTexture = Resources.Load("Heroes/NorthernEmpress/NorthernEmpress", typeof(Texture)) as Texture;
        NorthernEmpress.iHeroID = i;
        NorthernEmpress.HeroName = "Northern Empress";
        NorthernEmpress.CardColor = new Color(114f, 190f, 193f, 255f) / 255f;

        NorthernEmpress.CoreAttribute = "Agility";
        NorthernEmpress.iBaseStrength = 20;
        NorthernEmpress.iBaseAgility = 18;
        NorthernEmpress.iBaseIntel = 22;
        NorthernEmpress.iBaseLuck = 15;

        NorthernEmpress.StatGain = new float[] { 1.8f, 2.5f, 2.2f, 1.5f };

        NorthernEmpress.iBaseHP = 70;
        NorthernEmpress.iBaseDamage = 8;

        NorthernEmpress.iBaseArmor = 1;

        NorthernEmpress.MainAttack = "Dagger";
        NorthernEmpress.MainAttackDescription = "Hits the enemy for #MA% damage";
        NorthernEmpress.MainA = new int[] { 100, 100, 105, 110 };

        NorthernEmpress.StrongAttack = "Focus";
        NorthernEmpress.StrongAttackDescription = "Party gains #SA damage and #SB crit chance for 15 seconds";
        NorthernEmpress.StrongA = new int[] { 20, 20, 40, 60 };
        NorthernEmpress.StrongB = new int[] { 50, 50, 60, 75 };

        NorthernEmpress.UltraAttack = "Charm";
        NorthernEmpress.UltraAttackDescription = "The enemy will not attack for #UA seconds";
        NorthernEmpress.UltraAttackDescriptionTB = "The enemy will not attack for 1 - #UA turns";
        NorthernEmpress.UltraA = new int[]{ 8, 8, 12, 16 }; //Charm Time
        NorthernEmpress.UltraATB = new int[]{ 2, 2, 3, 4 }; //Charm Turns

        HeroList.Add(NorthernEmpress);
        i++;
        #endregion

        #region Forest Shaman ---------------------------------------------------
        RoyalShaman.HeroObject = Resources.Load("Heroes/RoyalShaman/RoyalShaman", typeof(GameObject)) as GameObject;
        RoyalShaman.HeroTexture = Resources.Load("Heroes/RoyalShaman/RoyalShaman", typeof(Texture)) as Texture;
        RoyalShaman.iHeroID = i;
        // Display name differs from the field and asset name; UnlockHeroByName needs "Forest
        // Shaman".
        RoyalShaman.HeroName = "Forest Shaman";
        RoyalShaman.CardColor = new Color(171f, 204f, 115f, 255f) / 255f;

        RoyalShaman.CoreAttribute = "Wisdom";
        RoyalShaman.iBaseStrength = 22;
        RoyalShaman.iBaseAgility = 10;
        RoyalShaman.iBaseIntel = 28;
        RoyalShaman.iBaseLuck = 15;

        RoyalShaman.StatGain = new float[] { 2f, 1.5f, 3f, 1.5f };

        RoyalShaman.iBaseHP = 60;
        RoyalShaman.iBaseDamage = 28;

        RoyalShaman.iBaseArmor = 2;

        RoyalShaman.MainAttack = "Leaf Slice";
        RoyalShaman.MainAttackDescription = "Hits the enemy for #MA% damage";
        RoyalShaman.MainA = new int[] { 100, 100, 105, 110 };

        RoyalShaman.StrongAttack = "Nature's Cloak";
        RoyalShaman.StrongAttackDescription = "Party gains #SA% evasion for 12 seconds";
        RoyalShaman.StrongAttackDescriptionTB = "Party gains #SA% evasion for 2 turns";
        RoyalShaman.StrongA = new int[] { 30, 30, 40, 50 };

        RoyalShaman.UltraAttack = "Healing Wind";
        RoyalShaman.UltraAttackDescription = "Each party member heals #UA";
        RoyalShaman.UltraA = new int[] { 100, 100, 200, 300 };

        HeroList.Add(RoyalShaman);
        i++;
        #endregion

        #region Santa Claus -----------------------------------------------------
        SantaClaus.HeroObject = Resources.Load("Heroes/SantaClaus/SantaClaus", typeof(GameObject)) as GameObject;
        SantaClaus.HeroTransformObject = Resources.Load("Heroes/SantaClaus/SantaClausAlt", typeof(GameObject)) as GameObject;
        SantaClaus.HeroTexture = Resources.Load("Heroes/SantaClaus/SantaClaus", typeof(Texture)) as Texture;
        SantaClaus.iHeroID = i;
        SantaClaus.HeroName = "Santa Claus";
        SantaClaus.CardColor = new Color(183f, 86f, 86f, 255f) / 255f;

        SantaClaus.CoreAttribute = "Strength";
        SantaClaus.iBaseStrength = 28;
        SantaClaus.iBaseAgility = 12;
        SantaClaus.iBaseIntel = 20;
        SantaClaus.iBaseLuck = 15;

        SantaClaus.StatGain = new float[] { 2.5f, 1.8f, 2.2f, 1.5f };

        SantaClaus.iBaseHP = 80;
        SantaClaus.iBaseDamage = 12;

        SantaClaus.iBaseArmor = 4;

        SantaClaus.MainAttack = "Gift Exchange";
        SantaClaus.MainAttackDescription = "Hits the enemy for #MA% damage";
        SantaClaus.MainA = new int[] { 100, 100, 105, 110 };

        SantaClaus.StrongAttack = "Tree Assault";
        SantaClaus.StrongAttackDescription = "Damages the enemy for #SA";
        SantaClaus.StrongA = new int[]{ 120, 120, 160, 200 };

        SantaClaus.UltraAttack = "Naughty or Nice";
        SantaClaus.UltraAttackDescription = "Either damages enemy for #UA, or heals them for #UB";
        SantaClaus.UltraA = new int[]{ 600, 600, 800, 1000 };
        // Indexed by ultra level like UltraA, so the heal falls as the level rises (200, 100, then
        // 1 at level 3) while the damage rises to 1000.
        SantaClaus.UltraB = new int[]{ 200, 200, 100, 1 };

        HeroList.Add(SantaClaus);
        i++;
        #endregion

        #region Frosty Snowman --------------------------------------------------
        FrostySnowman.HeroObject = Resources.Load("Heroes/FrostySnowman/FrostySnowman", typeof(GameObject)) as GameObject;
        FrostySnowman.HeroTransformObject = Resources.Load("Heroes/FrostySnowman/FrostySnowmanAlt", typeof(GameObject)) as GameObject;
        FrostySnowman.HeroTexture = Resources.Load("Heroes/FrostySnowman/FrostySnowman", typeof(Texture)) as Texture;
        FrostySnowman.iHeroID = i;
        // UnlockHeroByName matches this display name, "Enchanted Snowman", not the field name.
        FrostySnowman.HeroName = "Enchanted Snowman";
        FrostySnowman.CardColor = new Color(244f, 149f, 97f, 255f) / 255f;

        FrostySnowman.CoreAttribute = "Agility";
        FrostySnowman.iBaseStrength = 15;
        FrostySnowman.iBaseAgility = 20;
        FrostySnowman.iBaseIntel = 25;
        FrostySnowman.iBaseLuck = 15;

        FrostySnowman.StatGain = new float[] { 1.5f, 3f, 2f, 1.5f };

        FrostySnowman.iBaseHP = 50;
        FrostySnowman.iBaseDamage = 10;

        FrostySnowman.iBaseArmor = 1;

        FrostySnowman.MainAttack = "Coal Toss";
        FrostySnowman.MainAttackDescription = "Hits the enemy for #MA% damage";
        FrostySnowman.MainA = new int[] { 100, 100, 105, 110 };

        FrostySnowman.StrongAttack = "Spit Carrot";
        FrostySnowman.StrongAttackDescription = "Shoot for #SA% damage, with a chance to crit";
        FrostySnowman.StrongA = new int[] { 100, 100, 120, 150 };
        
        FrostySnowman.UltraAttack = "Tasty Cocoa";
        FrostySnowman.UltraAttackDescription = "Offer enemy some cocoa and charm them for #UAs";
        FrostySnowman.UltraA = new int[] { 8, 8, 12, 16 };

        HeroList.Add(FrostySnowman);
        i++;
        #endregion

    #region Pope Vocabulary IX -----------------------------------------------
        PopeVocabulary.HeroObject = Resources.Load("Heroes/PopeVocabulary/PopeVocabulary", typeof(GameObject)) as GameObject;
        PopeVocabulary.HeroTransformObject = Resources.Load("Heroes/PopeVocabulary/PopeVocabularyAlt", typeof(GameObject)) as GameObject;
        PopeVocabulary.HeroTexture = Resources.Load("Heroes/PopeVocabulary/PopeVocabulary", typeof(Texture)) as Texture;
        PopeVocabulary.iHeroID = i;
        PopeVocabulary.HeroName = "Pope Vocabulary IX";
        PopeVocabulary.CardColor = new Color(222f, 179f, 236f, 255f) / 255f;

        PopeVocabulary.CoreAttribute = "Wisdom";
        PopeVocabulary.iBaseStrength = 22;
        PopeVocabulary.iBaseAgility = 10;
        PopeVocabulary.iBaseIntel = 28;
        PopeVocabulary.iBaseLuck = 15;

        PopeVocabulary.StatGain = new float[] { 2f, 1.5f, 3f, 1.5f };

        PopeVocabulary.iBaseHP = 60;
        PopeVocabulary.iBaseDamage = 28;

        PopeVocabulary.iBaseArmor = 2;

        PopeVocabulary.MainAttack = "Pew";
        PopeVocabulary.MainAttackDescription = "Hits the enemy for #MA% damage";
        PopeVocabulary.MainA = new int[] { 100, 100, 105, 110 };

        PopeVocabulary.StrongAttack = "Papal Power";
        PopeVocabulary.StrongAttackDescription = "Party gains #SA damage for 10 seconds";
        // Index 0 (50) differs from index 1 (75) here; GetLevelUpAbilityDescription shows only
        // indices 1-3, giving "75/100/100".
        PopeVocabulary.StrongA = new int[] { 50, 75, 100, 100 };

        PopeVocabulary.UltraAttack = "Divine Intervention";
        PopeVocabulary.UltraAttackDescription = "Removes #UA% of enemy HP, returns half after 4s";
        PopeVocabulary.UltraA = new int[] { 50, 50, 60, 70 };

        HeroList.Add(PopeVocabulary);
        i++;
        #endregion

        //Check if any objects could not load
        foreach (HeroTemplate h in HeroList)
        {
            // A missing prefab is only logged; the hero stays in the list with a null HeroObject
            // and keeps its ID.
            if(h.HeroObject == null) Debug.Log("ERROR: COULD NOT LOAD HERO " + h.HeroName);
        }

        //Load hero library
        SaveLoadLibrary();
    }
    /// <summary>
    /// Resets every hero to default progress and lets SaveLoad.Load fill SaveData. Saved values are
    /// overlaid only if that load succeeded. The merged list is then written back, so SaveData
    /// matches the list even when no save existed.
    /// </summary>
    static void SaveLoadLibrary()
    {
        //Start Library
        foreach (HeroTemplate h in HeroList.ToArray())
        {
            // The loop runs over a ToArray snapshot because assigning through the indexer of the
            // list being enumerated would make List's enumerator throw on its next step.
            HeroTemplate Hero = HeroList[h.iHeroID];
            // Defaults: unlocked only if the template starts unlocked, level 1, main attack level
            // 1; strong and ultra levels are left as they are.
            Hero.bUnlocked =  Hero.bStartsUnlocked;
            Hero.iLevel = 1;
            Hero.iMainAttackLevel = 1;
            HeroList[h.iHeroID] = Hero;
        }

        // Must run before the bLoadedProperly check, since that flag and the saved lists come from
        // this load.
        SaveLoad.Load();

        // On a failed load the defaults above stay, and the next line writes them into SaveData.
        if(SaveData.bLoadedProperly) UpdateHeroLibraryWithSaveData();
        // Writes the current list into SaveData, so a failed load leaves SaveData holding the
        // default progress.
        SaveData.SetHeroSaveData(HeroList);
    }
    /// <summary>
    /// Copies seven saved progress values by ID for each hero whose ID is below the number of saved
    /// unlock flags. Heroes with higher IDs keep the defaults, so a save holding 17 flags leaves
    /// IDs 17 and 18 untouched.
    /// </summary>
    static void UpdateHeroLibraryWithSaveData()
    {
        foreach (HeroTemplate h in HeroList.ToArray())
        {
            HeroTemplate Hero = HeroList[h.iHeroID];
            // Only the unlock list's length is checked; the other saved lists are read at the same
            // index, so each must be at least as long.
            if(SaveData.SaveDataHeroUnlock.Count > h.iHeroID)
            {
                Hero.bUnlocked = SaveData.SaveDataHeroUnlock[h.iHeroID];
                Hero.bRecentlyUnlocked = SaveData.SaveDataHeroUnlockRecently[h.iHeroID];
                Hero.iXP = SaveData.SaveDataHeroXP[h.iHeroID];
                Hero.iLevel = SaveData.SaveDataHeroLevel[h.iHeroID];
                Hero.iMainAttackLevel = SaveData.SaveDataMainAttackLevel[h.iHeroID];

                Hero.iStrongAttackLevel = SaveData.SaveDataStrongAttackLevel[h.iHeroID];
                Hero.iUltraAttackLevel = SaveData.SaveDataUltraAttackLevel[h.iHeroID];

                HeroList[h.iHeroID] = Hero;
            }
        }
    }
    /// <summary>
    /// Recomputes stats on the entry for ID i with health set to full and returns the result
    /// without storing it back into HeroList.
    /// </summary>
    public static HeroTemplate GetHero(int i)
    {
        HeroTemplate Hero = HeroList[i];

        Hero = CalculateStats(Hero, true);

       return Hero;
    }
    /// <summary>
    /// Picks with equal odds among all heroes, locked or not, and retries until the chosen ID is
    /// not in the current party. At least one hero must be outside the party or the loop never
    /// ends.
    /// </summary>
    public static HeroTemplate GetRandomHero()
    {
        List<int> PartyHeroIDs = PartyManager.GetPartyHeroIDs();

        List<HeroTemplate> RandomHeroList = new List<HeroTemplate>();

        foreach (HeroTemplate h in HeroList)
        {
            RandomHeroList.Add(h);
        }

        bool bInvalidChoice = true;
        int iChoice = -1;
        while(bInvalidChoice)
        {
            bInvalidChoice = false;
            // Unity's integer Random.Range excludes the upper bound, so the index stays within
            // 0..Count-1.
            iChoice = RandomHeroList[Random.Range(0, RandomHeroList.Count)].iHeroID;

            //Check if hero is in party already
            foreach (int i in PartyHeroIDs)
            {
                if(iChoice == i)
                {
                    bInvalidChoice = true;
                }
            }
        }

        HeroTemplate Hero = HeroList[iChoice];
        Hero.iStrength = Hero.iBaseStrength + Hero.iLevel;
        Hero.iAgility = Hero.iBaseAgility + Hero.iLevel;
        Hero.iIntel = Hero.iBaseIntel + Hero.iLevel;
        Hero.iLuck = Hero.iBaseLuck + Hero.iLevel;
        // Passing true gives the returned hero full health; the result is not stored in HeroList.
        Hero = CalculateStats(Hero, true);

        return Hero;
    }
    /// <summary>
    /// Returns the shared list itself, so a caller that adds, removes or replaces entries changes
    /// the library and can break the rule that position equals ID.
    /// </summary>
    public static List<HeroTemplate> GetAllHeroes()
    {
        return HeroList;
    }
    /// <summary>
    /// Acts only on a locked hero, so a second call does not set bRecentlyUnlocked again or save
    /// again.
    /// </summary>
    public static void UnlockHero(int i)
    {
        if(HeroList[i].bUnlocked == false)
        {
            HeroTemplate Hero = HeroList[i];
            Hero.bUnlocked = true;
            Hero.bRecentlyUnlocked = true;
            HeroList[i] = Hero;
            
            SaveData.SetHeroSaveData(HeroList);
            
            Debug.Log(HeroList[i].HeroName + " HAS BEEN UNLOCKED\n");
        }
    }
    /// <summary>
    /// Matches HeroName, the display text, and stops at the first match; an unknown name changes
    /// nothing. Unlike UnlockHero it does not check bUnlocked first, so each call sets
    /// bRecentlyUnlocked and saves.
    /// </summary>
    public static void UnlockHeroByName(string Name)
    {
        for (int i = 0; i < HeroList.Count; i++)
        {
            if(HeroList[i].HeroName == Name)
            {
                HeroTemplate Hero = HeroList[i];
                Hero.bUnlocked = true;
                Hero.bRecentlyUnlocked = true;
                HeroList[i] = Hero;
            
                SaveData.SetHeroSaveData(HeroList);
            
                Debug.Log(HeroList[i].HeroName + " HAS BEEN UNLOCKED\n");
                break;
            }   
        }

    }
    /// <summary>
    /// Clears the "new" flag and saves only when it was set, avoiding a save when nothing changes.
    /// </summary>
    public static void HeroNoLongerNew(int i)
    {
        if(HeroList[i].bRecentlyUnlocked)
        {
            HeroTemplate Hero = HeroList[i];
            Hero.bRecentlyUnlocked = false;
            HeroList[i] = Hero;
            
            SaveData.SetHeroSaveData(HeroList);
        }
    }
    /// <summary>
    /// Restores starting progress for every hero and saves once at the end; bRecentlyUnlocked is
    /// left as it was.
    /// </summary>
    public static void ResetHeroes()
    {
        foreach (HeroTemplate h in HeroList.ToArray())
        {
            HeroTemplate Hero = HeroList[h.iHeroID];
            
            if(Hero.bStartsUnlocked) Hero.bUnlocked = true;
            else Hero.bUnlocked = false;

            Hero.iXP = 0;
            Hero.iLevel = 1;

            Hero.iMainAttackLevel = 1;
            Hero.iStrongAttackLevel = 0;
            Hero.iUltraAttackLevel = 0;

            HeroList[h.iHeroID] = Hero;
        }

        SaveData.SetHeroSaveData(HeroList);
    }

    #region Ability Descriptions
    /// <summary>
    /// Fills placeholders in s from the hero's current ability levels. In turn-based mode the TB
    /// arrays go first, and string.Replace removes every occurrence of a token, so a later
    /// replacement of the same token finds nothing and the TB value wins. Tokens whose array is
    /// null stay in the text.
    /// </summary>
    public static string GetAbilityDescription(HeroTemplate Hero, string s)
    {
        //Turn Based Replacement (Can Overwrite remaining texts)
        if(MiscValues.IsZenTurnBased())
        {
            // Each array is indexed by the hero's level for that ability, so levels must stay
            // within 0-3 for the four-entry arrays.
            if(Hero.StrongATB != null) s = s.Replace("#SA", Hero.StrongATB[Hero.iStrongAttackLevel].ToString());
            if(Hero.StrongBTB != null) s = s.Replace("#SB", Hero.StrongBTB[Hero.iStrongAttackLevel].ToString());
            if(Hero.UltraATB != null) s = s.Replace("#UA", Hero.UltraATB[Hero.iUltraAttackLevel].ToString());
            if(Hero.UltraBTB != null) s = s.Replace("#UB", Hero.UltraBTB[Hero.iUltraAttackLevel].ToString());
        }

        // Example: Arcwood Ranger at main level 2 turns "Hits enemy for #MA% damage" into "Hits
        // enemy for 105% damage".
        if(Hero.MainA != null) s = s.Replace("#MA", Hero.MainA[Hero.iMainAttackLevel].ToString());
        if(Hero.MainB != null) s = s.Replace("#MB", Hero.MainB[Hero.iMainAttackLevel].ToString());

        if(Hero.StrongA != null) s = s.Replace("#SA", Hero.StrongA[Hero.iStrongAttackLevel].ToString());
        if(Hero.StrongB != null) s = s.Replace("#SB", Hero.StrongB[Hero.iStrongAttackLevel].ToString());

        if(Hero.UltraA != null) s = s.Replace("#UA", Hero.UltraA[Hero.iUltraAttackLevel].ToString());
        if(Hero.UltraB != null) s = s.Replace("#UB", Hero.UltraB[Hero.iUltraAttackLevel].ToString());

        return s;
    }
    /// <summary>
    /// Uses the same token order and turn-based precedence as GetAbilityDescription, but shows the
    /// values for levels 1, 2 and 3 joined by "/". River Spirit's heal text becomes "Heals weakest
    /// party member by 20/40/60".
    /// </summary>
    public static string GetLevelUpAbilityDescription(HeroTemplate Hero, string s)
    {
        //Turn Based Replacement (Can Overwrite remaining texts)
        if(MiscValues.IsZenTurnBased())
        {
            if(Hero.StrongATB != null) s = s.Replace("#SA", Hero.StrongATB[1] + "/" + Hero.StrongATB[2] + "/" + Hero.StrongATB[3]);
            if(Hero.StrongBTB != null) s = s.Replace("#SB", Hero.StrongBTB[1] + "/" + Hero.StrongBTB[2] + "/" + Hero.StrongBTB[3]);
            if(Hero.UltraATB != null) s = s.Replace("#UA", Hero.UltraATB[1] + "/" + Hero.UltraATB[2] + "/" + Hero.UltraATB[3]);
            if(Hero.UltraBTB != null) s = s.Replace("#UB", Hero.UltraBTB[1] + "/" + Hero.UltraBTB[2] + "/" + Hero.UltraBTB[3]);
        }

        if(Hero.MainA != null) s = s.Replace("#MA", Hero.MainA[1] + "/" + Hero.MainA[2] + "/" + Hero.MainA[3]);
        if(Hero.MainB != null) s = s.Replace("#MB", Hero.MainB[1] + "/" + Hero.MainB[2] + "/" + Hero.MainB[3]);

        if(Hero.StrongA != null) s = s.Replace("#SA", Hero.StrongA[1] + "/" + Hero.StrongA[2] + "/" + Hero.StrongA[3]);
        if(Hero.StrongB != null) s = s.Replace("#SB", Hero.StrongB[1] + "/" + Hero.StrongB[2] + "/" + Hero.StrongB[3]);

        if(Hero.UltraA != null) s = s.Replace("#UA", Hero.UltraA[1] + "/" + Hero.UltraA[2] + "/" + Hero.UltraA[3]);
        if(Hero.UltraB != null) s = s.Replace("#UB", Hero.UltraB[1] + "/" + Hero.UltraB[2] + "/" + Hero.UltraB[3]);

        return s;
    }
    #endregion

    #region XP
    /// <summary>
    /// Adds XP, raises the level while total XP is strictly above the threshold at the current
    /// level, recomputes stats, stores the hero in HeroList and saves. From level 1 with 250 XP,
    /// +100 gives 350 &gt; 300, so level 2; 350 is not above 1000, so it stops. From 0 XP, +5000
    /// passes 300, 1000 and 3000 to reach level 4. Exactly 300 does not level up.
    /// </summary>
    public static HeroTemplate AddXPToHero(HeroTemplate Hero, int XP)
    {
        // Cleared first so the flag reports only levels gained in this call.
        Hero.bLevelledRecently = false;

        // Levels run up to XPLevels.Length - 1, which is 9 for the ten thresholds; only heroes
        // below that can gain XP.
        if (Hero.iLevel < XPLevels.Length - 1)
        {
            // XP is added before the loop, so a single award can cross several thresholds.
            Hero.iXP += XP;

            //Check if hero completed level
            while(Hero.iXP > XPLevels[Hero.iLevel])
            {
                //Log level gain
                Hero.iLevel++;

                //Flag as levelled recently
                Hero.bLevelledRecently = true;

                //Check if hero reached max level
                if (Hero.iLevel == XPLevels.Length - 1)
                {
                    // Reaching the top level pins XP at the final threshold, 100000, and drops any
                    // excess.
                    Hero.iXP = XPLevels[XPLevels.Length - 1];
                    break;
                }
            }
        }
        else
        {
            // At max level the award is discarded and XP stays pinned at 100000.
            Hero.iXP = XPLevels[XPLevels.Length - 1];
        }

        // Health resets to full only when this call gained a level; otherwise current HP is kept.
        Hero = CalculateStats(Hero, Hero.bLevelledRecently);

        // Replaces the library entry at this ID with the passed hero, including whatever bonus and
        // current-HP fields it carries.
        HeroList[Hero.iHeroID] = Hero;

        SaveData.SetHeroSaveData(HeroList);

        return Hero;
    }
    /// <summary>
    /// Counts how many of the first nine thresholds XP has reached, inclusive: 0 XP gives 1, 1000
    /// gives 3, 65000 or more gives 9, the top level, and negative XP gives 0.
    /// </summary>
    public static int iCalculateHeroLevelFromXP(int iXP)
    {
        //Work out what level the hero shoud be
        int iNewLevel = 0;
        for (int i = 0; i < XPLevels.Length - 1; i++)
        {
            if (iXP >= XPLevels[i]) iNewLevel++;
        }

        //Return level
        return iNewLevel;
    }
    /// <summary>
    /// Returns a width in the same units as iMaxWidth for progress from the previous threshold to
    /// the next. At 650 XP the level is 2, so the fraction is (650-300)/(1000-300) = 0.5, and a 200
    /// width gives 100. Ceil makes any progress show at least 1 (301 XP gives 1). XP must be
    /// non-negative, since level 0 would index before the array start.
    /// </summary>
    public static int CalculateXPBarWidth(int iXP, int iMaxWidth)
    {
        //Calculate XP statistics
        int iPercentBarFilled = 0;
        int iHeroLevel = iCalculateHeroLevelFromXP(iXP);

        //Check if Max Level
        if(iHeroLevel == XPLevels.Length - 1)
        {
            // Top level always shows a full bar.
            iPercentBarFilled = iMaxWidth;
        }
        else
        {
            iPercentBarFilled = (int)Mathf.Ceil(iMaxWidth * (float)(iXP - XPLevels[iHeroLevel - 1]) / (float)(XPLevels[iHeroLevel] - XPLevels[iHeroLevel - 1]));
        }

        return iPercentBarFilled;
    }
    /// <summary>
    /// Accepts "MAIN", "STRONG" or "ULTRA"; any other string leaves levels unchanged but still
    /// stores the hero and saves. Nothing caps the level here, and the description helpers index
    /// four-entry arrays, so levels must not go past 3.
    /// </summary>
    public static void LevelUpAbility(string s, HeroTemplate Hero)
    {
        switch(s)
        {
            case "MAIN":
                Hero.iMainAttackLevel++;
            break;
            case "STRONG":
                Hero.iStrongAttackLevel++;
            break;
            case "ULTRA":
                Hero.iUltraAttackLevel++;
            break;
        }

        // Stores the passed hero at its ID, so its other fields also overwrite the library entry.
        HeroList[Hero.iHeroID] = Hero;

        SaveData.SetHeroSaveData(HeroList);
    }
    #endregion

    #region Stats
    /// <summary>
    /// Copies the three ability levels from the library entry onto the passed hero, leaving its
    /// other fields, such as current HP and bonuses, as they were; the result is returned, not
    /// stored.
    /// </summary>
    public static HeroTemplate GetUpdatedHeroAbilities(HeroTemplate Hero)
    {
        Hero.iMainAttackLevel = HeroList[Hero.iHeroID].iMainAttackLevel;
        Hero.iStrongAttackLevel = HeroList[Hero.iHeroID].iStrongAttackLevel;
        Hero.iUltraAttackLevel = HeroList[Hero.iHeroID].iUltraAttackLevel;

        return Hero;
    }
    /// <summary>
    /// Derives primary stats from base values, level and StatGain, then HP, damage, mana and armor
    /// with their bonus fields added. Crit and accuracy fields are clamped, not derived. Current HP
    /// is kept at least 1 above the negative of iBonusHP, and the updated hero is returned without
    /// being stored.
    /// </summary>
    public static HeroTemplate CalculateStats(HeroTemplate Hero, bool bResetHealth)
    {
        //Calculate Primary Statistics

        Hero.iStrength = Hero.iBaseStrength + (int)(Hero.iLevel*Hero.StatGain[0]);
        // Same formula for agility, intel and luck: base plus level times the matching StatGain
        // entry, truncated toward zero.
        Hero.iAgility = Hero.iBaseAgility + (int)(Hero.iLevel*Hero.StatGain[1]);
        Hero.iIntel = Hero.iBaseIntel + (int)(Hero.iLevel*Hero.StatGain[2]);
        Hero.iLuck = Hero.iBaseLuck + (int)(Hero.iLevel*Hero.StatGain[3]);

        //Factor Bonus Secondary Stats (SS)
        Hero.iLuck += Hero.iBonusLuck;
        
        //Calculate Secondary Stats + Bonus SS

        Hero.iMaxHP = Hero.iBaseHP + CalculateHP(Hero.iStrength) + Hero.iBonusHP;
        // Agility feeds damage at 4 per point; Arcwood Ranger at level 1 with no bonuses gets 10 +
        // 20*4 = 90.
        Hero.iDamage = Hero.iBaseDamage + CalculateDamage(Hero.iAgility) + Hero.iBonusDamage;

        // Percentage bonus on the damage computed so far: 90 damage with a 15% bonus adds 13,
        // since 13.5 is truncated.
        Hero.iDamage += (int)(Hero.iDamage * Hero.iBonusDamagePerc * 0.01f); //Calculate Bonus Damage

        // Intel plus bonus intel feeds the mana curve; Arcwood Ranger at level 1 has 20 points,
        // which gives 3 mana.
        Hero.iManaPoints = Hero.iIntel + Hero.iBonusIntel;
        Hero.iMana = CalculateMana(Hero.iManaPoints); //Work out Mana from Intel

        // Armor is base plus bonus, held in 0..1000 so a large negative bonus cannot push it below
        // zero.
        Hero.iArmor = Mathf.Clamp(Hero.iBaseArmor + Hero.iBonusArmor, 0, 1000);

        #region Limit Information
        // These crit fields are only limited here, keeping whatever value the hero already carries
        // within the class bounds.
        Hero.iCritChance = Mathf.Clamp(Hero.iCritChance, 0, iMaxCritChance);

        Hero.iCritAmount = Mathf.Clamp(Hero.iCritAmount, iMinCritAmount, iMaxCritAmount);

        // iAccuracy enters as an offset from 100 and leaves as the clamped percentage, e.g. -20
        // becomes 80.
        Hero.iAccuracy = Mathf.Clamp(100 + Hero.iAccuracy, iMinAccuracy, 100);
        #endregion

        // With bResetHealth false, current HP stays as it was even if max HP changed.
        if (bResetHealth == true) //Reset Health to Full
        {
            Hero.iCurrentHP = Hero.iMaxHP;
        }
        // Keeps current HP plus bonus HP at 1 or more. With bonus 0 and current -5, current
        // becomes 1; with bonus 50 and current -60, current becomes -49, so the sum is 1.
        if (Hero.iCurrentHP + Hero.iBonusHP < 1)
        {
            Hero.iCurrentHP = -Hero.iBonusHP + 1; //Stop Hero's health from hitting 0 when Max HP changes
        }

        return Hero;        
    }
    /// <summary>
    /// Converts strength into extra max HP at 15 per point; 26 strength gives 390.
    /// </summary>
    public static int CalculateHP(int iStrength)
    {
        return iStrength * iStrengthHPMultiplier;
    }
    /// <summary>
    /// Converts agility into extra damage at 4 per point; 20 agility gives 80.
    /// </summary>
    public static int CalculateDamage(int iAgility)
    {
        return iAgility * iAgilityDamageMultiplier;
    }
    /// <summary>
    /// Maps mana points onto a curve that flattens as points grow, computing 2 + 6·x/(1+x) with x =
    /// (points - 15) × 0.05, then truncating and clamping to 2..6. Points of 15 or less are treated
    /// as 16, giving 2. Twenty points give 3.2, which becomes 3; 45 points give 5.6, which becomes
    /// 5; 75 points give 6.5, which is capped at 6.
    /// </summary>
    public static int CalculateMana(int iPoints)
    {
        //Cap mana points
        if(iPoints <= 15) iPoints = 16;

        //Calculate Mana
        int iMana = (int)(iMinMana + ((iPoints-15) * fManaMultiplier) / (1 + ((iPoints-15) * fManaMultiplier)) * iManaScaler);

        //Clamp Mana
        iMana = Mathf.Clamp(iMana, iMinMana, iMaxMana);

        // The clamp leaves the result within 2..6, whatever the input.
        return iMana;
    }
    #endregion
}
