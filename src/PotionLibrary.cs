/*
 * Builds a fixed catalogue of ten potion templates with stats and costs for each concentration
 * level, then rolls randomized shop offers from it. The static constructor fills PotionList in the
 * order the templates are written and loads the eight bottle and fluid textures, so the first use
 * of the class prepares everything. GetFourRandomPotions takes templates, picks a concentration
 * from party level and a size at random, and derives duration, textures, price and sell price. The
 * description helpers turn those values into text. GetSerPotionTemp and UnSerializePotion flatten
 * a template into a form without Unity types and back, rebuilding textures from the size name.
 */
using UnityEngine;
using System.Collections.Generic;

internal static class PotionLibrary 
{
    public static PotionTemplate HealingPotion;
	public static PotionTemplate ArmorPotion;
	public static PotionTemplate LuckPotion;
    public static PotionTemplate DamagePotion;
    public static PotionTemplate ManaPotion;
    public static PotionTemplate BurnDamagePotion;
    public static PotionTemplate PoisonDamagePotion;
    public static PotionTemplate LightningDamagePotion;
    public static PotionTemplate ColdDamagePotion;
    public static PotionTemplate HolyDamagePotion;
    /// <summary>
    /// Catalogue in insertion order. Index 0 must stay the healing potion, because
    /// GetFourRandomPotions always fills slot 0 from index 0 and leaves it out of the random draw.
    /// </summary>
    private static List<PotionTemplate> PotionList = new List<PotionTemplate>();
    /// <summary>
    /// Fraction of the buy price paid when selling: a cost of 280 gives (int)(280 * 0.25) = 70.
    /// </summary>
    private static float fSellRipOff = 0.25f;
    /// <summary>
    /// Bottle and fluid textures for each size, loaded once by LoadPotionTextures and shared by
    /// every potion that is rolled or unserialized.
    /// </summary>
    private static Texture TinyPotion;
    private static Texture SmallPotion;
    private static Texture LargePotion;
    private static Texture BulkPotion;
    private static Texture TinyPotionFluid;
    private static Texture SmallPotionFluid;
    private static Texture LargePotionFluid;
    private static Texture BulkPotionFluid;
	
	/// <summary>
	/// Runs once before the first access to any static member, so the catalogue and textures exist
	/// before any other method here reads them.
	/// </summary>
	static PotionLibrary()
	{
		CreateLibrary();
	}

    /// <summary>
    /// Has no body; calling it only forces the static constructor to run at a chosen moment, if it
    /// has not run yet.
    /// </summary>
    public static void SetupLibrary()
    {
    }

    private static void CreateLibrary()
    {
        Debug.Log("CREATING POTION LIBRARY\n");
        // Clearing first keeps PotionList free of duplicates if this method runs again.
        PotionList.Clear();

        // Each template holds five entries in PotionStats and PotionCosts, one for each
        // concentration level from 0 to 4. PotionConcentration indexes both arrays, and "#A" in
        // the description is later replaced by the stat at that level.
        HealingPotion.PotionName = "Healing Potion";
        HealingPotion.PotionDescription = "Restores #A Health";
        HealingPotion.PotionStats = new int[] {200, 400, 600, 800, 1000};
        HealingPotion.PotionCosts = new int[] {50, 100, 150, 200, 250};
        HealingPotion.BuffName = "HEALING";
        // Color components are divided by 150, so 30, 255, 30, 200 becomes about 0.2, 1.7, 0.2,
        // 1.33, and some channels exceed 1.
        HealingPotion.PotionColor = new Color(30, 255, 30, 200)/150;
        // The order of Add calls fixes each template's index in PotionList, which puts Healing
        // first.
        PotionList.Add(HealingPotion);

        ArmorPotion.PotionName = "Essence of the Stone";
        ArmorPotion.PotionDescription = "#A Bonus Armor";
        ArmorPotion.PotionStats = new int[] { 5, 8, 12, 16, 20 };
        ArmorPotion.PotionCosts = new int[] { 75, 125, 175, 225, 275 };
        ArmorPotion.BuffName = "BONUSARMOR";
        ArmorPotion.PotionColor = new Color(186, 199, 202, 200) / 150;
        PotionList.Add(ArmorPotion);

        LuckPotion.PotionName = "Luck Potion";
        LuckPotion.PotionDescription = "#A Bonus Luck";
        LuckPotion.PotionStats = new int[] { 10, 15, 20, 25, 30 };
        LuckPotion.PotionCosts = new int[] { 25, 50, 75, 100, 125 };
        LuckPotion.BuffName = "BONUSLUCK";
        LuckPotion.PotionColor = new Color(217, 180, 67, 200) / 150;
        PotionList.Add(LuckPotion);

        DamagePotion.PotionName = "Damage Potion";
        DamagePotion.PotionDescription = "#A Bonus Damage";
        DamagePotion.PotionStats = new int[] { 20, 40, 80, 160, 200 };
        DamagePotion.PotionCosts = new int[] { 50, 100, 150, 200, 250 };
        DamagePotion.BuffName = "BONUSDMG";
        DamagePotion.PotionColor = new Color(71, 5, 5, 200) / 150;
        PotionList.Add(DamagePotion);

        ManaPotion.PotionName = "Mana Potion";
        ManaPotion.PotionDescription = "#A Bonus Mana";
        ManaPotion.PotionStats = new int[] { 5, 10, 15, 20, 25 };
        ManaPotion.PotionCosts = new int[] { 30, 60, 90, 120, 150 };
        ManaPotion.BuffName = "BONUSINT";
        ManaPotion.PotionColor = new Color(151, 226, 242, 200) / 150;
        PotionList.Add(ManaPotion);

        BurnDamagePotion.PotionName = "Potion of the Flame";
        BurnDamagePotion.PotionDescription = "#A Burn Damage - Lowers enemy resistance";
        BurnDamagePotion.PotionStats = new int[] { 10, 20, 40, 80, 100 };
        BurnDamagePotion.PotionCosts = new int[] { 50, 100, 150, 200, 250 };
        BurnDamagePotion.BuffName = "BURNDMG";
        BurnDamagePotion.PotionColor = new Color(250, 116, 57, 200) / 150;
        PotionList.Add(BurnDamagePotion);

        PoisonDamagePotion.PotionName = "Vile Potion";
        PoisonDamagePotion.PotionDescription = "#A Poison Damage - Slows enemy";
        PoisonDamagePotion.PotionStats = new int[] { 10, 20, 40, 80, 100 };
        PoisonDamagePotion.PotionCosts = new int[] { 50, 100, 150, 200, 250 };
        PoisonDamagePotion.BuffName = "POISDMG";
        PoisonDamagePotion.PotionColor = new Color(250, 116, 57, 200) / 150;
        PotionList.Add(PoisonDamagePotion);

        LightningDamagePotion.PotionName = "Potion of the Storm";
        LightningDamagePotion.PotionDescription = "#A Shock Damage - Weakens enemy";
        LightningDamagePotion.PotionStats = new int[] { 10, 20, 40, 80, 100 };
        LightningDamagePotion.PotionCosts = new int[] { 50, 100, 150, 200, 250 };
        LightningDamagePotion.BuffName = "LGHTDMG";
        LightningDamagePotion.PotionColor = new Color(241, 217, 81, 200) / 150;
        PotionList.Add(LightningDamagePotion);

        ColdDamagePotion.PotionName = "Potion of the Frost";
        ColdDamagePotion.PotionDescription = "#A Frost Damage - 15% chance to freeze";
        ColdDamagePotion.PotionStats = new int[] { 10, 20, 40, 80, 100 };
        ColdDamagePotion.PotionCosts = new int[] { 75, 125, 175, 225, 275 };
        ColdDamagePotion.BuffName = "COLDDMG";
        ColdDamagePotion.PotionColor = new Color(129, 231, 253, 200) / 150;
        PotionList.Add(ColdDamagePotion);

        HolyDamagePotion.PotionName = "Potion of the Divine";
        HolyDamagePotion.PotionDescription = "#A Holy Damage - Lowers enemy accuracy";
        HolyDamagePotion.PotionStats = new int[] { 10, 20, 40, 80, 100 };
        HolyDamagePotion.PotionCosts = new int[] { 50, 100, 150, 200, 250 };
        HolyDamagePotion.BuffName = "HOLYDMG";
        HolyDamagePotion.PotionColor = new Color(255, 248, 213, 200) / 150;
        PotionList.Add(HolyDamagePotion);

        // Textures are loaded after the templates and are read only when potions are rolled or
        // unserialized.
        LoadPotionTextures();
    }

    private static void LoadPotionTextures()
    {
        // Resources.Load returns null when no asset exists at that path under a Resources folder.
        // The as cast then leaves the field null rather than throwing.
        TinyPotion = Resources.Load("Potions/Potion_Tiny", typeof(Texture)) as Texture;
        SmallPotion = Resources.Load("Potions/Potion_Small", typeof(Texture)) as Texture;
        LargePotion = Resources.Load("Potions/Potion_Large", typeof(Texture)) as Texture;
        BulkPotion = Resources.Load("Potions/Potion_Bulk", typeof(Texture)) as Texture;
        TinyPotionFluid = Resources.Load("Potions/Potion_Tiny_Fluid", typeof(Texture)) as Texture;
        SmallPotionFluid = Resources.Load("Potions/Potion_Small_Fluid", typeof(Texture)) as Texture;
        LargePotionFluid = Resources.Load("Potions/Potion_Large_Fluid", typeof(Texture)) as Texture;
        BulkPotionFluid = Resources.Load("Potions/Potion_Bulk_Fluid", typeof(Texture)) as Texture;
    }

    /// <summary>
    /// Returns four offers. Slot 0 is always the healing potion, and slots 1 to 3 are three
    /// different other catalogue entries, so PotionList needs at least four templates.
    /// </summary>
    public static PotionTemplate[] GetFourRandomPotions()
    {
        // Mean level across the party, used as the centre of the concentration roll.
        float AverageLevel = PartyManager.GetPartyLevel()/PartyManager.GetPartySize();
        
        // Keep a list of the remaining indices so we don't run the risk of choosing
        // the same potion multiple times
        List<int> ValuesList = new List<int>();

        for (int i = 0; i < PotionList.Count; ++i)
        {
            ValuesList.Add(i);
        }
        // Removing index 0 keeps the healing potion out of the random picks, because it is placed
        // in slot 0 directly.
        ValuesList.RemoveAt(0);

        PotionTemplate[] FourPotions = new PotionTemplate[4];

        for (int i = 0; i < 4; ++i)
        {
            PotionTemplate TempPotion;
            if (i == 0)
            {
                TempPotion = PotionList[0];
            }
            else
            {
                // Picking a position in the shrinking list and then removing it ensures that no
                // catalogue entry is drawn twice.
                int ListIndex = Random.Range(0, ValuesList.Count);
                TempPotion = PotionList[ValuesList[ListIndex]];
                ValuesList.RemoveAt(ListIndex);
            }
            // Set each with a random Concentration based and an average party level.
            float ConcRandom = AverageLevel + Random.Range(-3, 3);
            // Integer Random.Range excludes its upper bound, so the offset runs from -3 to 2. With
            // an average level of 5 the roll is 2 to 7: 2 gives Watery, 3 or 4 gives Weak, 5 or 6
            // gives the unnamed middle level, and 7 gives Strong.
            if (ConcRandom > 8)
            {
                // Concentration 4 is the last valid index into the five-entry stat and cost
                // arrays.
                TempPotion.PotionConcentration = 4;
                TempPotion.PotionConcentrationName = "Pure";
            }
            else if (ConcRandom > 6)
            {
                TempPotion.PotionConcentration = 3;
                TempPotion.PotionConcentrationName = "Strong";
            }
            else if (ConcRandom > 4)
            {
                TempPotion.PotionConcentration = 2;
                // The middle level has an empty name, and the healing texture choice below
                // compares against this empty string.
                TempPotion.PotionConcentrationName = "";
            }
            else if (ConcRandom > 2)
            {
                TempPotion.PotionConcentration = 1;
                TempPotion.PotionConcentrationName = "Weak";
            }
            else
            {
                TempPotion.PotionConcentration = 0;
                TempPotion.PotionConcentrationName = "Watery";
            }

            // Set each with a random size and a corresponding duration.
            float SizeRandom = Random.Range(0f, 4f);
            // The float Random.Range includes both ends, so the roll lies in 0 to 4. Each band of
            // width 1 maps to a size, from 3 (Bulk) down to 0 (Tiny).
            if (SizeRandom > 3)
            {
                TempPotion.PotionSize = 3;
                TempPotion.PotionSizeName = "Bulk";
                TempPotion.PotionTexture = BulkPotion;
                TempPotion.PotionFluidTexture = BulkPotionFluid;
            }
            else if (SizeRandom > 2)
            {
                TempPotion.PotionSize = 2;
                TempPotion.PotionSizeName = "Large";
                TempPotion.PotionTexture = LargePotion;
                TempPotion.PotionFluidTexture = LargePotionFluid;
            }
            else if (SizeRandom > 1)
            {
                TempPotion.PotionSize = 1;
                TempPotion.PotionSizeName = "Small";
                TempPotion.PotionTexture = SmallPotion;
                TempPotion.PotionFluidTexture = SmallPotionFluid;
            }
            else
            {
                TempPotion.PotionSize = 0;
                TempPotion.PotionSizeName = "Tiny";
                TempPotion.PotionTexture = TinyPotion;
                TempPotion.PotionFluidTexture = TinyPotionFluid;
            }
            
            // If the potion is Healing, set the size according to the Concentration
            if (TempPotion.PotionName == "Healing Potion")
            {
                // For healing, only the bottle textures follow concentration: Pure uses Bulk,
                // Strong uses Large, the unnamed level uses Small, and Weak or Watery uses Tiny.
                // PotionSize and PotionSizeName keep the random roll, which still drives duration
                // and price.
                if (TempPotion.PotionConcentrationName == "Pure")
                {
                    TempPotion.PotionTexture = BulkPotion;
                    TempPotion.PotionFluidTexture = BulkPotionFluid;
                }
                else if (TempPotion.PotionConcentrationName == "Strong")
                {
                    TempPotion.PotionTexture = LargePotion;
                    TempPotion.PotionFluidTexture = LargePotionFluid;
                }
                else if (TempPotion.PotionConcentrationName == "")
                {
                    TempPotion.PotionTexture = SmallPotion;
                    TempPotion.PotionFluidTexture = SmallPotionFluid;
                }
                else
                {
                    TempPotion.PotionTexture = TinyPotion;
                    TempPotion.PotionFluidTexture = TinyPotionFluid;
                }

            }
            // Duration in battles: sizes 0, 1, 2 and 3 give 1, 2, 4 and 6, with Max raising size 0
            // to one battle.
            TempPotion.PotionSizeDuration = Mathf.Max(1, TempPotion.PotionSize * 2);
            // Price adds 20% of the concentration's base cost per size step, then truncates: a
            // base of 200 at size 2 gives 200 + (int)(200 * 2 * 0.20) = 280.
            TempPotion.iPotionCost = TempPotion.PotionCosts[TempPotion.PotionConcentration] + (int)(TempPotion.PotionCosts[TempPotion.PotionConcentration] * TempPotion.PotionSize * 0.20f);
            TempPotion.iPotionSellPrice = (int)(TempPotion.iPotionCost * fSellRipOff);
            FourPotions[i] = TempPotion;
        }
        
        return FourPotions;
    }

    /// <summary>
    /// Returns the description with the stat for the potion's concentration in place of "#A"; a
    /// Healing Potion at concentration 2 reads "Restores 600 Health".
    /// </summary>
    public static string GetPotionDescription(PotionTemplate PT)
    {
        string sDescription = PT.PotionDescription;
        // A default template has no description, so null is returned as is rather than calling
        // Replace on it.
        if (sDescription == null)
        {
            return sDescription;
        }
        sDescription = sDescription.Replace("#A", PT.PotionStats[PT.PotionConcentration].ToString());
        return sDescription;
    }

    public static string GetPotionSizeDescription(PotionTemplate PT)
    {
        // Healing has no duration text, so an empty string is returned.
        if (PT.BuffName == "HEALING")
        {
            return "";
        }
        string sDescription = "Lasts for " + PT.PotionSizeDuration + " Battle";
        // Pluralizes for durations above one: 1 gives "Lasts for 1 Battle" and 4 gives "Lasts for
        // 4 Battles".
        if (PT.PotionSizeDuration > 1)
        {
            sDescription = sDescription + "s";
        }
        return sDescription;
    }

    /// <summary>
    /// Flattens a template into the serializable form and splits PotionColor into four floats.
    /// Textures are not carried over.
    /// </summary>
    public static SerializablePotionTemplate GetSerPotionTemp(PotionTemplate Potion)
    {
        // A template without a name is treated as empty and becomes a default serializable
        // template.
        if (Potion.PotionName == null)
        {
            return new SerializablePotionTemplate();
        }

        SerializablePotionTemplate serPotion = new SerializablePotionTemplate();
        serPotion.PotionName = Potion.PotionName;
        serPotion.PotionDescription = Potion.PotionDescription;
        serPotion.PotionConcentration = Potion.PotionConcentration;
        serPotion.PotionConcentrationName = Potion.PotionConcentrationName;
        serPotion.PotionSize = Potion.PotionSize;
        serPotion.PotionSizeDuration = Potion.PotionSizeDuration;
        serPotion.PotionSizeName = Potion.PotionSizeName;
        serPotion.PotionStats = Potion.PotionStats;
        serPotion.PotionCosts = Potion.PotionCosts;
        serPotion.iPotionCost = Potion.iPotionCost;
        serPotion.iPotionSellPrice = Potion.iPotionSellPrice;
        serPotion.BuffName = Potion.BuffName;
        serPotion.fRed = Potion.PotionColor.r;
        serPotion.fGreen = Potion.PotionColor.g;
        serPotion.fBlue = Potion.PotionColor.b;
        serPotion.fAlpha = Potion.PotionColor.a;
        return serPotion;
    }

    /// <summary>
    /// Rebuilds a template from its serializable form; an input without a name yields a default
    /// template with no textures set.
    /// </summary>
    public static PotionTemplate UnSerializePotion(SerializablePotionTemplate SPT)
    {
        if (SPT.PotionName == null)
        {
            return new PotionTemplate();
        }
        PotionTemplate Potion = new PotionTemplate();
        
        Potion.PotionName = SPT.PotionName;
        Potion.PotionDescription = SPT.PotionDescription;
        Potion.PotionConcentration = SPT.PotionConcentration;
        Potion.PotionConcentrationName = SPT.PotionConcentrationName;
        Potion.PotionSize = SPT.PotionSize;
        Potion.PotionSizeDuration = SPT.PotionSizeDuration;
        Potion.PotionSizeName = SPT.PotionSizeName;
        Potion.PotionStats = SPT.PotionStats;
        Potion.PotionCosts = SPT.PotionCosts;
        Potion.iPotionCost = SPT.iPotionCost;
        Potion.iPotionSellPrice = SPT.iPotionSellPrice;
        Potion.BuffName = SPT.BuffName;
        // Color channels are written one at a time from the four stored floats.
        Potion.PotionColor.r = SPT.fRed;
        Potion.PotionColor.g = SPT.fGreen;
        Potion.PotionColor.b = SPT.fBlue;
        Potion.PotionColor.a = SPT.fAlpha;

        // Textures come from PotionSizeName alone, and any unmatched or missing name falls to
        // Tiny. A healing potion therefore gets the textures of its size here, not the
        // concentration-based ones that GetFourRandomPotions gave it.
        if (Potion.PotionSizeName == "Bulk")
        {
            Potion.PotionTexture = BulkPotion;
            Potion.PotionFluidTexture = BulkPotionFluid;
        }
        else if (Potion.PotionSizeName == "Large")
        {
            Potion.PotionTexture = LargePotion;
            Potion.PotionFluidTexture = LargePotionFluid;
        }
        else if (Potion.PotionSizeName == "Small")
        {
            Potion.PotionTexture = SmallPotion;
            Potion.PotionFluidTexture = SmallPotionFluid;
        }
        else
        {
            Potion.PotionTexture = TinyPotion;
            Potion.PotionFluidTexture = TinyPotionFluid;
        }

        return Potion;
    }
}
