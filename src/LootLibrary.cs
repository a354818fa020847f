/*
 * Builds a fixed catalogue of equipment templates once, then deals random three-item loot offers
 * and produces their description text. The static constructor fills the named template fields and
 * adds each one to the full list and to either the basic pool or the rare pool.
 * GetThreeRandomLoots draws from those pools and rolls a quality tier from the party's average
 * level. It then sets each item's cost and display colour from that tier. GetLootDescription later
 * puts the tier's stat into the description text. Every template carries five stats and five
 * costs, one per quality tier 0 to 4, and both later methods index them by LootQuality.
 */
using UnityEngine;
using System.Collections.Generic;

internal static class LootLibrary
{
	/// <summary>
	/// CreateLibrary fills in these named templates; the four armour pieces here and Mace, Sword
	/// and Bow below make up the basic pool.
	/// </summary>
	public static LootTemplate Buckler;
	public static LootTemplate Cuirass;
	public static LootTemplate Shield;
	public static LootTemplate Chainmail;
	
	public static LootTemplate Mace;
	public static LootTemplate Sword;
	public static LootTemplate Bow;
	/// <summary>
	/// Club sits with the plain weapons but goes into the rare pool, not the basic one.
	/// </summary>
	public static LootTemplate Club;
	
	/// <summary>
	/// From here to the end, every template is added to the rare pool.
	/// </summary>
	public static LootTemplate CritWeapon;
	public static LootTemplate BurnWeapon;
	public static LootTemplate PoisonWeapon;
	public static LootTemplate LightningWeapon;
	public static LootTemplate ColdWeapon;
	public static LootTemplate HolyWeapon;
	public static LootTemplate LeechLifeWeapon;
	public static LootTemplate StunWeapon;
	
	public static LootTemplate ThornArmor;
	public static LootTemplate BurnArmor;
	public static LootTemplate PoisonArmor;
	public static LootTemplate LightningArmor;
	public static LootTemplate ColdArmor;
	public static LootTemplate HolyArmor;
	public static LootTemplate DMGOnHitWeapon;
	public static LootTemplate LowerDMGOnHitWeapon;
	
	
	/// <summary>
	/// Holds all 24 templates in creation order.
	/// </summary>
	private static List<LootTemplate> LootList = new List<LootTemplate>();
	/// <summary>
	/// Holds the seven plain items. GetThreeRandomLoots copies this list on each call, so its own
	/// removals never shrink it.
	/// </summary>
	private static List<LootTemplate> BasicLootList = new List<LootTemplate>();
	/// <summary>
	/// Holds seventeen rare templates, drawn with replacement. A Zen turn-based call removes
	/// StunWeapon from this static list, and nothing here adds it back.
	/// </summary>
	private static List<LootTemplate> RareLootList = new List<LootTemplate>();
	
	/// <summary>
	/// Each component is divided by 255 to fit Unity's 0–1 colour range, e.g. 218/255 ≈ 0.855.
	/// </summary>
	private static Color GreatMagicWeaponColor = new Color(218, 128, 255, 255) / 255;
	private static Color BadMagicWeaponColor = new Color(85, 217, 255, 255) / 255;
	private static Color GoodNormalWeaponColor = new Color(250, 255, 164, 255) / 255;
	
	/// <summary>
	/// Runs once, before the first use of any static member, so the templates and pools exist
	/// before any draw or description call.
	/// </summary>
	static LootLibrary()
	{
		CreateLibrary();
	}
	
	/// <summary>
	/// The body is empty, but calling it makes the static constructor run if it has not run yet.
	/// This lets callers build the library, and load its textures, at a moment they choose.
	/// </summary>
	public static void SetupLibrary()
	{
	}

	/// <summary>
	/// Each block fills one template and then adds it to LootList and to one pool. The five entries
	/// of LootStats and LootCosts line up with quality tiers 0 to 4, and "#A" in the description
	/// marks where the tier's stat is inserted.
	/// </summary>
	private static void CreateLibrary()
	{
		Debug.Log("CREATING LOOT LIBRARY\n");
		
		LootList.Clear();
		BasicLootList.Clear();		
		
		Buckler.LootName = "Buckler";
		Buckler.LootDescription = "#A Armor";
		Buckler.LootStats = new int[]{1,2,3,4,5};
		Buckler.LootCosts = new int[]{80,160,240,320,400};
		Buckler.BuffName = "BONUSARMOR";
		Buckler.ParticleToPlay = "Armor";
		// Resources.Load returns null when nothing is found at that path, and the as cast also
		// gives null for a non-Texture asset, so LootTexture can end up null.
		Buckler.LootTexture = Resources.Load("Loot/Chest_Armor_01", typeof(Texture)) as Texture;//load texture
		
		LootList.Add(Buckler);	
		BasicLootList.Add(Buckler);
		
		Cuirass.LootName = "Cuirass";
		Cuirass.LootDescription = "#A Armor";
		Cuirass.LootStats = new int[]{2,4,6,8,10};
		Cuirass.LootCosts = new int[]{160, 320, 480, 640, 800};
		Cuirass.BuffName = "BONUSARMOR";
		Cuirass.ParticleToPlay = "Armor";
		Cuirass.LootTexture = Resources.Load("Loot/Chest_Armor_02", typeof(Texture)) as Texture;//load texture
		
		LootList.Add(Cuirass);	
		BasicLootList.Add(Cuirass);
		
		Shield.LootName = "Shield";
		Shield.LootDescription = "#A Armor";
		Shield.LootStats = new int[]{2,4,6,8,10};
		Shield.LootCosts = new int[]{160, 320, 480, 640, 800};
		Shield.BuffName = "BONUSARMOR";
		Shield.ParticleToPlay = "Armor";
		Shield.LootTexture = Resources.Load("Loot/Chest_Armor_03", typeof(Texture)) as Texture;//load texture
		
		LootList.Add(Shield);	
		BasicLootList.Add(Shield);
		
		Chainmail.LootName = "Chainmail";
		Chainmail.LootDescription = "#A Armor";
		Chainmail.LootStats = new int[]{1,2,3,4,5};
		Chainmail.LootCosts = new int[]{80,160,240,320,400};
		Chainmail.BuffName = "BONUSARMOR";
		Chainmail.ParticleToPlay = "Armor";
		Chainmail.LootTexture = Resources.Load("Loot/Chest_Armor_04", typeof(Texture)) as Texture;//load texture
				
		LootList.Add(Chainmail);	
		BasicLootList.Add(Chainmail);
		
		Mace.LootName = "Heavy Mace";
		Mace.LootDescription = "#A Damage";
		Mace.LootStats = new int[]{5,10,15,20,25};
		Mace.LootCosts = new int[]{150,300,450,600,750};
		Mace.BuffName = "BONUSDMG";
		Mace.ParticleToPlay = "Damage";
		Mace.LootTexture = Resources.Load("Loot/Chest_Damage_03", typeof(Texture)) as Texture;//load texture
		
		LootList.Add(Mace);	
		BasicLootList.Add(Mace);
		
		Sword.LootName = "Short Sword";
		Sword.LootDescription = "#A Damage";
		Sword.LootStats = new int[]{3,6,9,12,15};
		Sword.LootCosts = new int[]{100,150,200,350,400};
		Sword.BuffName = "BONUSDMG";
		Sword.ParticleToPlay = "Damage";
		Sword.LootTexture = Resources.Load("Loot/Chest_Damage_06", typeof(Texture)) as Texture;//load texture
				
		LootList.Add(Sword);
		BasicLootList.Add(Sword);
		
		Bow.LootName = "Long Bow";
		Bow.LootDescription = "#A Damage";
		Bow.LootStats = new int[]{2,4,6,8,10};
		Bow.LootCosts = new int[]{50,100,150,200,300};
		Bow.BuffName = "BONUSDMG";
		Bow.ParticleToPlay = "Damage";
		Bow.LootTexture = Resources.Load("Loot/Chest_Damage_01", typeof(Texture)) as Texture;//load texture
		
		LootList.Add(Bow);	
		BasicLootList.Add(Bow);
		
		Club.LootName = "Relic of the Stone";
		Club.LootDescription = "#A% Bonus Damage";
		Club.LootStats = new int[]{4,8,12,16,20};
		Club.LootCosts = new int[]{200,300,400,500,600};
		Club.BuffName = "BONUSDMGPERC";
		Club.ParticleToPlay = "Damage";
		Club.LootTexture = Resources.Load("Loot/Blacksmith_Axe", typeof(Texture)) as Texture;//load texture
		
		LootList.Add(Club);
		RareLootList.Add(Club);
		
		CritWeapon.LootName = "Cleaving Axe";
		CritWeapon.LootDescription = "+#A% Crit Chance";
		CritWeapon.LootStats = new int[]{10,15,20,25,30};
		CritWeapon.LootCosts = new int[]{400,500,600,700,800};
		CritWeapon.BuffName = "BONUSCRTCHANCE";
		CritWeapon.ParticleToPlay = "Damage";
		CritWeapon.LootTexture = Resources.Load("Loot/Blacksmith_CritWeapon", typeof(Texture)) as Texture;//load texture
		
		LootList.Add(CritWeapon);	
		RareLootList.Add(CritWeapon);
		
		BurnWeapon.LootName = "Searing Bow";
		BurnWeapon.LootDescription = "#A Burn Damage - Lowers enemy resistance";
		BurnWeapon.LootStats = new int[]{5,10,15,20,25};
		BurnWeapon.LootCosts = new int[]{200,325,450,575,700};
		BurnWeapon.BuffName = "BURNDMG";
		BurnWeapon.ParticleToPlay = "Damage";
		BurnWeapon.LootTexture = Resources.Load("Loot/Blacksmith_BurnWeapon", typeof(Texture)) as Texture;//load texture
		
		LootList.Add(BurnWeapon);	
		RareLootList.Add(BurnWeapon);
		
		PoisonWeapon.LootName = "Venom Darts";
		PoisonWeapon.LootDescription = "#A Poison Damage - Slows enemy";
		PoisonWeapon.LootStats = new int[]{2,4,6,8,10};
		PoisonWeapon.LootCosts = new int[]{200,250,300,350,400};
		PoisonWeapon.BuffName = "POISDMG";
		PoisonWeapon.ParticleToPlay = "Damage";
		PoisonWeapon.LootTexture = Resources.Load("Loot/Blacksmith_PoisonWeapon", typeof(Texture)) as Texture;//load texture
		
		LootList.Add(PoisonWeapon);	
		RareLootList.Add(PoisonWeapon);
		
		LightningWeapon.LootName = "Storm Pike";
		LightningWeapon.LootDescription = "#A Shock Damage - Enemy does less damage";
		LightningWeapon.LootStats = new int[]{12,16,18,22,26};
		LightningWeapon.LootCosts = new int[]{400,500,600,700,800};
		LightningWeapon.BuffName = "LGHTDMG";
		LightningWeapon.ParticleToPlay = "Damage";
		LightningWeapon.LootTexture = Resources.Load("Loot/Blacksmith_LightningWeapon", typeof(Texture)) as Texture;//load texture
		
		LootList.Add(LightningWeapon);	
		RareLootList.Add(LightningWeapon);
		
		ColdWeapon.LootName = "Winter Gem";
		ColdWeapon.LootDescription = "#A Frost Damage - 15% chance to freeze";
		ColdWeapon.LootStats = new int[]{5,10,15,20,25};
		ColdWeapon.LootCosts = new int[]{300,400,500,600,700};
		ColdWeapon.BuffName = "COLDDMG";
		ColdWeapon.ParticleToPlay = "Damage";
		ColdWeapon.LootTexture = Resources.Load("Loot/Blacksmith_ColdWeapon", typeof(Texture)) as Texture;//load texture
		
		LootList.Add(ColdWeapon);	
		RareLootList.Add(ColdWeapon);
		
		HolyWeapon.LootName = "Staff of Blessing";
		HolyWeapon.LootDescription = "#A Holy Damage - Lowers enemy accuracy";
		HolyWeapon.LootStats = new int[]{8,12,16,20,22};
		HolyWeapon.LootCosts = new int[]{300,400,500,600,700};
		HolyWeapon.BuffName = "HOLYDMG";
		HolyWeapon.ParticleToPlay = "Damage";
		HolyWeapon.LootTexture = Resources.Load("Loot/Blacksmith_HolyWeapon", typeof(Texture)) as Texture;//load texture
		
		LootList.Add(HolyWeapon);	
		RareLootList.Add(HolyWeapon);
		
		LeechLifeWeapon.LootName = "Blood Dagger";
		LeechLifeWeapon.LootDescription = "Each hit transfers #AHP from enemy to hero";
		LeechLifeWeapon.LootStats = new int[]{4,8,12,16,20};
		LeechLifeWeapon.LootCosts = new int[]{200,400,600,800,1000};
		LeechLifeWeapon.BuffName = "LEECHLIFE";
		LeechLifeWeapon.ParticleToPlay = "Damage";
		LeechLifeWeapon.LootTexture = Resources.Load("Loot/Blacksmith_LeechLifeWeapon", typeof(Texture)) as Texture;//load texture
		
		LootList.Add(LeechLifeWeapon);	
		RareLootList.Add(LeechLifeWeapon);
		
		StunWeapon.LootName = "Bone Breaker";
		StunWeapon.LootDescription = "30% chance for a #A second stun";
		// The stun length stays at 1 for tiers 0–2, then rises to 2 and 3.
		StunWeapon.LootStats = new int[]{1,1,1,2,3};
		StunWeapon.LootCosts = new int[]{450, 450, 450, 600, 750};
		StunWeapon.BuffName = "STUNONHIT";
		StunWeapon.ParticleToPlay = "Damage";
		StunWeapon.LootTexture = Resources.Load("Loot/Blacksmith_StunWeapon", typeof(Texture)) as Texture;//load texture
		
		LootList.Add(StunWeapon);	
		RareLootList.Add(StunWeapon);
		
		ThornArmor.LootName = "Thorn Helm";
		ThornArmor.LootDescription = "Enemy takes #A damage when attacking";
		ThornArmor.LootStats = new int[]{10,20,30,40,50};
		ThornArmor.LootCosts = new int[]{100,250,400,650,800};
		ThornArmor.BuffName = "DMGRFLCTAMT";
		ThornArmor.ParticleToPlay = "Armor";
		ThornArmor.LootTexture = Resources.Load("Loot/Blacksmith_ThornArmor", typeof(Texture)) as Texture;//load texture
		
		LootList.Add(ThornArmor);	
		RareLootList.Add(ThornArmor);
		
		BurnArmor.LootName = "Scorching Gauntlets";
		BurnArmor.LootDescription = "Burns attacking enemies for #A - Lowers their resistance";
		BurnArmor.LootStats = new int[]{5,10,15,20,25};
		BurnArmor.LootCosts = new int[]{350,450,550,650,750};
		BurnArmor.BuffName = "BURNARMOR";
		BurnArmor.ParticleToPlay = "Armor";
		BurnArmor.LootTexture = Resources.Load("Loot/Blacksmith_BurnArmor", typeof(Texture)) as Texture;//load texture
		
		LootList.Add(BurnArmor);	
		RareLootList.Add(BurnArmor);
		
		PoisonArmor.LootName = "Putrid Boots";
		PoisonArmor.LootDescription = "Poisons attacking enemies for #A - Slows them";
		PoisonArmor.LootStats = new int[]{2,4,6,8,10};
		PoisonArmor.LootCosts = new int[]{250,300,350,400,450};
		PoisonArmor.BuffName = "POISONARMOR";
		PoisonArmor.ParticleToPlay = "Armor";
		PoisonArmor.LootTexture = Resources.Load("Loot/Blacksmith_PoisonArmor", typeof(Texture)) as Texture;//load texture
		
		LootList.Add(PoisonArmor);	
		RareLootList.Add(PoisonArmor);
		
		LightningArmor.LootName = "Charged Ring";
		LightningArmor.LootDescription = "Shocks attacking enemies for #A - Lowers their damage";
		LightningArmor.LootStats = new int[]{12,16,18,22,24};
		LightningArmor.LootCosts = new int[]{340,440, 500, 560, 640};
		LightningArmor.BuffName = "LIGHTNINGARMOR";
		LightningArmor.ParticleToPlay = "Armor";
		LightningArmor.LootTexture = Resources.Load("Loot/Blacksmith_LightningArmor", typeof(Texture)) as Texture;//load texture
		
		LootList.Add(LightningArmor);	
		RareLootList.Add(LightningArmor);
		
		ColdArmor.LootName = "Crystal Buckler";
		ColdArmor.LootDescription = "Chills enemies for #A - 15% chance to freeze them";
		ColdArmor.LootStats = new int[]{5,10,15,20,25};
		ColdArmor.LootCosts = new int[]{500,600,700,800,900};
		ColdArmor.BuffName = "COLDARMOR";
		ColdArmor.ParticleToPlay = "Armor";
		ColdArmor.LootTexture = Resources.Load("Loot/Blacksmith_ColdArmor", typeof(Texture)) as Texture;//load texture
		
		LootList.Add(ColdArmor);	
		RareLootList.Add(ColdArmor);
		
		HolyArmor.LootName = "Crest of the Sun";
		HolyArmor.LootDescription = "Blinds attacking enemies for #A - Lowers their accuracy";
		HolyArmor.LootStats = new int[]{5,10,15,20,25};
		HolyArmor.LootCosts = new int[]{400,500,600,700,800};
		HolyArmor.BuffName = "HOLYARMOR";
		HolyArmor.ParticleToPlay = "Armor";
		HolyArmor.LootTexture = Resources.Load("Loot/Blacksmith_HolyArmor", typeof(Texture)) as Texture;//load texture
		
		LootList.Add(HolyArmor);	
		RareLootList.Add(HolyArmor);
		
		DMGOnHitWeapon.LootName = "Blades of Fury";
		DMGOnHitWeapon.LootDescription = "Each attack gives bonus #A damage (resets each battle)";
		DMGOnHitWeapon.LootStats = new int[]{4,8,12,16,20};
		DMGOnHitWeapon.LootCosts = new int[]{400,500,600,700,800};
		DMGOnHitWeapon.BuffName = "BONUSDMGONHIT";
		DMGOnHitWeapon.ParticleToPlay = "Damage";
		DMGOnHitWeapon.LootTexture = Resources.Load("Loot/Blacksmith_DMGOnHitWeapon", typeof(Texture)) as Texture;//load texture
		
		LootList.Add(DMGOnHitWeapon);	
		RareLootList.Add(DMGOnHitWeapon);
		
		LowerDMGOnHitWeapon.LootName = "Shard Dagger";
		LowerDMGOnHitWeapon.LootDescription = "Each attack lowers enemy damage by #A for 15 seconds";
		LowerDMGOnHitWeapon.LootStats = new int[]{4,8,12,16,20};
		LowerDMGOnHitWeapon.LootCosts = new int[]{400,500,600,700,800};
		LowerDMGOnHitWeapon.BuffName = "LOWDMGONHIT";
		LowerDMGOnHitWeapon.ParticleToPlay = "Damage";
		LowerDMGOnHitWeapon.LootTexture = Resources.Load("Loot/Blacksmith_LowerDMGOnHitWeapon", typeof(Texture)) as Texture;//load texture
		
		LootList.Add(LowerDMGOnHitWeapon);	
		RareLootList.Add(LowerDMGOnHitWeapon);


	}
	
	public static LootTemplate[] GetThreeRandomLoots() //Generates your three choices of loot!
	{
		// The average level per party member is the centre of the quality roll below.
		float avgLevel = PartyManager.GetPartyLevel() / PartyManager.GetPartySize();
		// A working copy of the basic pool, so picked items can be removed. This keeps the basic
		// offers in one call distinct without touching BasicLootList.
		List<LootTemplate> availLoots = new List<LootTemplate>();
		foreach(LootTemplate LT in BasicLootList){
			availLoots.Add(LT);		
		}
		// In Zen turn-based mode the stun weapon is taken out of the rare pool. List.Remove does
		// nothing once the item is gone, so repeated calls change nothing further.
		if(MiscValues.IsZenTurnBased()){
			RareLootList.Remove(StunWeapon);
		}
		// Integer Random.Range excludes its upper bound, so magicCheck picks slot 0, 1 or 2 and
		// magicCheckPercent is 0, 1 or 2. Only that slot can turn rare, and it does when the
		// second roll is above 0, a 2-in-3 chance.
		int magicCheck = Random.Range(0,3);
		int magicCheckPercent = Random.Range(0,3);
		LootTemplate[] newLoot = new LootTemplate[3];
		for(int i=0;i<3;i++){
			// A placeholder; every branch below replaces it.
			LootTemplate lootToAdd = new LootTemplate();
			if(i == magicCheck){
				if(magicCheckPercent > 0){
					// Rare picks are not removed from the pool, but only one slot per call can
					// reach this branch, so one offer never holds two rare items.
					int nextWeapon = Random.Range(0,RareLootList.Count);
					lootToAdd = RareLootList[nextWeapon];
					// Marks the pick as magic, which steers the colour choice below. CreateLibrary
					// never sets bMagic on basic templates.
					lootToAdd.bMagic = true;
				}else{
					// The magic slot failed its roll, so it falls back to a basic pick like the
					// other slots.
					int nextWeapon = Random.Range(0,availLoots.Count);
					lootToAdd = availLoots[nextWeapon];
					availLoots.RemoveAt(nextWeapon);
				}
			}else{
				// The basic pool starts at 7 items and loses at most 3 per call, so it is never
				// empty here.
				int nextWeapon = Random.Range(0,availLoots.Count);
				lootToAdd = availLoots[nextWeapon];
				availLoots.RemoveAt(nextWeapon);
			}
			// Integer Random.Range(-3,3) gives -3 to 2, so the roll leans one step low. Example:
			// avgLevel 6 plus 2 gives 8, which is not above 8, so the item is Polished at tier 3.
			float newLevel = avgLevel + Random.Range(-3,3);
			// The tiers are: above 8 gives 4, above 6 gives 3, above 4 gives 2, above 2 gives 1,
			// and anything else gives 0. This keeps LootQuality a valid index into the five-entry
			// arrays.
			if(newLevel > 8){
				lootToAdd.LootQuality = 4;
				lootToAdd.LootQualityName = "Brilliant";
			}else if(newLevel > 6){
				lootToAdd.LootQuality = 3;
				lootToAdd.LootQualityName = "Polished";
			}else if(newLevel > 4){
				lootToAdd.LootQuality = 2;
				// Tier 2 gets no prefix name.
				lootToAdd.LootQualityName = "";
			}else if(newLevel > 2){
				lootToAdd.LootQuality = 1;
				lootToAdd.LootQualityName = "Cracked";
			}else{
				lootToAdd.LootQuality = 0;
				lootToAdd.LootQualityName = "Shoddy";
			}
			// The price is the cost for the rolled tier; for example, Short Sword at tier 3 costs
			// 350.
			lootToAdd.iLootCost = lootToAdd.LootCosts[lootToAdd.LootQuality];
			// Magic outranks quality here. A magic item shows purple at tier 3 or 4 and blue below
			// that. Only non-magic items at tier 3 or 4 get the pale yellow, and all others stay
			// white.
			if(lootToAdd.bMagic && lootToAdd.LootQuality > 2){
				lootToAdd.LootColor = GreatMagicWeaponColor; //(218,128,255) //PURPLE!
			}else if(lootToAdd.bMagic){
				lootToAdd.LootColor = BadMagicWeaponColor; //(85,217,255) //Blue!
			}else if(lootToAdd.LootQuality > 2){
				lootToAdd.LootColor = GoodNormalWeaponColor; //(250,255,164)
			}else{
				lootToAdd.LootColor = Color.white;
			}
			newLoot[i] = lootToAdd;
		}
		return newLoot;
	}
	
	/// <summary>
	/// Builds display text by replacing every "#A" with the stat for the item's current tier. For
	/// example, Heavy Mace at tier 2 becomes "15 Damage". LootQuality must index LootStats, so it
	/// has to be 0 to 4, which is the range GetThreeRandomLoots sets.
	/// </summary>
	public static string GetLootDescription(LootTemplate LT)
	{
		string lootDesc = LT.LootDescription;
		// A template with no description returns null instead of calling Replace on null.
		if(lootDesc == null) {return lootDesc;}
		lootDesc = lootDesc.Replace("#A", LT.LootStats[LT.LootQuality].ToString());
		return lootDesc;
	}

}
