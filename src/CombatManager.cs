/*
 * Resolves hits between the party and the current monster. DamageMonster and DamageParty read both
 * sides' templates from PartyManager and MonsterManager. Each rolls a crit with
 * UnityEngine.Random, reduces damage through the shared armor curve in DamageAfterArmor, and
 * applies on-hit heals and buffs. It then passes the result to MonsterManager.DamageMonster or
 * PartyManager.DamageHero. The two HitDecider methods are separate rolls, and nothing in the
 * damage methods checks for a miss. Feedback goes out through EventHandler.TriggerPlayEffect, and
 * the armor tuning fields are shared by both directions and by ArmorDamageReductionPercentage.
 */
using System;
using UnityEngine;

public class CombatManager
{

    /// <summary>
    /// Damages monster and sets off combat effects and resulting status effects
    /// </summary>
    /// <param name="iHeroID"></param>
    /// <param name="fDamage"></param>
    /// <param name="bModifiersDisabled"></param>
    public static void DamageMonster(int iHeroID, float fDamage, bool bModifiersDisabled)
    {
        // Both templates are looked up on every call, and their fields are read below without a
        // null check.
        HeroTemplate hero = PartyManager.GetPartyMemberData(iHeroID);
        MonsterTemplate monster = MonsterManager.GetCurrentMonster();

        // Fractional damage rounds up before any modifier, so 12.2 becomes 13.
        int iNewDamage = (int)Mathf.Ceil(fDamage);

        // Random.Range with int bounds returns 0 to 99, so iCritChance works as a percent: 25 hits
        // on rolls 0 to 24, 0 never crits, and 100 or more always crits. With modifiers disabled
        // the crit roll is skipped entirely.
        if (!bModifiersDisabled && UnityEngine.Random.Range(0, 100) < hero.iCritChance)
        {
            EventHandler.TriggerPlayEffect("Critical", -1);
            // iCritAmount is a percent bonus on top of the base, truncated: 40 damage with
            // iCritAmount 50 adds 20, giving 60.
            iNewDamage += (int)(iNewDamage * hero.iCritAmount * 0.01f);
        }
        // Armor is applied after the crit, so the crit bonus is reduced by armor too.
        iNewDamage = DamageAfterArmor(iNewDamage, monster.iArmor);
        // iBonusDamageTaken is a percent increase applied after armor and skipped when zero or
        // less: 75 damage with 20 becomes 90. Unlike the crit, it applies even when modifiers are
        // disabled.
        if (monster.iBonusDamageTaken > 0)
        {
            iNewDamage = (int)(iNewDamage * (1.0f + monster.iBonusDamageTaken * 0.01f));
        }

        // Standard Damage Modifiers. Some abilities do not take these into consideration                    
        if (!bModifiersDisabled)
        {
            // Life steal heals a percent of the armor-reduced damage. It is computed before the
            // flat elemental bonuses below are added, so those bonuses never feed it: 80 damage
            // with 10 heals 8.
            if (hero.iLifeStealAmount > 0.0f)
            {
                PartyManager.HealHero((int)(hero.iLifeStealAmount * iNewDamage * 0.01f), hero.iPartyID, false, false, true);
                EventHandler.TriggerPlayEffect("LeechLife", -1);
            }

            // Leech life heals a flat amount on every hit, however much damage was dealt.
            if (hero.iLeechLifeAmount > 0)
            {
                PartyManager.HealHero(hero.iLeechLifeAmount, hero.iPartyID, false, false, true);
                EventHandler.TriggerPlayEffect("LeechLife", -1);
            }

            // Each element adds its flat amount after armor, so elemental damage is not reduced by
            // armor. Each also gives the monster a buff: TURNBASED with a third argument of 1 when
            // IsZenTurnBased is true, otherwise ACTIVE with a larger third argument. Several
            // elements can stack on one hit.
            if (hero.bSpecialDMG)
            {
                if (hero.iBurnDMG > 0)
                {
                    iNewDamage += hero.iBurnDMG;
                    if (MiscValues.IsZenTurnBased())
                    {
                        MonsterBuffManager.GiveBuff("BONUSDMGTAKEN", "TURNBASED", 1, 5);
                    }
                    else
                    {
                        MonsterBuffManager.GiveBuff("BONUSDMGTAKEN", "ACTIVE", 6, 5);
                    }
                    EventHandler.TriggerPlayEffect("DMG_Burn", -1);
                }
                if (hero.iPoisonDMG > 0)
                {
                    iNewDamage += hero.iPoisonDMG;
                    if (MiscValues.IsZenTurnBased())
                    {
                        MonsterBuffManager.GiveBuff("BONUSATKRATE", "TURNBASED", 1, 1);
                    }
                    else
                    {
                        MonsterBuffManager.GiveBuff("BONUSATKRATE", "ACTIVE", 6, 1);
                    }
                    EventHandler.TriggerPlayEffect("DMG_Poison", -1);
                }
                if (hero.iLightningDMG > 0)
                {
                    iNewDamage += hero.iLightningDMG;
                    if (MiscValues.IsZenTurnBased())
                    {
                        // The debuff is 4% of the monster's base damage, truncated and negated:
                        // iDamage 50 gives -2, and any value under 25 gives 0.
                        MonsterBuffManager.GiveBuff("BONUSDMG", "TURNBASED", 1, -(int)(monster.iDamage * 0.04f));
                    }
                    else
                    {
                        MonsterBuffManager.GiveBuff("BONUSDMG", "ACTIVE", 6, -(int)(monster.iDamage * 0.04f));
                    }
                    EventHandler.TriggerPlayEffect("DMG_Shock", -1);
                }
                if (hero.iColdDMG > 0)
                {
                    iNewDamage += hero.iColdDMG;
                    // Only rolls 0 to 14, a 15% chance, freeze. The flat cold damage and the
                    // effect apply either way.
                    if(UnityEngine.Random.Range(0,100) < 15)
                    {
                        if (MiscValues.IsZenTurnBased())
                        {
                            MonsterBuffManager.GiveBuff("STUNFREEZE", "TURNBASED", 1, 2);
                        }
                        else
                        {
                            MonsterBuffManager.GiveBuff("STUNFREEZE", "ACTIVE", 4, 2);
                        }
                    }
                    EventHandler.TriggerPlayEffect("DMG_Cold", -1);
                }
                if (hero.iHolyDMG > 0)
                {
                    iNewDamage += hero.iHolyDMG;
                    if (MiscValues.IsZenTurnBased())
                    {
                        // Accuracy drops by 5% of the monster's value, truncated: iAccuracy 80
                        // gives -4.
                        MonsterBuffManager.GiveBuff("BONUSACC", "TURNBASED", 1, -(int)(monster.iAccuracy * 0.05f));
                    }
                    else
                    {
                        MonsterBuffManager.GiveBuff("BONUSACC", "ACTIVE", 6, -(int)(monster.iAccuracy * 0.05f));
                    }
                    EventHandler.TriggerPlayEffect("DMG_Holy", -1);
                }

            }
            // This flat BONUSDMG debuff on the monster applies whether or not bSpecialDMG is set.
            if (hero.iLowerDMGOnHit > 0)
            {
                if (MiscValues.IsZenTurnBased())
                {
                    MonsterBuffManager.GiveBuff("BONUSDMG", "TURNBASED", 1, -hero.iLowerDMGOnHit);
                }
                else
                {
                    MonsterBuffManager.GiveBuff("BONUSDMG", "ACTIVE", 15, -hero.iLowerDMGOnHit);
                }
            }
            // This buffs the attacking hero's own damage through PartyBuffManager instead of
            // debuffing the monster.
            if (hero.iBonusDMGOnHit > 0)
            {
                if (MiscValues.IsZenTurnBased())
                {
                    PartyBuffManager.GiveBuff(hero.iPartyID, "BONUSDMG", "POTION", 0, hero.iBonusDMGOnHit);
                }
                else
                {
                    PartyBuffManager.GiveBuff(hero.iPartyID, "BONUSDMG", "POTION", 0, hero.iBonusDMGOnHit);
                }
            }
            if (hero.bSTUNOnHit)
            {
                // A roll of 0 to 29, a 30% chance, gives the plain stun, with its third argument
                // capped at 3 by Mathf.Min. The freeze, entangle and charm variants below apply on
                // every hit with no roll and pass their own value as the fourth argument.
                if (hero.iSTUNOnHit > 0 && UnityEngine.Random.Range(0, 100) < 30)
                {
                    MonsterBuffManager.GiveBuff("STUNFREEZE", "ACTIVE", Mathf.Min(3, hero.iSTUNOnHit), 0);
                }
                if (hero.iSTUNFreezeOnHit > 0)
                {
                    MonsterBuffManager.GiveBuff("STUNFREEZE", "ACTIVE", 1, hero.iSTUNFreezeOnHit);
                }
                if (hero.iSTUNEntangleOnHit > 0)
                {
                    MonsterBuffManager.GiveBuff("STUNFREEZE", "ACTIVE", 1, hero.iSTUNEntangleOnHit);
                }
                if (hero.iSTUNCharmOnHit > 0)
                {
                    MonsterBuffManager.GiveBuff("STUNFREEZE", "ACTIVE", 1, hero.iSTUNCharmOnHit);
                }
            }
        }
        

        // The final value, including the elemental additions, reaches MonsterManager whether or
        // not modifiers ran.
        MonsterManager.DamageMonster(iNewDamage, true, true, false);
    }

    /// <summary>
    /// Skips crit, armor and every on-hit modifier, so the amount reaches MonsterManager unchanged,
    /// with bBlood as its second argument.
    /// </summary>
    public static void PureDamageMonster(int iAmount, bool bBlood)
    {
        MonsterManager.DamageMonster(iAmount, bBlood, true, false);
    }

    /// <summary>
    /// Damages party to apply combat logic from monsters.
    /// </summary>
    /// <param name="iHeroID"></param>
    /// <param name="fModifyer"></param>
    public static void DamageParty(int iHeroID, float fModifyer, bool bModifiersDisabled)
    {
        HeroTemplate hero = PartyManager.GetPartyMemberData(iHeroID);
        MonsterTemplate monster = MonsterManager.GetCurrentMonster();

        // Damage starts from the monster's base damage scaled by fModifyer and rounded up: iDamage
        // 30 with 0.5 gives 15, and with 1.25 gives 38.
        int iNewDamage = (int)Mathf.Ceil(monster.iDamage * fModifyer);

        // This uses the same percent roll as the hero crit, but the effect is aimed at the struck
        // hero's ID.
        if (!bModifiersDisabled && UnityEngine.Random.Range(0, 100) < monster.iCritChance)
        {
            Debug.Log("MONSTER'S ATTACK IS A CRIT!\n");
            EventHandler.TriggerPlayEffect("Critical", iHeroID);
            iNewDamage += (int)(iNewDamage * monster.iCritAmount * 0.01f);
        }
        // The hero's flat block comes off before armor, so armor scales the already-blocked value.
        // A block larger than the hit leaves a negative number, which DamageAfterArmor scales
        // toward zero: -10 with armor 25 becomes -7.
        iNewDamage -= hero.iDamageBlock;
        iNewDamage = DamageAfterArmor(iNewDamage, hero.iArmor);

        // Standard Damage Modifiers. Some abilities do not take these into consideration
        if (!bModifiersDisabled)
        {
            // Monster life steal uses the blocked, armor-reduced damage, taken before the
            // party-size scaling further down.
            if (monster.iLifeStealAmount > 0.0f)
            {
                MonsterManager.HealMonster((int)(monster.iLifeStealAmount * iNewDamage * 0.01f), false, true);
            }

            // Leech life heals the monster by a flat amount and also adds that same amount to the
            // hit on the hero.
            if (monster.iLeechLifeAmount > 0)
            {
                MonsterManager.HealMonster(monster.iLeechLifeAmount, false, true);
                iNewDamage += monster.iLeechLifeAmount;
            }

            if (monster.iLowerDMGOnHit > 0)
            {
                PartyBuffManager.GiveBuff(hero.iPartyID, "BONUSDMG", "ACTIVE", 10f, -monster.iLowerDMGOnHit);
            }
            if (monster.iBonusDMGOnHit > 0)
            {
                MonsterBuffManager.GiveBuff("BONUSDMG", "POTION", 10, monster.iBonusDMGOnHit);
            }
            if (monster.iStealDMGOnHit > 0)
            {
                PartyBuffManager.GiveBuff(hero.iPartyID, "BONUSDMG", "ACTIVE", 20f, -monster.iStealDMGOnHit);
            }
            MonsterBuffManager.GiveBuff("BONUSDMG", "ACTIVE", 20f, monster.iStealDMGOnHit);
            if (monster.iStealARMOROnHit > 0)
            {
                PartyBuffManager.GiveBuff(hero.iPartyID, "BONUSARMOR", "POTION", 0f, -monster.iStealARMOROnHit);
            }
            MonsterBuffManager.GiveBuff("BONUSARMOR", "POTION", 0, monster.iStealARMOROnHit);
            // Self-hurt damages the monster by a flat amount each time its attack goes through
            // here.
            if (monster.iSelfHurtDMG > 0)
            {
                MonsterManager.DamageMonster(monster.iSelfHurtDMG, true, false, false);
            }

            // Armor enchantments on the struck hero hit back with separate
            // MonsterManager.DamageMonster calls, so this flat damage skips the crit and armor
            // steps of this class. The debuffs mirror the elemental ones in DamageMonster.
            if (hero.bSpecialARMOR)
            {
                if (hero.iBurnARMOR > 0)
                {
                    MonsterManager.DamageMonster(hero.iBurnARMOR, true, false, false);
                    if (MiscValues.IsZenTurnBased())
                    {
                        MonsterBuffManager.GiveBuff("BONUSDMGTAKEN", "TURNBASED", 1, 5);
                    }
                    else
                    {
                        MonsterBuffManager.GiveBuff("BONUSDMGTAKEN", "ACTIVE", 6, 5);
                    }
                    EventHandler.TriggerPlayEffect("DMG_Burn", -1);
                }
                if (hero.iPoisonARMOR > 0)
                {
                    MonsterManager.DamageMonster(hero.iPoisonARMOR, true, false, false);
                    if (MiscValues.IsZenTurnBased())
                    {
                        MonsterBuffManager.GiveBuff("BONUSATKRATE", "TURNBASED", 1, 1);
                    }
                    else
                    {
                        MonsterBuffManager.GiveBuff("BONUSATKRATE", "ACTIVE", 6, 1);
                    }
                    EventHandler.TriggerPlayEffect("DMG_Poison", -1);
                }
                if (hero.iLightningARMOR > 0)
                {
                    MonsterManager.DamageMonster(hero.iLightningARMOR, true, false, false);
                    if (MiscValues.IsZenTurnBased())
                    {
                        MonsterBuffManager.GiveBuff("BONUSDMG", "TURNBASED", 1, -(int)(monster.iDamage * 0.04f));
                    }
                    else
                    {
                        MonsterBuffManager.GiveBuff("BONUSDMG", "ACTIVE", 6, -(int)(monster.iDamage * 0.04f));
                    }
                    EventHandler.TriggerPlayEffect("DMG_Shock", -1);
                }
                if (hero.iColdARMOR > 0)
                {
                    MonsterManager.DamageMonster(hero.iColdARMOR, true, false, false);
                    // As with cold weapon damage, only a 15% roll freezes.
                    if (UnityEngine.Random.Range(0, 100) < 15)
                    {
                        if (MiscValues.IsZenTurnBased())
                        {
                            MonsterBuffManager.GiveBuff("STUNFREEZE", "TURNBASED", 1, 2);
                        }
                        else
                        {
                            MonsterBuffManager.GiveBuff("STUNFREEZE", "ACTIVE", 4, 2);
                        }
                    }
                    EventHandler.TriggerPlayEffect("DMG_Cold", -1);
                }
                if (hero.iHolyARMOR > 0)
                {
                    MonsterManager.DamageMonster(hero.iHolyARMOR, true, false, false);
                    if (MiscValues.IsZenTurnBased())
                    {
                        MonsterBuffManager.GiveBuff("BONUSACC", "TURNBASED", 1, -(int)(monster.iAccuracy * 0.05f));
                    }
                    else
                    {
                        MonsterBuffManager.GiveBuff("BONUSACC", "ACTIVE", 6, -(int)(monster.iAccuracy * 0.05f));
                    }
                    EventHandler.TriggerPlayEffect("DMG_Holy", -1);
                }
            }
            // Each reflected stun type rolls on its own, with its stat as the percent chance. One
            // hit can therefore add several identical STUNFREEZE buffs: values of 20 and 10 give
            // independent 20% and 10% rolls.
            if (hero.bReflectedSTUN)
            {
                if (hero.iReflectedSTUN > 0 && UnityEngine.Random.Range(0, 100) < hero.iReflectedSTUN)
                {
                    MonsterBuffManager.GiveBuff("STUNFREEZE", "ACTIVE", 2, 2);
                }
                if (hero.iReflectedSTUNFreeze > 0 && UnityEngine.Random.Range(0, 100) < hero.iReflectedSTUNFreeze)
                {
                    MonsterBuffManager.GiveBuff("STUNFREEZE", "ACTIVE", 2, 2);
                }
                if (hero.iReflectedSTUNEntangle > 0 && UnityEngine.Random.Range(0, 100) < hero.iReflectedSTUNEntangle)
                {
                    MonsterBuffManager.GiveBuff("STUNFREEZE", "ACTIVE", 2, 2);
                }
                if (hero.iReflectedSTUNCharm > 0 && UnityEngine.Random.Range(0, 100) < hero.iReflectedSTUNCharm)
                {
                    MonsterBuffManager.GiveBuff("STUNFREEZE", "ACTIVE", 2, 2);
                }
            }
        }
        // Damage grows by half per party member before it is applied: 2 members give a factor of
        // 2.0, so 30 becomes 60, and 4 members give 3.0. This runs even when modifiers are
        // disabled.
        iNewDamage = (int)(iNewDamage * (1.0f + PartyManager.GetPartySize() * 0.5f));
        PartyManager.DamageHero(iNewDamage, iHeroID, true);

        // Reflected damage (thorns): the attacker takes a flat amount plus a share of the hit.
        if (!bModifiersDisabled)
        {
            // Uses the party-scaled damage from above. The percent part uses integer division, so
            // 5 + 37 * 10 / 100 gives 5 + 3 = 8. Nothing is reflected when the sum is zero or
            // less.
            int iReflectedDamage = hero.iReflectedDamageAmount + iNewDamage * hero.iReflectedDamagePercent / 100;
            if (iReflectedDamage > 0)
            {
                PureDamageMonster(iReflectedDamage, true);
            }
        }
    }

    /// <summary>
    /// Bypasses all combat logic and applies iDamage to the hero with the given ID.
    /// </summary>
    public static void PureDamageParty(int ID, int iDamage, bool bBlood)
    {
        PartyManager.DamageHero(iDamage, ID, bBlood);
    }

    /// <summary>
    /// Determines if a party attack will hit or miss based on individual accuracy/chance to hit stat.
    /// </summary>
    /// <param name="iHeroID"></param>
    public static bool PartyAttackHitDecider(int iHeroID)
    {
        HeroTemplate hero = PartyManager.GetPartyMemberData(iHeroID);
        // A miss happens only when the 0 to 99 roll is strictly above iAccuracy. Accuracy 90
        // misses on 91 to 99, a 91% hit rate; 99 or more never misses, and 0 still hits on a roll
        // of 0.
        if (UnityEngine.Random.Range(0, 100) > hero.iAccuracy)
        {
            EventHandler.TriggerPlayEffect("Critical", iHeroID);
            Debug.Log("Attack Missed!\n");            
            return false;
        }
        return true;
    }

    /// <summary>
    /// Determines if a enemy attack will hit or miss based on it's accuracy/chance to hit stat.
    /// </summary>
    public static bool MonsterAttackHitDecider()
    {
        MonsterTemplate monster = MonsterManager.GetCurrentMonster();
        // Applies the same strictly-greater rule as the party roll, against the monster's
        // accuracy.
        if (UnityEngine.Random.Range(0, 100) > monster.iAccuracy)
        {
            EventHandler.TriggerPlayEffect("Miss", -1);
            Debug.Log("MONSTER'S ATTACK MISSED!\n");
            return false;
        }
        return true;
    }

    /// <summary>
    /// Calculates final damage based on armor and pre-determined damage.
    /// </summary>
    /// <param name="iStartDamage"></param>
    /// <param name="iArmor"></param>
    /// <returns></returns>
    static int iMaxDamageReductionFromArmor = 50;
    /// <summary>
    /// iMaxDamageReductionFromArmor caps the reduction at 50 percent, and this factor sets how fast
    /// armor approaches that cap. Both fields feed DamageAfterArmor and
    /// ArmorDamageReductionPercentage, so changing either shifts both directions of combat.
    /// </summary>
    static float fArmorReductionModifier = 0.04f;
    private static int DamageAfterArmor(int iStartDamage, int iArmor)
    {        
        // Armor goes through a*k/(a*k+1), which rises from 0 toward 1, then is multiplied by the
        // cap. Armor 25 gives 1/(1+1) = 0.5, a 25 point reduction and a multiplier of 75, so 100
        // damage becomes 75. Armor 0 gives a multiplier of 100, and no armor value reaches the 50
        // cap.
        float NewMultiplier = (100.0f - iMaxDamageReductionFromArmor * (iArmor * fArmorReductionModifier / (iArmor * fArmorReductionModifier + 1.0f)));
        // The scaled value is truncated toward zero when cast to int.
        return (int)(iStartDamage * NewMultiplier * 0.01f);
    }

    public static int ArmorDamageReductionPercentage(int iArmor)
    {
        // Computes the same reduction DamageAfterArmor subtracts, returned as a truncated whole
        // percent: armor 25 gives 25 and armor 50 gives 33.
        float NewMultiplier = iMaxDamageReductionFromArmor * ((iArmor* fArmorReductionModifier) / ((iArmor * fArmorReductionModifier) + 1.0f));
        return (int)(NewMultiplier);
    }

}
