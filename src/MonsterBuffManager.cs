/*
 * Keeps the current monster's buffs in one static list and turns them into stats on the monster.
 * GiveBuff adds an entry. Tick counts ACTIVE buffs down by frame time, ClearTurnBuffs counts
 * TURNBASED buffs down by one per turn, and expired entries are dropped. When the buffs change,
 * UpdateAttributes sums every entry by name. UpdateBuffedStats then writes those totals onto a
 * monster fetched from MonsterManager, recomputes its stun state and effects, and hands it back
 * with GiveNewMonster. Buffs of other types never expire here; they leave only through
 * WakeUpIfSleeping or RemoveAllBuffs.
 */
using UnityEngine;
using System.Collections.Generic;

public class MonsterBuffManager
{
    static List<MonsterBuffTemplate> MonsterBuffs;

    static MonsterBuffManager()
    {
        MonsterBuffs = new List<MonsterBuffTemplate>();
    }

    /// <summary>
    /// Does nothing while the monster is dead, so no buffs are added after death has cleared them.
    /// Every call adds a new entry, even when one with the same name exists. Duplicates stack in
    /// UpdateAttributes instead of refreshing the old entry.
    /// </summary>
    public static void GiveBuff(string sBuffName, string sBuffType, float fTime, int iBuffValue)
    {
        if (MonsterManager.IsMonsterDead() == true)
        {
            return;
        }

        MonsterBuffTemplate newBuff;
        newBuff = new MonsterBuffTemplate();

        newBuff.BuffName = sBuffName;
        newBuff.BuffType = sBuffType;
        newBuff.fTime = fTime;
        newBuff.iBuffValue = iBuffValue;

        MonsterBuffs.Add(newBuff);
        Debug.Log("Added " + MonsterBuffs[MonsterBuffs.Count - 1].BuffName + " buff to Monster\n");

        UpdateAttributes();
    }

    /// <summary>
    /// Drops every STUNSLEEP entry. DamageMonster calls this on each hit of a live monster, even
    /// for zero damage. Totals are recomputed only when a sleep entry was found, and that clears
    /// the stunned flag and the sleep effect at once.
    /// </summary>
    public static void WakeUpIfSleeping()
    {
        List<MonsterBuffTemplate> NewBuffsList = new List<MonsterBuffTemplate>();
        bool bSleeping = false;

        for (int i = 0; i < MonsterBuffs.Count; i++)
        {
            if (MonsterBuffs[i].BuffName != "STUNSLEEP")
            {
                NewBuffsList.Add(MonsterBuffs[i]);
            }
            else
            {
                bSleeping = true;
            }
        }

        if (bSleeping == true)
        {
            MonsterBuffs = NewBuffsList;
            UpdateAttributes();
        }
    }

    /// <summary>
    /// Returns a new list without the entries whose BuffType matches the given type. The list
    /// passed in is left unchanged.
    /// </summary>
    private static List<MonsterBuffTemplate> StripPassives(List<MonsterBuffTemplate> Buffs, string BuffTypeToClear)
    {
        List<MonsterBuffTemplate> NewBuffsList = new List<MonsterBuffTemplate>();

        for (int i = 0; i < Buffs.Count; i++)
        {
            if (Buffs[i].BuffType != BuffTypeToClear)
            {
                NewBuffsList.Add(Buffs[i]);
            }
        }

        return NewBuffsList;
    }

    public static void RemoveAllBuffs()
    {
        MonsterBuffs.Clear();

        UpdateAttributes();
    }

    /// <summary>
    /// Runs once per frame, and because it subtracts Time.deltaTime, the fTime of ACTIVE buffs is
    /// in seconds.
    /// </summary>
    public static void Tick()
    {
        if (MonsterBuffs.Count > 0)
        {
            BuffTimeWatcher();
        }
    }

    /// <summary>
    /// MonsterManager.ManualAttacker calls this once per resolved turn, so the fTime of TURNBASED
    /// buffs counts turns.
    /// </summary>
    public static void ClearTurnBuffs()
    {
        if (MonsterBuffs.Count > 0)
        {
            TurnBasedBuffWatcher();
        }
    }

    private static void BuffTimeWatcher()
    {
        List<MonsterBuffTemplate> NewBuffsList = new List<MonsterBuffTemplate>();

        bool bNewList = false;
        bool bShouldUpdateAttributes = false;


        // Entries of other types are copied over untouched. An entry is kept only while its time
        // stays above zero, so a buff that reaches exactly 0 expires on that frame.
        for (int i = 0; i < MonsterBuffs.Count; i++)
        {
            if (MonsterBuffs[i].BuffType == "ACTIVE")
            {
                bNewList = true;

                MonsterBuffTemplate newBuff = MonsterBuffs[i];
                // The entry is read, decremented and stored back before the test, so the kept
                // entry carries the reduced time.
                newBuff.fTime -= Time.deltaTime;
                MonsterBuffs[i] = newBuff;

                if (MonsterBuffs[i].fTime > 0)
                {
                    NewBuffsList.Add(MonsterBuffs[i]);
                }
                else
                {
                    bShouldUpdateAttributes = true;
                }
            }
            else
            {
                NewBuffsList.Add(MonsterBuffs[i]);
            }
        }

        // The list is swapped only when an ACTIVE entry was seen. Totals are recomputed only when
        // one expired, so counting down alone never touches the monster.
        if (bNewList == true)
        {
            MonsterBuffs.Clear();
            MonsterBuffs = NewBuffsList;
        }

        if (bShouldUpdateAttributes == true)
        {
            UpdateAttributes();
        }
    }

    private static void TurnBasedBuffWatcher()
    {
        List<MonsterBuffTemplate> NewBuffsList = new List<MonsterBuffTemplate>();

        bool bNewList = false;
        bool bShouldUpdateAttributes = false;

        for (int i = 0; i < MonsterBuffs.Count; i++)
        {
            if (MonsterBuffs[i].BuffType == "TURNBASED")
            {
                Debug.Log(MonsterBuffs[i].BuffName + "  " + MonsterBuffs[i].fTime);

                bNewList = true;

                MonsterBuffTemplate newBuff = MonsterBuffs[i];
                // Example: a buff given with fTime 2 survives the first turn at 1 and is removed
                // on the second, when it reaches 0.
                newBuff.fTime -= 1;
                MonsterBuffs[i] = newBuff;

                if (MonsterBuffs[i].fTime > 0)
                {
                    NewBuffsList.Add(MonsterBuffs[i]);
                }
                else
                {
                    bShouldUpdateAttributes = true;
                }
            }
            else
            {
                NewBuffsList.Add(MonsterBuffs[i]);
            }
        }

        Debug.Log(bNewList + "  "  + bShouldUpdateAttributes);

        if (bNewList == true)
        {
            MonsterBuffs.Clear();
            MonsterBuffs = NewBuffsList;
        }

        if (bShouldUpdateAttributes == true)
        {
            UpdateAttributes();
        }
    }

    /// <summary>
    /// Totals are rebuilt from a new MonsterBuffAttributes and every entry, so removing a buff
    /// lowers the stat without any subtraction. Numeric buffs with the same name add up: BONUSARMOR
    /// 5 plus BONUSARMOR 3 gives 8. Stun buffs only set a flag, so two of one kind count once.
    /// Unknown names are skipped.
    /// </summary>
    private static void UpdateAttributes()
    {
        MonsterBuffAttributes attributes;
        attributes = new MonsterBuffAttributes();

        for (int i = 0; i < MonsterBuffs.Count; i++)
        {
            switch (MonsterBuffs[i].BuffName)
            {
                case "BONUSDMG":
                    attributes.iBonusDamage += MonsterBuffs[i].iBuffValue;
                    break;
                case "BONUSDMGPERC":
                    attributes.iBonusDamagePerc += MonsterBuffs[i].iBuffValue;
                    break;
                case "BONUSARMOR":
                    attributes.iBonusArmor += MonsterBuffs[i].iBuffValue;
                    break;
                case "BONUSACC":
                    attributes.iBonusAccuracy += MonsterBuffs[i].iBuffValue;
                    break;
                case "BONUSATKRATE":
                    attributes.iBonusAttackRate += MonsterBuffs[i].iBuffValue;
                    break;
                case "BONUSDMGTAKEN":
                    attributes.iBonusDamageTaken += MonsterBuffs[i].iBuffValue;
                    break;
                case "SELFHURTDMG":
                    attributes.iSelfHurtDMG += MonsterBuffs[i].iBuffValue;
                    break;
                case "STUN":
                    attributes.bSTUN = true;
                    break;
                case "STUNFREEZE":
                    attributes.bSTUNFrozen = true;
                    break;
                case "STUNENTANGLE":
                    attributes.bSTUNEntangle = true;
                    break;
                case "STUNCHARM":
                    attributes.bSTUNCharm = true;
                    break;
                case "STUNSLEEP":
                    attributes.bSTUNSleep = true;
                    break;
                case "STUNHEX":
                    attributes.bSTUNHex = true;
                    break;
                default:
                    break;
            }
        }

        UpdateBuffedStats(attributes);
    }

    /// <summary>
    /// The bonus fields are overwritten with the totals rather than added to, so each call replaces
    /// the previous buff totals entirely.
    /// </summary>
    private static void UpdateBuffedStats(MonsterBuffAttributes TA)
    {
        MonsterTemplate modMonster = MonsterManager.GetCurrentMonster();

        modMonster.iBonusDamage = TA.iBonusDamage;
        modMonster.iBonusDamagePerc = TA.iBonusDamagePerc;
        modMonster.iBonusArmor = TA.iBonusArmor;

        modMonster.iBonusAccuracy = TA.iBonusAccuracy;

        modMonster.iBonusAttackRate = TA.iBonusAttackRate;

        modMonster.iBonusDamageTaken = TA.iBonusDamageTaken;
        modMonster.iSelfHurtDMG = TA.iSelfHurtDMG;

        // Secondary stats are recomputed after the bonuses are set, so they include the new
        // values. The stun flag is then set on the recomputed monster.
        modMonster = MonsterLibrary.CalculateSecondaryStats(modMonster, false);

        //stun?
        if (TA.bSTUN == true || TA.bSTUNFrozen == true || TA.bSTUNEntangle == true || TA.bSTUNCharm == true || TA.bSTUNSleep == true || TA.bSTUNHex == true)
        {
            // Any one of the six stun kinds stuns the monster. MonsterManager withholds the
            // monster's attacks while this flag is set.
            modMonster.bStunned = true;
        }
        else
        {
            modMonster.bStunned = false;
        }

        StunParticles(TA);

        // Handing the monster back also rerolls the attack interval target in MonsterManager.
        MonsterManager.GiveNewMonster(modMonster);
    }

    /// <summary>
    /// Each effect is explicitly started or stopped on every recompute, so a stun's effect goes
    /// away on the first update after it expires. Hex uses its own event instead of a named effect.
    /// </summary>
    private static void StunParticles(MonsterBuffAttributes TA)
    {
        if (TA.bSTUN == true)
            EventHandler.TriggerPlayEffect("StunBasic", -1);
        else
            EventHandler.TriggerStopEffect("StunBasic", -1);

        if (TA.bSTUNFrozen == true)
            EventHandler.TriggerPlayEffect("StunFrozen", -1);
        else
            EventHandler.TriggerStopEffect("StunFrozen", -1);

        if (TA.bSTUNEntangle == true)
            EventHandler.TriggerPlayEffect("StunEntangle", -1);
        else
            EventHandler.TriggerStopEffect("StunEntangle", -1);

        if (TA.bSTUNCharm == true)
            EventHandler.TriggerPlayEffect("StunCharm", -1);
        else
            EventHandler.TriggerStopEffect("StunCharm", -1);

        if (TA.bSTUNSleep == true)
            EventHandler.TriggerPlayEffect("StunSleep", -1);
        else
            EventHandler.TriggerStopEffect("StunSleep", -1);

        if (TA.bSTUNHex == true)
        {
            EventHandler.TriggerHexEnemy(true);
        }
        else
        {
            EventHandler.TriggerHexEnemy(false);
        }
    }
}
