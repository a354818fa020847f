/*
 * Holds the party's gold and three potion slots in static fields, so they persist until cleared or
 * set. Gold changes go through GivePartyGold, which can scale gains by party luck and records
 * gains in the dungeon stats. A potion slot counts as empty when its PotionTexture is null.
 */
using UnityEngine;

public class PartyInventoryManager
{
    // what items the party currently has
    // should be persistentish in a static
    #region Items
    static int iPartyGold;
    static PotionTemplate[] PartyPotions = new PotionTemplate[3];

    /// <summary>
    /// Without luck, the amount is added as is and the return value is what actually changed: with
    /// 30 gold, giving -50 leaves -20, so i becomes -30, gold becomes 0 and -30 is returned.
    /// </summary>
    public static int GivePartyGold(int i, bool bAffectedByLuck)
    {
        if(!bAffectedByLuck)
        {
            iPartyGold += i;

            if(i > 0) // if gold is added and not removed
            {
                MiscValues.UpdateDungeonStats(0, i, 0);
            }
            else if (iPartyGold < 0) // if gold dropped below zero
            {
                i -= iPartyGold; // only what the party held is removed
                iPartyGold = 0;
            }
            return i;
        }

        // With luck, the amount grows by the luck percent: luck 20 and 50 gold give 50 + 10 = 60,
        // truncated to int. This path does not clamp gold at zero.
        int iLuck = PartyManager.GetTotalPartyLuck();
        float fLuckMod = (float)iLuck / 100f;
        iPartyGold += (int)(i + (i * fLuckMod));
        MiscValues.UpdateDungeonStats(0, (int)(i + (i * fLuckMod)), 0);
        Debug.Log("Raw Gold : " + i + 
                "  Gold Given : " + (int)(i + (i * fLuckMod)) + 
                "  Luck Modifier : " + fLuckMod + "\n");
        return (int)(i + (i * fLuckMod));
    }
    public static int GetPartyGold()
    {
        return iPartyGold;
    }
    public static void ClearPartyGold()
    {
        iPartyGold = 0;
    }
    public static void SetPartyGold(int iGold)
    {
        iPartyGold = iGold;
    }
    /// <summary>
    /// If all three slots hold a texture, the potion is not stored and nothing reports it.
    /// </summary>
    public static void GivePotion(PotionTemplate PT)
    {
        if (PartyPotions[0].PotionTexture == null)
        {
            PartyPotions[0] = PT;
        }
        else if (PartyPotions[1].PotionTexture == null)
        {
            PartyPotions[1] = PT;
        }
        else if (PartyPotions[2].PotionTexture == null)
        {
            PartyPotions[2] = PT;
        }
    }
    public static void SetPotion(PotionTemplate PT, int ID)
    {
        PartyPotions[ID] = PT;
    }
    public static void RemovePotion(int ID)
    {
        PartyPotions[ID] = new PotionTemplate();
    }
    public static PotionTemplate[] GetPartyPotions()
    {
        return PartyPotions;
    }
    public static int GetPartyPotionCount()
    {
        int iHas = 0;
        if (PartyPotions[0].PotionTexture != null)
        {
            iHas +=1;
        }
        if (PartyPotions[1].PotionTexture != null)
        {
            iHas +=1;
        }
        if (PartyPotions[2].PotionTexture != null)
        {
            iHas +=1;
        }
        return iHas;
    }
    #endregion
}
