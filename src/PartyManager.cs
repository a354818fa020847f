/*
 * Holds a fixed three-slot hero party as shared static state and is where heroes are added,
 * removed, damaged, healed, given XP and sent into attacks. A slot counts as filled when its
 * HeroObject is not null, and most loops and totals skip the other slots. Heroes and their
 * recalculated stats come from HeroLibrary. Each change is announced through EventHandler, and
 * CheckForDeath can hand control to GameManager for a last stand or game over. The starting party
 * is recorded as hero IDs so LoadStartingParty can rebuild it later.
 */
using UnityEngine;
using System.Collections.Generic;

public class PartyManager {
    static HeroTemplate PartyMemberNull;
    /// <summary>
    /// Slot index is also each hero's iPartyID. An emptied slot is reset to a default value with
    /// only iPartyID restored.
    /// </summary>
    static HeroTemplate[] Party = new HeroTemplate[3];
    static List<int> StartingParty = new List<int>{};
    /// <summary>
    /// Copy of the first hero found at or below zero combined HP by CheckForDeath.
    /// </summary>
    static HeroTemplate LastStandHero;
    /// <summary>
    /// Difficulty 0 scales incoming damage in DamageHero to 60%. No other value is checked here.
    /// </summary>
    static int iGameDifficulty;

    public static void SetGameDifficulty(int iDifficulty){
        iGameDifficulty = iDifficulty;
    }

    /// <summary>
    /// The hero is unlocked in HeroLibrary before the duplicate check, so a duplicate call still
    /// unlocks it. The hero goes into the lowest open slot.
    /// </summary>
    public static void AddHeroToParty(int iHeroID){
        HeroLibrary.UnlockHero(iHeroID);
        foreach (HeroTemplate tp in GetPartyList()){
            if (tp.iHeroID == iHeroID){
                Debug.Log("ERROR : HERO IS ALREADY IN PARTY!?\n");
                return;
            }
        }


        if (Party[0].HeroObject == null){   //If this spot is open
            Party[0] = HeroLibrary.GetHero(iHeroID);  //Put the correct hero here
            // iPartyID must be set before CreateStats, because CreateStats finds the slot through
            // it.
            Party[0].iPartyID = 0;
            CreateStats(Party[0]);
            EventHandler.TriggerPartyUpdated(0);
        }
        else if (Party[1].HeroObject == null){   //If this spot is open
            Party[1] = HeroLibrary.GetHero(iHeroID);  //Put the correct hero here
            Party[1].iPartyID = 1;
            CreateStats(Party[1]);
            EventHandler.TriggerPartyUpdated(1);
        }
        else if (Party[2].HeroObject == null){   //If this spot is open
            Party[2] = HeroLibrary.GetHero(iHeroID);  //Put the correct hero here
            Party[2].iPartyID = 2;
            CreateStats(Party[2]);
            EventHandler.TriggerPartyUpdated(2);
        }
        else {
            Debug.Log("ERROR : PARTY IS FULL\n");
        }
    }
    public static void RemoveHeroFromParty(int i){
        if (i >= 0 && i < 3 && Party[i].HeroObject != null){
            // Resets the slot to default so HeroObject reads null, then puts the slot index back
            // so the empty slot still knows its position.
            Party[i] = default(HeroTemplate);
            Party[i].iPartyID = i;
            EventHandler.TriggerPartyUpdated(i);

            // The buffs for this slot are cleared after listeners have heard about the removal.
            PartyBuffManager.ClearBuffList(i);
        }
        else{
            Debug.Log("ERROR : PARTY MEMBER DOES NOT EXIST!");
        }
    }

    public static void ClearParty(){
        // Resets all three slots and fires an update for each, whether or not it was filled.
        for (int i = 0; i < 3; i++){
            Party[i] = default(HeroTemplate);
            Party[i].iPartyID = i;
            EventHandler.TriggerPartyUpdated(i);
        }
    }

    /* Do stuff when a party updated (remove etc)   (buffs, effects, ect)*/
    static void PartyUpdated(){
        PartyBuffManager.UpdateParty();
    }

    /// <summary>
    /// Hero IDs are recorded in slot order, with empty slots skipped.
    /// </summary>
    public static void SetStartingParty(){
        StartingParty.Clear();
        foreach (HeroTemplate tp in GetPartyList()){
            StartingParty.Add(tp.iHeroID);
        }
        ContinueSaveData.SetStartingParty(StartingParty);
    }
    public static void SetStartingPartyFromContinue(List<int> PartyList){
        // Keeps the passed list object itself rather than copying its contents.
        StartingParty = PartyList;
    }
    public static void LoadStartingParty(){
        // Removing an empty slot only logs an error. Re-adding fills the lowest free slot, so
        // heroes land in slots 0, 1, 2 in list order.
        RemoveHeroFromParty(0);
        RemoveHeroFromParty(1);
        RemoveHeroFromParty(2);
        foreach (int i in StartingParty){
            AddHeroToParty(i);
        }
    }

    static void CreateStats(HeroTemplate Hero){
        // The slot is replaced with the result of CalculateStats, so stats are stored back into
        // the array.
        Party[Hero.iPartyID] = HeroLibrary.CalculateStats(Party[Hero.iPartyID], true);
    }

    public static void GiveNewHero(HeroTemplate Hero){
        // Overwrites the slot named by the hero's own iPartyID without firing any event.
        Party[Hero.iPartyID] = Hero;
    }

    /* Fetchers */
    public static HeroTemplate GetPartyMemberData(int i){ //Starting @ 0
        return Party[i];
    }

    public static List<int> GetPartyHeroIDs(){
        List<int> tl = new List<int>();
        for (int i = 0; i < 3; i++){
            if (Party[i].HeroObject != null){
                tl.Add(Party[i].iHeroID);
            }
        }
        return tl;
    }

    /// <summary>
    /// Returns {current + bonus, max}. For example, current 40, bonus 10 and max 100 give {50,
    /// 100}.
    /// </summary>
    public static int[] GetPartyMemberCurrentHP(int ID){
        int[] iHP = new int[2];
        iHP[0] = Party[ID].iCurrentHP + Party[ID].iBonusHP;
        iHP[1] = Party[ID].iMaxHP;
        return iHP;
    }

    /// <summary>
    /// Averages luck over filled slots using integer division. Lucks 5, 6 and 8 give 19 / 3 = 6.
    /// </summary>
    public static int GetTotalPartyLuck(){
        int iLuck = 0;
        for (int i = 0; i < 3; i++){
            if (Party[i].HeroObject != null){
                iLuck += Party[i].iLuck;
            }
        }
        iLuck /= GetPartySize();
        return iLuck;
    }

    public static bool PartyContainsHeroOfType(string sAttribute){
        for (int i = 0; i < 3; i++){
            if (Party[i].HeroObject != null && Party[i].CoreAttribute == sAttribute){
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Sum of levels of filled slots, not an average.
    /// </summary>
    public static int GetPartyLevel(){
        int iLevel = 0;
        for (int i = 0; i < 3; i++){
            if (Party[i].HeroObject != null){
                iLevel += Party[i].iLevel;
            }
        }
        return iLevel;
    }

    public static int GetPartyDamage(){
        int iDamage = 0;
        for (int i = 0; i < 3; i++){
            if (Party[i].HeroObject != null){
                iDamage += Party[i].iDamage;
            }
        }
        return iDamage;
    }

    public static int GetPartySize(){
        int size = 0;
        if (Party[0].HeroObject != null){
            size++;
        }
        if (Party[1].HeroObject != null){
            size++;
        }
        if (Party[2].HeroObject != null){
            size++;
        }
        return size;
    }

    public static List<HeroTemplate> GetPartyList(){
        List<HeroTemplate> PartyList = new List<HeroTemplate>();
        for (int i = 0; i < 3; i++){
            if (Party[i].HeroObject != null){
                PartyList.Add(Party[i]);
            }
        }
        return PartyList;
    }

    /* Checkers */
    public static bool DoesPartyMemberExist(int i){
        // Indexes at or past the array length return false instead of throwing.
        if (i >= Party.Length){
            return false;
        }
        else if (Party[i].HeroObject != null){
            return true;
        }
        return false;
    }
    public static bool IsPartyMemberTargetable(int i){
        // Has no bounds check, unlike DoesPartyMemberExist.
        if (Party[i].HeroObject != null){
            return true;
        }
        return false;
    }

    /* Modifiers */
    public static void DamageHero(int iDamage, int iPartyID, bool bBlood){
        // Scaling happens before the minimum check, so 10 damage becomes 6, and 1 damage becomes 0
        // and is dropped.
        if (iGameDifficulty == 0){
            iDamage = (int)(iDamage * 0.6f);
        }
        if (!DoesPartyMemberExist(iPartyID) || iDamage < 1){
            return;
        }

        // Normal path: lethal damage is allowed and CheckForDeath decides on a last stand. This
        // only happens while no hero is already at zero or below and the monster is alive.
        if (!SomeoneAlmostDead() && !MonsterManager.IsMonsterDead()){  //If nobody is at almost death
            HeroTemplate TempHero = Party[iPartyID];
            TempHero.iCurrentHP -= iDamage;
            Party[iPartyID] = TempHero;
            CheckForDeath();
        }
        else{ //Prevent death, iot someone else is alive
            HeroTemplate TempHero = Party[iPartyID];
            TempHero.iCurrentHP -= iDamage;
            // Clamps combined HP to 1. For example, current 5, bonus 3 and 20 damage give current
            // -15, which is reset to -2 so that current plus bonus equals 1.
            if (TempHero.iCurrentHP + TempHero.iBonusHP < 1){
                TempHero.iCurrentHP = -TempHero.iBonusHP + 1;
            }
            Party[iPartyID] = TempHero;
        }

        if (bBlood){
            DrawBloodEffect(iPartyID, iDamage);
        }
        if (iDamage > 0){
            // The last argument is damage as a fraction of max HP, for example 30 / 200 = 0.15.
            EventHandler.TriggerPlayDamageNumbers(iDamage, iPartyID, "DAMAGE", iDamage*1.0f/Party[iPartyID].iMaxHP);
        }
        Debug.Log("HERO " + iPartyID + " TOOK " + iDamage + " DAMAGE AND IS NOW AT " + (Party[iPartyID].iCurrentHP + Party[iPartyID].iBonusHP) + "\n");
        EventHandler.TriggerPartyHPChanged(iPartyID);
    }

    static void DrawBloodEffect(int ID, int Damage){
        // The tier is picked by the share of max HP. With max 200, damage under 10 is low, under
        // 30 is medium, and anything else is high.
        if (Damage < Party[ID].iMaxHP*0.05f){
            EventHandler.TriggerPlayEffect("Blood_Low", ID);
        }
        else if (Damage < Party[ID].iMaxHP*0.15f){
            EventHandler.TriggerPlayEffect("Blood_Med", ID);
        }
        else {
            EventHandler.TriggerPlayEffect("Blood_High", ID);
        }
    }

    static bool SomeoneAlmostDead(){
        bool bRet = false;
        for (int i = 0; i < 3; i++){
            if (Party[i].HeroObject != null){
                // True if any filled slot has combined HP of zero or less, which is the state
                // CheckForDeath treats as a last stand.
                if (Party[i].iCurrentHP + Party[i].iBonusHP <= 0){
                    bRet = true;
                }
            }
        }
        return bRet;
    }

    public static void ApplyTrapDamage(float fModify){
        for (int i = 0; i < 3; i++){
            if (DoesPartyMemberExist(i)){
                // Damage is a fraction of current combined HP, not max. Combined 50 with fModify
                // 0.3 deals 15.
                int Damage = (int)((Party[i].iCurrentHP + Party[i].iBonusHP) * fModify);
                HeroTemplate TempHero = Party[i];
                TempHero.iCurrentHP -= Damage;
                // Traps never kill: combined HP is clamped to at least 1, and CheckForDeath is not
                // called.
                if (TempHero.iCurrentHP + TempHero.iBonusHP < 1){
                    TempHero.iCurrentHP = -TempHero.iBonusHP + 1;
                }
                Party[i] = TempHero;
                if (Damage > 0){
                    DrawBloodEffect(i, Damage);
                }
                if (Damage > 0){
                    EventHandler.TriggerPlayDamageNumbers(Damage, i, "DAMAGE", Damage*1.0f/Party[i].iMaxHP);
                }
                EventHandler.TriggerPartyHPChanged(i);
            }
        }
    }

    public static void HealHero(int iHeal, int iPartyID, bool bPercentage, bool bPlayEffect, bool bPlayNumbers){
        // A party ID of -1 heals all three slots by calling this method recursively.
        if (iPartyID == -1){
            HealHero(iHeal, 0, bPercentage, bPlayEffect, bPlayNumbers);
            HealHero(iHeal, 1, bPercentage, bPlayEffect, bPlayNumbers);
            HealHero(iHeal, 2, bPercentage, bPlayEffect, bPlayNumbers);
            return;
        }
        // This method skips slots by HeroTexture, while the rest of the class checks HeroObject.
        if (Party[iPartyID].HeroTexture == null){
            return;
        }
        // A hero at zero or below is first raised to combined HP 1, so the heal counts from there.
        if (Party[iPartyID].iCurrentHP + Party[iPartyID].iBonusHP < 1){
            Party[iPartyID].iCurrentHP = 1 - Party[iPartyID].iBonusHP;
        }

        if (bPercentage){
            // In percentage mode iHeal is a percent of max HP. 25 with max 200 adds 50.
            Party[iPartyID].iCurrentHP += (int)(iHeal*0.01f*Party[iPartyID].iMaxHP);
            if (bPlayNumbers){
                EventHandler.TriggerPlayDamageNumbers((int)(iHeal*0.01f*Party[iPartyID].iMaxHP), iPartyID, "HEAL", iHeal*0.01f);
            }
        }
        else {
            Party[iPartyID].iCurrentHP += iHeal;
            if (bPlayNumbers){
                EventHandler.TriggerPlayDamageNumbers(iHeal, iPartyID, "HEAL", iHeal*1.0f/Party[iPartyID].iMaxHP);
            }
        }
        // Caps combined HP at max by lowering current HP, so bonus HP keeps its value.
        if (Party[iPartyID].iCurrentHP + Party[iPartyID].iBonusHP > Party[iPartyID].iMaxHP){
            Party[iPartyID].iCurrentHP = Party[iPartyID].iMaxHP - Party[iPartyID].iBonusHP;
        }
        Debug.Log("HERO " + iPartyID + " HEALED FOR " + iHeal + " AND IS NOW AT " + Party[iPartyID].iCurrentHP + "\n");
        EventHandler.TriggerPartyHPChanged(iPartyID);

        if (bPlayEffect){
            EventHandler.TriggerPlayEffect("Heal_Basic", iPartyID);
            // The heal effect is also played on target 3 as well as on the healed slot.
            EventHandler.TriggerPlayEffect("Heal_Basic", 3);
        }
    }

    /* Check everyone after a damage or a new turn start */
    public static void CheckForDeath(){
        // Only the first hero found at zero or below starts a last stand, because of the break.
        for (int i = 0; i < 3; i++){
            if (Party[i].HeroObject != null){   
                if (Party[i].iCurrentHP + Party[i].iBonusHP <= 0){
                    Debug.Log("HERO " + Party[i].iPartyID + " HAS ENTERED LAST STAND!\n");
                    LastStandHero = Party[i];
                    GameManager.StartLastStand();
                    break;
                }
            }
        }
        // Counts filled slots, so game over here depends on slots being emptied elsewhere.
        if (GetPartySize() == 0){
            Debug.Log("GAME OVER");
            GameManager.StartGameOver();
        }
    }

    public static HeroTemplate GetLastStandHero(){
        return LastStandHero;
    }

    public static void SetHeroHP(int iHP, int iID){
        if (DoesPartyMemberExist(iID)){
            HeroTemplate TempHero = Party[iID];
            // Only current HP is set; bonus HP stays, no event fires and no death check runs.
            TempHero.iCurrentHP = iHP;
            Party[iID] = TempHero;
            Debug.Log("Hero " + iID + " HP set to " + iHP + "\n");
        }
        else {
            Debug.Log("Party Member " + iID + "does not Exist\n");
        }
    }

    public static int GiveXPToParty(int XP, bool bSplitEqually){
        if (bSplitEqually){
            // Each extra member cuts the share by 25%. Three members give 1 - 0.5, so 100 XP
            // becomes 50 each, and one member keeps 100.
            XP = (int)(XP * (1 - (.25*(GetPartySize()-1))));
        }
        Debug.Log("Giving " + XP + " XP to each party member\n");
        for (int i = 0; i < 3; i++){
            if (Party[i].HeroObject != null){
                Party[i] = HeroLibrary.AddXPToHero(Party[i], XP);
                // Dungeon stats are updated once per filled slot with the per-member XP.
                MiscValues.UpdateDungeonStats(0, 0, XP);
            }
        }
        // Returns the XP each member received after any split.
        return XP;
    }

    public static void GiveIndividualXP(int XP, int ID){
        Party[ID] = HeroLibrary.AddXPToHero(Party[ID], XP);
    }

    public static void UpdatePartyAbilities(){
        for (int i = 0; i < 3; i++){
            if (Party[i].HeroObject != null){
                Party[i] = HeroLibrary.GetUpdatedHeroAbilities(Party[i]);
            }
        }

    }

    /// <summary>
    /// Attacks must have at least three entries, one per slot index. The highest tier a hero
    /// qualifies for is used.
    /// </summary>
    public static void PartyAttack(List<int> Attacks){
        int iParticleEffect = 0;
        for (int i = 0; i < 3; i++){
            // A count of 3 without an ultra level falls through to the strong check, and then to
            // the main attack.
            if (Attacks[i] >= 3 && Party[i].iUltraAttackLevel > 0){
                EventHandler.TriggerPartyAttack(Party[i].UltraAttack, Party[i]);
                SaveData.UltraCast();
                // The particle level keeps the highest tier used across the party: 2 for ultra, 1
                // for strong.
                iParticleEffect = 2;
            }
            else if (Attacks[i] >= 2 && Party[i].iStrongAttackLevel > 0){
                EventHandler.TriggerPartyAttack(Party[i].StrongAttack, Party[i]);
                SaveData.StrongCast();
                iParticleEffect = Mathf.Max(iParticleEffect,1);
            }
            else if (Attacks[i] >= 1){
                EventHandler.TriggerPartyAttack(Party[i].MainAttack, Party[i]);
                SaveData.BasicCast();
            }
        }
        // Save is called once, after all cast counts have been recorded.
        SaveLoad.Save();
        if (iParticleEffect == 2){
            // Only one party-wide particle plays, using target -10.
            EventHandler.TriggerPlayEffect("UltraParticle", -10);
        }
        else if (iParticleEffect == 1){
            EventHandler.TriggerPlayEffect("StrongParticle", -10);
        }
    }
}
