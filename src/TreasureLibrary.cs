/*
 * Holds the treasure templates and rolls chest rewards from party luck. The static constructor
 * runs CreateLibrary once. It loads each texture from Resources, sets its type and value, and adds
 * all but Loot01 to the armour, book, weapon, food or loot pool. GetTreasure turns total party
 * luck into a chance and always gives the Loot01 gold entry with a fresh random value. It then
 * makes separate rolls for one random loot, armour, weapon, food and book entry, writing each
 * chosen entry's description before returning the list.
 */
using UnityEngine;
using System.Collections.Generic;
internal static class TreasureLibrary
{
	public static TreasureTemplate Armor01;
	public static TreasureTemplate Armor02;
	public static TreasureTemplate Armor03;
	/// <summary>
	/// Armors, Books, Weapons, Foods and Loots are the pools GetTreasure draws from at random; a
	/// template only reaches a pool if CreateLibrary adds it.
	/// </summary>
	private static List<TreasureTemplate> Armors = new List<TreasureTemplate>();
	
	public static TreasureTemplate Book_Str;
	public static TreasureTemplate Book_Agi;
	public static TreasureTemplate Book_Int;
	public static TreasureTemplate Book_Luck;
	private static List<TreasureTemplate> Books = new List<TreasureTemplate>();
	
	public static TreasureTemplate Weapon01;
	public static TreasureTemplate Weapon02;
	public static TreasureTemplate Weapon03;
	public static TreasureTemplate Weapon04;
	public static TreasureTemplate Weapon05;
	public static TreasureTemplate Weapon06;
	private static List<TreasureTemplate> Weapons = new List<TreasureTemplate>();
	
	public static TreasureTemplate Food_Apple;
	public static TreasureTemplate Food_Bread;
	public static TreasureTemplate Food_Meat;
	public static TreasureTemplate Food_Cheese;
	private static List<TreasureTemplate> Foods = new List<TreasureTemplate>();

	public static TreasureTemplate Loot01;
	public static TreasureTemplate Loot02;
	public static TreasureTemplate Loot03;
	public static TreasureTemplate Loot04;
	public static TreasureTemplate Loot05;
	public static TreasureTemplate Loot06;
	/// <summary>
	/// Loot01 is not in this pool; GetTreasure hands it out on its own as the gold entry that every
	/// chest gives.
	/// </summary>
	private static List<TreasureTemplate> Loots = new List<TreasureTemplate>();

	#region Constructor Methods
	/// <summary>
	/// C# runs a static constructor once, before the first access to any static member, so the
	/// library is built before GetTreasure or any template field is used.
	/// </summary>
	static TreasureLibrary()
	{
		CreateLibrary();
	}

	/// <summary>
	/// Has no body; calling it still forces the static constructor, and so CreateLibrary, to run at
	/// that point if it has not already.
	/// </summary>
	public static void SetupLibrary()
	{

	}

	private static void CreateLibrary()
	{
		// Create Armor Library
		Debug.Log("CREATING TREASURE LIBRARY\n");
		// Resources.Load with "as Texture" yields null if the asset is missing or is not a
		// texture, and the entry is still added with that null texture.
		Armor01.TreasureTexture = Resources.Load("Loot/Chest_Armor_01", typeof(Texture)) as Texture;
		Armor01.sTreasureType = "Armor";
		Armor01.iTreasureValue = 3;
		Armors.Add(Armor01);

		Armor02.TreasureTexture = Resources.Load("Loot/Chest_Armor_02", typeof(Texture)) as Texture;
		Armor02.sTreasureType = "Armor";
		Armor02.iTreasureValue = 1;
		Armors.Add(Armor02);

		Armor03.TreasureTexture = Resources.Load("Loot/Chest_Armor_03", typeof(Texture)) as Texture;
		Armor03.sTreasureType = "Armor";
		Armor03.iTreasureValue = 2;
		Armors.Add(Armor03);

		// Create Book Library
		Book_Str.TreasureTexture = Resources.Load("Loot/Chest_Book_STR", typeof(Texture)) as Texture;
		// For books the type doubles as the stat name in GetTreasure's description, so this entry
		// reads " +3 Strength".
		Book_Str.sTreasureType = "Strength";
		Book_Str.iTreasureValue = 3;
		Books.Add(Book_Str);

		Book_Agi.TreasureTexture = Resources.Load("Loot/Chest_Book_AGI", typeof(Texture)) as Texture;
		Book_Agi.sTreasureType = "Agility";
		Book_Agi.iTreasureValue = 3;
		Books.Add(Book_Agi);

		Book_Int.TreasureTexture = Resources.Load("Loot/Chest_Book_INT", typeof(Texture)) as Texture;
		Book_Int.sTreasureType = "Wisdom";
		Book_Int.iTreasureValue = 3;
		Books.Add(Book_Int);

		Book_Luck.TreasureTexture = Resources.Load("Loot/Chest_Book_LUCK", typeof(Texture)) as Texture;
		Book_Luck.sTreasureType = "Luck";
		Book_Luck.iTreasureValue = 3;
		Books.Add(Book_Luck);

		// Create Weapon Library
		Weapon01.TreasureTexture = Resources.Load("Loot/Chest_Damage_01", typeof(Texture)) as Texture;
		Weapon01.sTreasureType = "Weapon";
		// Weapon values 8, 12, 18, 15, 10 and 5 are shown as " +8 Damage" and so on when picked.
		Weapon01.iTreasureValue = 8;
		Weapons.Add(Weapon01);

		Weapon02.TreasureTexture = Resources.Load("Loot/Chest_Damage_02", typeof(Texture)) as Texture;
		Weapon02.sTreasureType = "Weapon";
		Weapon02.iTreasureValue = 12;
		Weapons.Add(Weapon02);

		Weapon03.TreasureTexture = Resources.Load("Loot/Chest_Damage_03", typeof(Texture)) as Texture;
		Weapon03.sTreasureType = "Weapon";
		Weapon03.iTreasureValue = 18;
		Weapons.Add(Weapon03);

		Weapon04.TreasureTexture = Resources.Load("Loot/Chest_Damage_04", typeof(Texture)) as Texture;
		Weapon04.sTreasureType = "Weapon";
		Weapon04.iTreasureValue = 15;
		Weapons.Add(Weapon04);

		Weapon05.TreasureTexture = Resources.Load("Loot/Chest_Damage_05", typeof(Texture)) as Texture;
		Weapon05.sTreasureType = "Weapon";
		Weapon05.iTreasureValue = 10;
		Weapons.Add(Weapon05);
		
		Weapon06.TreasureTexture = Resources.Load("Loot/Chest_Damage_06", typeof(Texture)) as Texture;
		Weapon06.sTreasureType = "Weapon";
		Weapon06.iTreasureValue = 5;
		Weapons.Add(Weapon06);

		// Create Food Library
		Food_Apple.TreasureTexture = Resources.Load("Loot/Chest_Healing_Apple", typeof(Texture)) as Texture;
		Food_Apple.sTreasureType = "Healing";
		// Food values appear as healed HP, so the apple shows " 150 HP Healed".
		Food_Apple.iTreasureValue = 150;
		Foods.Add(Food_Apple);
		
		Food_Bread.TreasureTexture = Resources.Load("Loot/Chest_Healing_Bread", typeof(Texture)) as Texture;
		Food_Bread.sTreasureType = "Healing";
		Food_Bread.iTreasureValue = 100;
		Foods.Add(Food_Bread);

		Food_Cheese.TreasureTexture = Resources.Load("Loot/Chest_Healing_Cheese", typeof(Texture)) as Texture;
		Food_Cheese.sTreasureType = "Healing";
		Food_Cheese.iTreasureValue = 200;		
		Foods.Add(Food_Cheese);

		Food_Meat.TreasureTexture = Resources.Load("Loot/Chest_Healing_Meat", typeof(Texture)) as Texture;
		Food_Meat.sTreasureType = "Healing";
		Food_Meat.iTreasureValue = 250;
		Foods.Add(Food_Meat);

		// Create Loot Library
		Loot01.TreasureTexture = Resources.Load("Loot/Chest_Loot_01", typeof(Texture)) as Texture;
		Loot01.sTreasureType = "Loot";
		// This value of 50 never shows, because GetTreasure overwrites Loot01's value and
		// description on every call.
		Loot01.iTreasureValue = 50;

		Loot02.TreasureTexture = Resources.Load("Loot/Chest_Loot_02", typeof(Texture)) as Texture;
		Loot02.sTreasureType = "Loot";
		Loot02.iTreasureValue = 200;
		Loots.Add(Loot02);
		
		Loot03.TreasureTexture = Resources.Load("Loot/Chest_Loot_03", typeof(Texture)) as Texture;
		Loot03.sTreasureType = "Loot";
		Loot03.iTreasureValue = 150;
		Loots.Add(Loot03);

		Loot04.TreasureTexture = Resources.Load("Loot/Chest_Loot_04", typeof(Texture)) as Texture;
		Loot04.sTreasureType = "Loot";
		Loot04.iTreasureValue = 250;
		Loots.Add(Loot04);

		Loot05.TreasureTexture = Resources.Load("Loot/Chest_Loot_05", typeof(Texture)) as Texture;
		Loot05.sTreasureType = "Loot";
		Loot05.iTreasureValue = 100;
		Loots.Add(Loot05);

		Loot06.TreasureTexture = Resources.Load("Loot/Chest_Loot_06", typeof(Texture)) as Texture;
		Loot06.sTreasureType = "Loot";
		Loot06.iTreasureValue = 300;
		Loots.Add(Loot06);
	}
	#endregion

	public static List<TreasureTemplate> GetTreasure ()
	{
		// A new list is built on each call, and its first entry is always Loot01.
		List<TreasureTemplate> Rewards = new List<TreasureTemplate>();

		// Negative luck counts as none, so bad luck never raises the chance.
		int iTotalLuck = Mathf.Max(0, PartyManager.GetTotalPartyLuck());
		// Luck maps to a percentage that approaches but never reaches 100. For example, luck 10
		// gives 0.3 / 1.3 * 100 = 23.07, truncated to 23.
		int iLuckChance = (int) Mathf.Abs(((0.03f * iTotalLuck)/(1 + (0.03f * iTotalLuck))) * 100);

		// Gold is 100 plus twice the luck chance plus 0 to 99; with a chance of 23 that gives 146
		// to 245.
		Loot01.iTreasureValue = 100 + (iLuckChance * 2) + Random.Range(0, 100);
		Loot01.sTreasureDescription = " " + Loot01.iTreasureValue + " Gold";
		Rewards.Add(Loot01);

		// Random.Range with ints excludes the upper bound, so the roll is 0 to 149 plus the
		// chance. It succeeds with odds chance/(150+chance): 23 gives 23/173, about 13%, and 0
		// never succeeds.
		if (Random.Range(0, 150 + iLuckChance) < iLuckChance)
		{
			// The exclusive upper bound makes Count a valid limit, so the index runs from 0 to
			// Count-1 over the five loot entries.
			TreasureTemplate rndLoot = Loots[Random.Range(0, Loots.Count)];
			rndLoot.sTreasureDescription = " " + rndLoot.iTreasureValue + " Gold";
			Rewards.Add(rndLoot);
		}

		// Each category roll is independent and has the same odds, so a chest can hold several
		// extras or none.
		if (Random.Range(0, 150 + iLuckChance) < iLuckChance)
		{
			TreasureTemplate rndArmor = Armors[Random.Range(0, Armors.Count)];
			rndArmor.sTreasureDescription = " +" + rndArmor.iTreasureValue + " Armor";
			Rewards.Add(rndArmor);
		}

		if (Random.Range(0, 150 + iLuckChance) < iLuckChance)
		{
			TreasureTemplate rndWeapon = Weapons[Random.Range(0, Weapons.Count)];
			rndWeapon.sTreasureDescription = " +" + rndWeapon.iTreasureValue + " Damage";
			Rewards.Add(rndWeapon);
		}

		if (Random.Range(0, 150 + iLuckChance) < iLuckChance)
		{
			TreasureTemplate rndFood = Foods[Random.Range(0, Foods.Count)];
			rndFood.sTreasureDescription = " " + rndFood.iTreasureValue + " HP Healed";
			Rewards.Add(rndFood);
		}

		// Rewards holds at most five items before this check, so Count < 5 fails only when all
		// four earlier rolls succeeded, which caps a chest at five items.
		if (Rewards.Count < 5 && Random.Range(0, 150 + iLuckChance) < iLuckChance)
		{
			TreasureTemplate rndBook = Books[Random.Range(0, Books.Count)];
			rndBook.sTreasureDescription = " +" + rndBook.iTreasureValue + " " + rndBook.sTreasureType;
			Rewards.Add(rndBook);
		}
		
		return Rewards;
	}
}
