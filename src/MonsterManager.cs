/*
 * Holds the single active monster and runs its side of combat. NewMonster picks and prepares a
 * monster, and other code reads or replaces it through GetCurrentMonster and GiveNewMonster.
 * Damage goes through DamageMonster, which plays blood and number effects, wakes a sleeping
 * monster and checks for death. A kill is then recorded and either post-battle or last stand
 * handling begins. In real-time play Tick attacks on a randomized timer. In turn-based play an
 * attack happens only after ManualAttack arms it, and the same timer then counts down.
 */
using UnityEngine;
using System;

public class MonsterManager
{
    static MonsterTemplate NullMonster;
    static MonsterTemplate ActiveMonster;

    /// <summary>
    /// Shared by both modes: it counts up toward fAutoAttackTimerTarget in real time, and down from
    /// 1 after ManualAttack in turn-based mode.
    /// </summary>
    static float fAutoAttackTimer;
    static float fAutoAttackTimerTarget;
    /// <summary>
    /// Half-width of the random spread around iAttackRate: a rate of 3 gives a target between 2 and
    /// 4 seconds.
    /// </summary>
    static float AutoAttackRange = 1.0f;

    static bool bTryManualAttack = false;

    /// <summary>
    /// In real-time mode, attacks pause outside Battle and while the monster is stunned, and the
    /// timer does not advance then either.
    /// </summary>
    public static void Tick()
    {
        if (MiscValues.IsZenTurnBased() == true)
        {
            if (bTryManualAttack == true)
            {
                ManualAttacker();
            }
        }
        else
        {
            if (GameManager.AreWeIn("Battle") == true && ActiveMonster.bStunned == false)
            {
                AutoAttacker();
            }
        }
    }

    #region Monster Class Functions
    /// <summary>
    /// A dummy takes precedence over a boss. Otherwise the monster is looked up by the loaded
    /// scene's name. The attack timer restarts from 0 with a freshly rolled target.
    /// </summary>
    public static MonsterTemplate NewMonster()
    {
        if (MiscValues.ShouldISpawnADummy() == true)
        {
            ActiveMonster = MonsterLibrary.GetMonster("Dummy");
        }
        else if (WorldManager.SpawnABoss() == true)
        {
            ActiveMonster = MonsterLibrary.GetMonster("Boss");
        }
        else
        {
            ActiveMonster = MonsterLibrary.GetMonster(Application.loadedLevelName);
        }

        ActiveMonster = MonsterLibrary.CalculateSecondaryStats(ActiveMonster, true);
        fAutoAttackTimerTarget = UnityEngine.Random.Range((ActiveMonster.iAttackRate * 1.0f) - AutoAttackRange, (ActiveMonster.iAttackRate * 1.0f) + AutoAttackRange);
        fAutoAttackTimer = 0;

        return ActiveMonster;
    }

    /// <summary>
    /// Replaces the active monster and rerolls the attack target but keeps fAutoAttackTimer, so
    /// time already counted carries over.
    /// </summary>
    public static void GiveNewMonster(MonsterTemplate Monster)
    {
        ActiveMonster = Monster;
        fAutoAttackTimerTarget = UnityEngine.Random.Range((ActiveMonster.iAttackRate * 1.0f) - AutoAttackRange, (ActiveMonster.iAttackRate * 1.0f) + AutoAttackRange);
    }

    public static MonsterTemplate GetCurrentMonster()
    {
        return ActiveMonster;
    }

    /// <summary>
    /// Unknown stat names return 0.
    /// </summary>
    public static int GetCurrentMonsterStats(string Stat)
    {
        int iReturnValue = 0;

        switch (Stat)
        {
            case "HP":
                iReturnValue = ActiveMonster.iCurrentHP;
                break;
            case "MAXHP":
                iReturnValue = ActiveMonster.iMaxHP;
                break;
            case "ARMOR":
                iReturnValue = ActiveMonster.iArmor;
                break;
            case "ATKRATE":
                iReturnValue = ActiveMonster.iAttackRate;
                break;
            case "BONUSDMGTAKEN":
                iReturnValue = ActiveMonster.iBonusDamageTaken;
                break;
        }

        return iReturnValue;
    }

    public static int GetMonsterGoldReward()
    {
        return ActiveMonster.iGoldReward;
    }

    public static void ModifyMonsterGoldReward(int i)
    {
        // i is a percentage of the current reward, truncated toward zero. For example, i = 20 on a
        // reward of 50 adds 10, giving 60; i = -20 on 7 subtracts 1, giving 6. Repeated calls
        // compound, because each works on the already modified reward.
        ActiveMonster.iGoldReward += (int)((0.01f * i) * ActiveMonster.iGoldReward);
    }

    public static int GetMonsterXPReward()
    {
        return ActiveMonster.iXPReward;
    }

    /// <summary>
    /// A dead monster takes no further damage. HP may fall below zero, and anything under 1 counts
    /// as dead. Blood and numbers are skipped for zero or negative damage, though the HP and
    /// dungeon stats are still updated.
    /// </summary>
    public static void DamageMonster(int iDamage, bool bBlood, bool bNumbers, bool bLastStand)
    {
        if (IsMonsterDead() == true)
        {
            return;
        }

        MiscValues.UpdateDungeonStats(iDamage, 0, 0);
        ActiveMonster.iCurrentHP -= iDamage;

        if (bBlood == true && iDamage > 0)
        {
            DrawBloodEffect(iDamage, bLastStand);
        }

        if (bNumbers == true && iDamage > 0)
        {
            EventHandler.TriggerPlayDamageNumbers(iDamage, -1, "DAMAGE", iDamage * 1.0f / ActiveMonster.iMaxHP);
        }

        Debug.Log("Monster took : " + iDamage + " and is now at : " + ActiveMonster.iCurrentHP + "\n");

        // Any call that gets this far wakes a sleeping monster. The wake comes before the death
        // check. The HP changed event fires last, so listeners see the state after death handling.
        MonsterBuffManager.WakeUpIfSleeping();
        CheckForDeath();

        EventHandler.TriggerMonsterHPChanged();
    }

    /// <summary>
    /// Called after HP is reduced, so the thresholds use the remaining HP. At 200 left, 9 damage is
    /// Low (under 10), 25 is Med (under 30), and 30 or more is High. A killing hit leaves 0 or
    /// less, so Blood and Slime show High. A last stand hit uses index -2 instead of -1. The other
    /// listed types play one fixed effect; an unknown type plays none.
    /// </summary>
    private static void DrawBloodEffect(int Damage, bool bLastStand)
    {
        int effectIndex = -1;
        if (bLastStand == true)
        {
            effectIndex = -2;
        }

        if (ActiveMonster.BloodType == "Blood")
        {
            if (Damage < (ActiveMonster.iCurrentHP * 0.05f))
                EventHandler.TriggerPlayEffect("Blood_Low", effectIndex);
            else if (Damage < (ActiveMonster.iCurrentHP * 0.15f))
                EventHandler.TriggerPlayEffect("Blood_Med", effectIndex);
            else
                EventHandler.TriggerPlayEffect("Blood_High", effectIndex);
        }
        else if (ActiveMonster.BloodType == "Slime")
        {
            if (Damage < (ActiveMonster.iCurrentHP * 0.05f))
                EventHandler.TriggerPlayEffect("Slime_Low", effectIndex);
            else if (Damage < (ActiveMonster.iCurrentHP * 0.15f))
                EventHandler.TriggerPlayEffect("Slime_Med", effectIndex);
            else
                EventHandler.TriggerPlayEffect("Slime_High", effectIndex);
        }
        else if (ActiveMonster.BloodType == "SlimeOrange")
            EventHandler.TriggerPlayEffect("Slime_Orange", effectIndex);
        else if (ActiveMonster.BloodType == "SlimeTeal")
            EventHandler.TriggerPlayEffect("Slime_Teal", effectIndex);
        else if (ActiveMonster.BloodType == "Splinters")
            EventHandler.TriggerPlayEffect("Splinters", effectIndex);
        else if (ActiveMonster.BloodType == "Etherial")
            EventHandler.TriggerPlayEffect("Etherial", effectIndex);
        else if (ActiveMonster.BloodType == "Fire")
            EventHandler.TriggerPlayEffect("FireBlood", effectIndex);
        else if (ActiveMonster.BloodType == "Ice")
            EventHandler.TriggerPlayEffect("IceBlood", effectIndex);
        else if (ActiveMonster.BloodType == "Stone")
            EventHandler.TriggerPlayEffect("StoneBlood", effectIndex);
    }

    /// <summary>
    /// A percentage heal is a share of max HP, rounded up: 10 on a max of 250 adds 25. HP is capped
    /// at max. The numbers show the requested amount even when the cap cuts it. The fraction passed
    /// to the number display is the requested heal over max HP, which for a percentage heal is
    /// iHeal / 100.
    /// </summary>
    public static void HealMonster(int iHeal, bool bPercentage, bool bNumbers)
    {
        if (bPercentage == true)
        {
            ActiveMonster.iCurrentHP = Mathf.Min(ActiveMonster.iMaxHP, ActiveMonster.iCurrentHP + (int)Mathf.Ceil((iHeal * 0.01f) * ActiveMonster.iMaxHP));
        }
        else
        {
            ActiveMonster.iCurrentHP = Mathf.Min(ActiveMonster.iMaxHP, ActiveMonster.iCurrentHP + iHeal);
        }

        if (bNumbers == true && bPercentage == false)
        {
            EventHandler.TriggerPlayDamageNumbers(iHeal, -1, "HEAL", iHeal * 1.0f / ActiveMonster.iMaxHP);
        }
        else if (bNumbers == true && bPercentage == true)
        {
            EventHandler.TriggerPlayDamageNumbers((int)Mathf.Ceil((iHeal * 0.01f) * ActiveMonster.iMaxHP), -1, "HEAL", iHeal * 1.0f / 100);
        }

        EventHandler.TriggerMonsterHPChanged();

        EventHandler.TriggerPlayEffect("Heal_Basic", -1);
        EventHandler.TriggerPlayEffect("Heal_Basic", -2);
    }

    /// <summary>
    /// Also called outside DamageMonster; HP below 1 counts as dead. A last stand kill runs it
    /// twice (in LastStand, then on entering Battle); the kill is counted on that second run.
    /// </summary>
    public static void CheckForDeath()
    {
        // Clears the monster's buffs and the party debuffs tied to its aura, and unlocks its id in
        // MonsterLibrary on every run, before the last stand or post-battle branch.
        if (ActiveMonster.iCurrentHP < 1)
        {
            MonsterBuffManager.RemoveAllBuffs();
            PartyBuffManager.ClearDebuffsFromMonsterAura();

            MonsterLibrary.UnlockMonster(ActiveMonster.iMonsterID);
            if (!GameManager.AreWeIn("LastStand")) { SaveData.MonsterKilled(); MiscValues.MonsterKilled(); }

            if (GameManager.AreWeIn("LastStand") == true)
            {
                EventHandler.TriggerMonsterKilledInLastStand();
            }
            else
            {
                GameManager.StartPostBattle();
            }
        }
    }

    public static bool IsMonsterDead()
    {
        if (ActiveMonster.iCurrentHP < 1)
        {
            return true;
        }
        return false;
    }
    #endregion

    /// <summary>
    /// Fires when the accumulated time passes the target, then resets and rolls a new target, so
    /// each interval varies by up to AutoAttackRange either way.
    /// </summary>
    static void AutoAttacker()
    {
        fAutoAttackTimer += Time.deltaTime;

        if (fAutoAttackTimer > fAutoAttackTimerTarget)
        {
            EventHandler.TriggerMonsterAttack(ActiveMonster.MainAttack, -1);

            fAutoAttackTimer = 0;
            fAutoAttackTimerTarget = UnityEngine.Random.Range((ActiveMonster.iAttackRate * 1.0f) - AutoAttackRange, (ActiveMonster.iAttackRate * 1.0f) + AutoAttackRange);
        }
    }

    /// <summary>
    /// After ManualAttack the timer runs down for one second. This then resolves once and clears
    /// bTryManualAttack. The monster skips with chance iBonusAttackRate / (iBonusAttackRate + 10).
    /// At 5, Range(0, 15) gives 0 to 14, and the 5 values below 5 skip: one in three. Both sides'
    /// turn buffs tick down whether or not an attack happened.
    /// </summary>
    static void ManualAttacker()
    {
        fAutoAttackTimer -= Time.deltaTime;

        if (fAutoAttackTimer <= 0)
        {
            bTryManualAttack = false;

            if (ActiveMonster.iBonusAttackRate > 0 && UnityEngine.Random.Range(0, ActiveMonster.iBonusAttackRate + 10) < ActiveMonster.iBonusAttackRate)
            {
                Debug.LogWarning("Monster Skipped Attack\n" + (ActiveMonster.iBonusAttackRate + 10) + " / " + ActiveMonster.iBonusAttackRate);
            }
            else if (GameManager.AreWeIn("Battle") == true && ActiveMonster.bStunned == false)
            {
                EventHandler.TriggerMonsterAttack(ActiveMonster.MainAttack, -1);
            }

            PartyBuffManager.ClearTurnBuffs();
            MonsterBuffManager.ClearTurnBuffs();
        }
    }

    public static void ManualAttack()
    {
        // Arms one turn-based attack after a one-second delay; calling it again before that attack
        // resolves restarts the delay.
        bTryManualAttack = true;
        fAutoAttackTimer = 1;
    }
}
