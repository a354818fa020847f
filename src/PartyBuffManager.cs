/*
 * Keeps a separate buff list for each of three heroes, indexed 0 to 2, with -1 meaning the whole
 * party in GiveBuff and ClearBuffList. Buffs enter through AssignBuffs or GiveBuff. They leave
 * through the watchers, which count down ACTIVE buffs by frame time in Tick and POTION or
 * TURNBASED buffs by one per call, or through StripBuffs and ClearBuffList. When a list changes,
 * UpdateAttributes sums the buffs by name into fresh totals, and UpdateBuffedStats writes them
 * onto the hero's template in PartyManager. The transform flags persist so the transform event
 * fires only when a hero's state flips.
 */
using System.Collections.Generic;
using UnityEngine;

public class PartyBuffManager
{
    #region heroBuffs
    /// <summary>
    /// One list per hero. The watchers and StripBuffs replace these lists with new ones instead of
    /// editing them, so a list reference obtained earlier through GetHeroBuffs stops tracking the
    /// hero after such a replacement.
    /// </summary>
    static List<PartyBuffTemplate> HeroABuffs = new List<PartyBuffTemplate>();
    static List<PartyBuffTemplate> HeroBBuffs = new List<PartyBuffTemplate>();
    static List<PartyBuffTemplate> HeroCBuffs = new List<PartyBuffTemplate>();

    static PartyBuffAttributes HeroABuffAttributes;
    static PartyBuffAttributes HeroBBuffAttributes;
    static PartyBuffAttributes HeroCBuffAttributes;

    /// <summary>
    /// Last transform state reported per hero, index 0 to 2, so TransformChecker fires
    /// TriggerHeroTransform only when the state changes rather than on every recompute.
    /// </summary>
    static bool[] HeroesTransformed = new bool[3];


    /// <summary>
    /// Any ID other than 0 or 1, including -1 or 5, falls through to the third hero's list. The
    /// live list is returned, so a caller adding to it bypasses the attribute recompute.
    /// </summary>
    public static List<PartyBuffTemplate> GetHeroBuffs(int ID)
    {
        if (ID == 0)
        {
            return HeroABuffs;
        }
        else if (ID == 1)
        {
            return HeroBBuffs;
        }
        else
        {
            return HeroCBuffs;
        }
    }
    /// <summary>
    /// Appends every buff to the chosen hero's list and recomputes that hero once, after the loop.
    /// An unknown ID logs an error for each buff and stores nothing, but the per-buff add message
    /// is still logged.
    /// </summary>
    public static void AssignBuffs(List<PartyBuffTemplate> ListOfBuffs, int iID)
    {
        foreach (PartyBuffTemplate Buff in ListOfBuffs)
        {
            switch (iID)
            {
                case 0:
                    HeroABuffs.Add(Buff);
                    break;
                case 1:
                    HeroBBuffs.Add(Buff);
                    break;
                case 2:
                    HeroCBuffs.Add(Buff);
                    break;
                default:
                    Debug.Log("ERROR: Unknown Unit ID");
                    break;
            }

            Debug.Log("Adding Buff " + Buff.BuffName + " to hero");
        }

        UpdateAttributes(iID);

    }
    /// <summary>
    /// A unit ID of -1 gives the buff to all three heroes and skips the existence check, since
    /// UpdateAttributes already returns early for any missing member; a specific ID for a hero not
    /// in the party returns before anything is built. Per the watchers below, fTime is read in
    /// seconds for ACTIVE buffs and as a count of steps for POTION and TURNBASED buffs.
    /// </summary>
    public static void GiveBuff(int iUnitID, string sBuffName, string sBuffType, float fTime, int iBuffValue)
    {
        if (iUnitID != -1 && !PartyManager.DoesPartyMemberExist(iUnitID))
        {
            return;
        }
        PartyBuffTemplate PT = new PartyBuffTemplate();
        PT.BuffName = sBuffName;
        PT.BuffType = sBuffType;
        PT.fTime = fTime;
        PT.iBuffValue = iBuffValue;

        switch (iUnitID)
        {
            case 0:
                HeroABuffs.Add(PT);
                break;
            case 1:
                HeroBBuffs.Add(PT);
                break;
            case 2:
                HeroCBuffs.Add(PT);
                break;
            case -1:
                HeroABuffs.Add(PT);
                HeroBBuffs.Add(PT);
                HeroCBuffs.Add(PT);
                break;
            default:
                Debug.Log("ERROR: Unknown Unit ID");
                break;
        }

        Debug.Log(sBuffName + " Buff of " + iBuffValue + " to hero : " + iUnitID + "\n");

        // Only the heroes whose lists changed are recomputed, so a party-wide buff triggers three
        // recomputes and a single-hero buff one.
        if (iUnitID == -1)
        {
            UpdateAttributes(0);
            UpdateAttributes(1);
            UpdateAttributes(2);
        }
        else
        {
            UpdateAttributes(iUnitID);
        }       
    }

    /// <summary>
    /// Recomputes all three heroes only when the aura lookup reports an aura.
    /// </summary>
    public static void UpdateDebuffsFromMonsterAura(MonsterTemplate Monster)
    {
        bool bMonsterHasAura = false;

            if (GetBuffsFromMonsterAura(Monster))
            {
                bMonsterHasAura = true;
            }


        if (bMonsterHasAura)
        {
            //if new debuff, update all
            UpdateAttributes(0);
            UpdateAttributes(1);
            UpdateAttributes(2);
        }
    }

    /// <summary>
    /// Removes every buff whose BuffType is MONSTERAURA, whatever its name, from all three lists,
    /// then recomputes every hero so their stats drop the aura's effect.
    /// </summary>
    public static void ClearDebuffsFromMonsterAura()
    {
        HeroABuffs = StripBuffs(HeroABuffs, "MONSTERAURA");
        HeroBBuffs = StripBuffs(HeroBBuffs, "MONSTERAURA");
        HeroCBuffs = StripBuffs(HeroCBuffs, "MONSTERAURA");

        UpdateAttributes(0);
        UpdateAttributes(1);
        UpdateAttributes(2);
    }

    /// <summary>
    /// Advances each hero's POTION buffs by one step instead of removing them outright;
    /// PotionBuffWatcher drops those that reach zero. Empty lists are skipped.
    /// </summary>
    public static void ClearPotionBuffs()
    {
        if(HeroABuffs.Count > 0)
        {
            PotionBuffWatcher(0, HeroABuffs);
        }
        if (HeroBBuffs.Count > 0)
        {
            PotionBuffWatcher(1, HeroBBuffs);
        }
        if (HeroCBuffs.Count > 0)
        {
            PotionBuffWatcher(2, HeroCBuffs);
        }
    }

    /// <summary>
    /// Same as ClearPotionBuffs but for TURNBASED buffs, so each call counts as one turn for every
    /// hero.
    /// </summary>
    public static void ClearTurnBuffs()
    {
        if (HeroABuffs.Count > 0)
        {
            TurnBasedBuffWatcher(0, HeroABuffs);
        }
        if (HeroBBuffs.Count > 0)
        {
            TurnBasedBuffWatcher(1, HeroBBuffs);
        }
        if (HeroCBuffs.Count > 0)
        {
            TurnBasedBuffWatcher(2, HeroCBuffs);
        }
    }

    /// <summary>
    /// Builds a new list of every buff whose type differs from the given one, keeping their order.
    /// The input list is left unchanged, so the caller must assign the result back.
    /// </summary>
    static List<PartyBuffTemplate> StripBuffs(List<PartyBuffTemplate> Buffs, string BuffTypeToClear)
    {
        List<PartyBuffTemplate> NewBuffList = new List<PartyBuffTemplate>();
        for (int i = 0; i < Buffs.Count; i++)
        {
            if (Buffs[i].BuffType != BuffTypeToClear)
            {
                NewBuffList.Add(Buffs[i]);
            }
        }
        return NewBuffList;
    }
    /// <summary>
    /// Counts down ACTIVE buffs by Time.deltaTime, so calling it once per frame makes their fTime a
    /// duration in seconds.
    /// </summary>
    public static void Tick()
    {
        if (HeroABuffs.Count > 0)
        {           
            BuffTimeWatcher(0, HeroABuffs);
        }
        if (HeroBBuffs.Count > 0)
        {
            BuffTimeWatcher(1, HeroBBuffs);
        }
        if (HeroCBuffs.Count > 0)
        {
            BuffTimeWatcher(2, HeroCBuffs);
        }
    }
    /// <summary>
    /// Walks the list once, lowering each ACTIVE buff's fTime by the frame time and copying into a
    /// new list every buff that is not ACTIVE or still has time left. For example, a buff at 0.01
    /// with a frame of 0.016 reaches -0.006 and is dropped. The lowered value is written back into
    /// the slot before the test, so the new list carries the reduced time.
    /// </summary>
    static void BuffTimeWatcher(int iUnitID, List<PartyBuffTemplate> Buffs)
    {
        List<PartyBuffTemplate> NewBuffList = new List<PartyBuffTemplate>();
        bool bRelevantBuff = false;
        bool bRemovedBuff = false;
        for (int i = 0; i < Buffs.Count; i++)
        {
            if (Buffs[i].BuffType == "ACTIVE")
            {
                bRelevantBuff = true;
                PartyBuffTemplate Buff = Buffs[i];
                Buff.fTime -= Time.deltaTime;
                Buffs[i] = Buff;

                if (Buffs[i].fTime > 0)
                {
                    NewBuffList.Add(Buffs[i]);
                }
                else
                {
                    bRemovedBuff = true;
                }
            }
            else
            {
                NewBuffList.Add(Buffs[i]);
            }
        }

        // The hero's field is swapped for the new list only if the old one held an ACTIVE buff.
        // Clear empties the old list object, which is the same one passed in as Buffs.
        if (bRelevantBuff)
        {
            switch (iUnitID)
            {
                case (0):
                    HeroABuffs.Clear();
                    HeroABuffs = NewBuffList;
                    break;
                case (1):
                    HeroBBuffs.Clear();
                    HeroBBuffs = NewBuffList;
                    break;
                case (2):
                    HeroCBuffs.Clear();
                    HeroCBuffs = NewBuffList;
                    break;
            }
        }

        // Stats are recomputed only when a buff expired. A plain countdown leaves the summed
        // values unchanged, since fTime plays no part in UpdateAttributes.
        if (bRemovedBuff)
        {
            UpdateAttributes(iUnitID);
        }
    }

    /// <summary>
    /// Same pattern as BuffTimeWatcher for POTION buffs, but each call subtracts one. A buff given
    /// with fTime 3 reads 2, then 1, then 0, and is dropped on the third call.
    /// </summary>
    static void PotionBuffWatcher(int iUnitID, List<PartyBuffTemplate> Buffs)
    {
        List<PartyBuffTemplate> NewBuffList = new List<PartyBuffTemplate>();
        bool bRelevantBuff = false;
        bool bRemovedBuff = false;
        for (int i = 0; i < Buffs.Count; i++)
        {
            if (Buffs[i].BuffType == "POTION")
            {
                bRelevantBuff = true;
                PartyBuffTemplate Buff = Buffs[i];
                Buff.fTime -= 1;
                Buffs[i] = Buff;

                if (Buffs[i].fTime > 0)
                {
                    NewBuffList.Add(Buffs[i]);
                }
                else
                {
                    bRemovedBuff = true;
                }
            }
            else
            {
                NewBuffList.Add(Buffs[i]);
            }
        }

        if (bRelevantBuff)
        {
            switch (iUnitID)
            {
                case (0):
                    HeroABuffs.Clear();
                    HeroABuffs = NewBuffList;
                    break;
                case (1):
                    HeroBBuffs.Clear();
                    HeroBBuffs = NewBuffList;
                    break;
                case (2):
                    HeroCBuffs.Clear();
                    HeroCBuffs = NewBuffList;
                    break;
            }
        }

        if (bRemovedBuff)
        {
            UpdateAttributes(iUnitID);
        }
    }

    /// <summary>
    /// Same countdown as PotionBuffWatcher for TURNBASED buffs: one per call, dropped once fTime is
    /// no longer above zero, so a buff with fTime 1 lasts through a single call.
    /// </summary>
    static void TurnBasedBuffWatcher(int iUnitID, List<PartyBuffTemplate> Buffs)
    {
        List<PartyBuffTemplate> NewBuffList = new List<PartyBuffTemplate>();
        bool bRelevantBuff = false;
        bool bRemovedBuff = false;
        for (int i = 0; i < Buffs.Count; i++)
        {
            if (Buffs[i].BuffType == "TURNBASED")
            {
                bRelevantBuff = true;
                PartyBuffTemplate Buff = Buffs[i];
                Buff.fTime -= 1;
                Buffs[i] = Buff;

                if (Buffs[i].fTime > 0)
                {
                    NewBuffList.Add(Buffs[i]);
                }
                else
                {
                    bRemovedBuff = true;
                }
            }
            else
            {
                NewBuffList.Add(Buffs[i]);
            }
        }

        if (bRelevantBuff)
        {
            switch (iUnitID)
            {
                case (0):
                    HeroABuffs.Clear();
                    HeroABuffs = NewBuffList;
                    break;
                case (1):
                    HeroBBuffs.Clear();
                    HeroBBuffs = NewBuffList;
                    break;
                case (2):
                    HeroCBuffs.Clear();
                    HeroCBuffs = NewBuffList;
                    break;
            }
        }

        if (bRemovedBuff)
        {
            UpdateAttributes(iUnitID);
        }
    }

    /// <summary>
    /// Empties the chosen list, or all three for -1, then passes default attributes to
    /// TransformChecker so a transformed hero is switched back. The bonus stats stored on the hero
    /// template are not recomputed here; they change on that hero's next UpdateAttributes, such as
    /// through UpdateParty. An ID other than 0, 1, 2 or -1 does nothing.
    /// </summary>
    public static void ClearBuffList(int ID)
    {
        if(ID == 0)
        {
            HeroABuffs.Clear();
        }
        else if(ID == 1)
        {
            HeroBBuffs.Clear();
        }
        else if (ID == 2)
        {
            HeroCBuffs.Clear();
        }
        else if (ID == -1)
        {
            HeroABuffs.Clear();
            HeroBBuffs.Clear();
            HeroCBuffs.Clear();
        }
        PartyBuffAttributes PBA = new PartyBuffAttributes();
        if (ID == 0)
        {
            
            TransformChecker(0, PBA);
        }
        else if (ID == 1)
        {
            TransformChecker(1, PBA);
        }
        else if (ID == 2)
        {
            TransformChecker(2, PBA);
        }
        else if (ID == -1)
        {
            TransformChecker(0, PBA);
            TransformChecker(1, PBA);
            TransformChecker(2, PBA);
        }
    }
    /// <summary>
    /// Returns early for a hero not in the party. Otherwise it starts from a fresh
    /// PartyBuffAttributes, so the totals are rebuilt from scratch on each call rather than
    /// adjusted, and adds each buff's value into the field picked by its BuffName.
    /// </summary>
    static void UpdateAttributes(int iUnitID)
    {
        if(!PartyManager.DoesPartyMemberExist(iUnitID))
        {
            return;
        }
        List<PartyBuffTemplate> Buffs = new List<PartyBuffTemplate>();
        PartyBuffAttributes PBA = new PartyBuffAttributes();

        // get target buff list
        if (iUnitID == 0)
        {
            Buffs = HeroABuffs;
        }
        else if (iUnitID == 1)
        {
            Buffs = HeroBBuffs;
        }
        else if (iUnitID == 2)
        {
            Buffs = HeroCBuffs;
        }

        // iterate through their buffs
        for(int i = 0; i < Buffs.Count; i++)
        {
            // Buffs with the same name stack by addition: two BONUSSTR buffs of 5 and 3 give 8.
            // Each bool flag only records that at least one buff of its group is present. Names
            // outside these cases have no effect, and neither do fTime or BuffType.
            switch(Buffs[i].BuffName)
            {
                case ("BONUSSTR"):
                    PBA.iBonusStrength += Buffs[i].iBuffValue;
                    break;
                case ("BONUSAGI"):
                    PBA.iBonusAgility += Buffs[i].iBuffValue;
                    break;
                case ("BONUSINT"):
                    PBA.iBonusIntel += Buffs[i].iBuffValue;
                    break;
                case ("BONUSLUCK"):
                    PBA.iBonusLuck += Buffs[i].iBuffValue;
                    break;
                case ("BONUSHP"):
                    PBA.iBonusHP += Buffs[i].iBuffValue;
                    break;
                case ("BONUSARMOR"):
                    PBA.iBonusArmor += Buffs[i].iBuffValue;
                    break;
                case ("BONUSCRTCHANCE"):
                    PBA.iBonusCritChance += Buffs[i].iBuffValue;
                    break;
                case ("BONUSCRTAMNT"):
                    PBA.iBonusCritAmount += Buffs[i].iBuffValue;
                    break;
                case ("BONUSACC"):
                    PBA.iBonusAccuracy += Buffs[i].iBuffValue;
                    break;
                case ("BONUSDMG"):
                    PBA.iBonusDamage += Buffs[i].iBuffValue;
                    break;
                case ("BONUSDMGPERC"):
                    PBA.iBonusDamagePerc += Buffs[i].iBuffValue;
                    break;
                case ("BURNDMG"):
                    PBA.iBurnDMG += Buffs[i].iBuffValue;
                    PBA.bSpecialDMG = true;
                    break;
                case ("POISDMG"):
                    PBA.iPoisonDMG += Buffs[i].iBuffValue;
                    PBA.bSpecialDMG = true;
                    break;
                case ("LGHTDMG"):
                    PBA.iLightningDMG += Buffs[i].iBuffValue;
                    PBA.bSpecialDMG = true;
                    break;
                case ("COLDDMG"):
                    PBA.iColdDMG += Buffs[i].iBuffValue;
                    PBA.bSpecialDMG = true;
                    break;
                case ("HOLYDMG"):
                    PBA.iHolyDMG += Buffs[i].iBuffValue;
                    PBA.bSpecialDMG = true;
                    break;
                case ("LEECHLIFE"):
                    PBA.iLeechLifeAmount += Buffs[i].iBuffValue;
                    break;
                case ("LIFESTEAL"):
                    PBA.iLifeStealAmount += Buffs[i].iBuffValue;
                    break;
                case ("STUNONHIT"):
                    PBA.iSTUNOnHit += Buffs[i].iBuffValue;
                    PBA.bSTUNOnHit = true;
                    break;
                case ("STUNFREEZEONHIT"):
                    PBA.iSTUNFreezeOnHit += Buffs[i].iBuffValue;
                    PBA.bSTUNOnHit = true;
                    break;
                case ("STUNENTANGLEONHIT"):
                    PBA.iSTUNEntangleOnHit += Buffs[i].iBuffValue;
                    PBA.bSTUNOnHit = true;
                    break;
                case ("STUNCHARMONHIT"):
                    PBA.iSTUNCharmOnHit += Buffs[i].iBuffValue;
                    PBA.bSTUNOnHit = true;
                    break;
                case ("STUNSLEEPONHIT"):
                    PBA.iSTUNSleepOnHit += Buffs[i].iBuffValue;
                    PBA.bSTUNOnHit = true;
                    break;
                case ("LOWDMGONHIT"):
                    PBA.iLowerDMGOnHit += Buffs[i].iBuffValue;
                    break;
                case ("BONUSDMGONHIT"):
                    PBA.iBonusDMGOnHit += Buffs[i].iBuffValue;
                    break;
                case ("DMGBLOCK"):
                    PBA.iDamageBlock += Buffs[i].iBuffValue;
                    break;
                case ("BONUSDMGTAKEN"):
                    PBA.iBonusDamageTaken += Buffs[i].iBuffValue;
                    break;
                case ("DMGRFLCTPERC"):
                    PBA.iReflectedDamagePercent += Buffs[i].iBuffValue;
                    break;
                case ("DMGRFLCTAMT"):
                    PBA.iReflectedDamageAmount += Buffs[i].iBuffValue;
                    break;
                case ("BURNARMOR"):
                    PBA.iBurnARMOR += Buffs[i].iBuffValue;
                    PBA.bSpecialARMOR = true;
                    break;
                case ("POISONARMOR"):
                    PBA.iPoisonARMOR += Buffs[i].iBuffValue;
                    PBA.bSpecialARMOR = true;
                    break;
                case ("LIGHTNINGARMOR"):
                    PBA.iLightningARMOR += Buffs[i].iBuffValue;
                    PBA.bSpecialARMOR = true;
                    break;
                case ("COLDARMOR"):
                    PBA.iColdARMOR += Buffs[i].iBuffValue;
                    PBA.bSpecialARMOR = true;
                    break;
                case ("HOLYARMOR"):
                    PBA.iHolyARMOR += Buffs[i].iBuffValue;
                    PBA.bSpecialARMOR = true;
                    break;
                case ("REFLECTSTUN"):
                    PBA.iReflectedSTUN += Buffs[i].iBuffValue;
                    PBA.bReflectedSTUN = true;
                    break;
                case ("REFLECTSTUNFREEZE"):
                    PBA.iReflectedSTUNFreeze += Buffs[i].iBuffValue;
                    PBA.bReflectedSTUN = true;
                    break;
                case ("REFLECTSTUNENTANGLE"):
                    PBA.iReflectedSTUNEntangle += Buffs[i].iBuffValue;
                    PBA.bReflectedSTUN = true;
                    break;
                case ("REFLECTSTUNCHARM"):
                    PBA.iReflectedSTUNCharm += Buffs[i].iBuffValue;
                    PBA.bReflectedSTUN = true;
                    break;
                // TRANSFORM carries no value; its presence alone marks the hero as transformed.
                // Once every TRANSFORM buff is gone the flag stays false and TransformChecker
                // reverts the hero.
                case ("TRANSFORM"):
                    PBA.bTransformed = true;
                    break;
                default:
                    break;
            }
        }
        // Runs even when the list is empty, so a hero with no buffs has every bonus reset to the
        // defaults of a new PartyBuffAttributes.
        UpdateBuffedStats(iUnitID, PBA);
    }

    /// <summary>
    /// Overwrites the template's bonus fields with the given totals instead of adding to them, and
    /// applies the caps. It then recomputes derived stats through HeroLibrary.CalculateStats,
    /// stores the template back with PartyManager.GiveNewHero, and finally syncs the transform
    /// state.
    /// </summary>
    public static void UpdateBuffedStats(int ID, PartyBuffAttributes TA)
    {
        HeroTemplate HT = PartyManager.GetPartyMemberData(ID);

        // Strength and agility must be assigned before the HP and damage lines below, which read
        // them back from HT to add the extra HP and damage HeroLibrary derives from them.
        HT.iBonusStrength = TA.iBonusStrength;
        HT.iBonusAgility  = TA.iBonusAgility;
        HT.iBonusIntel    = TA.iBonusIntel;
        HT.iBonusLuck     = TA.iBonusLuck;
        // update HP aswell as hp modifier from str 
        HT.iBonusHP       = TA.iBonusHP + HeroLibrary.CalculateHP(HT.iBonusStrength);
        HT.iBonusDamage   = TA.iBonusDamage + HeroLibrary.CalculateDamage(HT.iBonusAgility);
        HT.iBonusDamagePerc = TA.iBonusDamagePerc;
        HT.iBonusArmor    = TA.iBonusArmor; 
        HT.iCritChance    = TA.iBonusCritChance;
        HT.iCritAmount    = TA.iBonusCritAmount;
        HT.iAccuracy      = TA.iBonusAccuracy;
        

        //
        // special damage
        //    

        HT.bSpecialDMG = TA.bSpecialDMG;
        HT.iBurnDMG = TA.iBurnDMG;
        HT.iPoisonDMG = TA.iPoisonDMG;
        HT.iLightningDMG = TA.iLightningDMG;
        HT.iColdDMG = TA.iColdDMG;
        HT.iHolyDMG = TA.iHolyDMG;

        //
        // on hit effects for hero          
        //

        HT.iLeechLifeAmount = TA.iLeechLifeAmount;
        // Example: life steal buffs of 30 and 40 sum to 70 and are stored as 50.
        HT.iLifeStealAmount = Mathf.Min(TA.iLifeStealAmount, 50); // Capped at 50% for now


        
        HT.bSTUNOnHit = TA.bSTUNOnHit;
        HT.iSTUNOnHit = TA.iSTUNOnHit;
        HT.iSTUNFreezeOnHit = TA.iSTUNFreezeOnHit;
        HT.iSTUNEntangleOnHit = TA.iSTUNEntangleOnHit;
        HT.iSTUNCharmOnHit = TA.iSTUNCharmOnHit;
        HT.iSTUNSleepOnHit = TA.iSTUNSleepOnHit;

        HT.iLowerDMGOnHit = TA.iLowerDMGOnHit;
        HT.iBonusDMGOnHit = TA.iBonusDMGOnHit;

        // The block total is held to at most 99999; smaller values, negatives included, pass
        // through unchanged.
        HT.iDamageBlock = Mathf.Min(99999,TA.iDamageBlock);

        //
        // damage mitigation
        //

        HT.iBonusDamageTaken = TA.iBonusDamageTaken;

        //
        // ARMOR debuff
        //

        HT.bSpecialARMOR = TA.bSpecialARMOR;
        HT.iBurnARMOR = TA.iBurnARMOR;
        HT.iPoisonARMOR = TA.iPoisonARMOR;
        HT.iLightningARMOR = TA.iLightningARMOR;
        HT.iColdARMOR = TA.iColdARMOR;
        HT.iHolyARMOR = TA.iHolyARMOR;

        // damage is reflected back to monster

        HT.iReflectedDamagePercent = Mathf.Min(TA.iReflectedDamagePercent, 50); // Maxed at 50%
        HT.iReflectedDamageAmount = TA.iReflectedDamageAmount;

        // stun reflected back to Monster on hero hit

        HT.bReflectedSTUN = TA.bReflectedSTUN;
        // Each reflected stun total is capped at 60 on its own, so plain stun buffs of 40 and 30
        // give 60, while the freeze, entangle and charm totals are limited separately.
        HT.iReflectedSTUN = Mathf.Min(TA.iReflectedSTUN, 60);
        HT.iReflectedSTUNFreeze = Mathf.Min(TA.iReflectedSTUNFreeze, 60);
        HT.iReflectedSTUNEntangle = Mathf.Min(TA.iReflectedSTUNEntangle, 60);
        HT.iReflectedSTUNCharm = Mathf.Min(TA.iReflectedSTUNCharm, 60);

        // CalculateStats runs after every bonus is set so derived values use the new totals, and
        // the template it returns is what gets stored.
        HT = HeroLibrary.CalculateStats(HT, false);
        PartyManager.GiveNewHero(HT);

        //
        // transform
        //

        TransformChecker(ID, TA);
    }

    static bool GetBuffsFromMonsterAura(MonsterTemplate Monster)
    {
        bool bHasAura = false;

        return bHasAura;
    }

    /// <summary>
    /// Recomputes all three heroes from their current lists; party members who do not exist are
    /// skipped inside UpdateAttributes.
    /// </summary>
    public static void UpdateParty()
    {
        UpdateAttributes(0);
        UpdateAttributes(1);
        UpdateAttributes(2);
    }

    /// <summary>
    /// Fires the transform event only on a change of state. Example: a hero gaining a TRANSFORM
    /// buff triggers true once, later recomputes with the buff still present do nothing, and the
    /// first recompute without it triggers false. An ID outside 0 to 2 throws
    /// IndexOutOfRangeException on the array.
    /// </summary>
    static void TransformChecker(int ID, PartyBuffAttributes TA)
    {
        // if transform is set to true and hero has not transformed
        if (TA.bTransformed == true && HeroesTransformed[ID] == false)
        {
            EventHandler.TriggerHeroTransform(ID, true);
            HeroesTransformed[ID] = true;
        }
        // if transform is set to false but hero is transformed 
        else if(TA.bTransformed == false && HeroesTransformed[ID] == true)
        {
            EventHandler.TriggerHeroTransform(ID, false);
            HeroesTransformed[ID] = false;
        }
    }

    /// <summary>
    /// Reports the last state TransformChecker recorded, not whether a TRANSFORM buff is in the
    /// hero's list right now.
    /// </summary>
    public static bool HeroTransformCheck(int ID)
    {
        return HeroesTransformed[ID];
    }
    #endregion
}
