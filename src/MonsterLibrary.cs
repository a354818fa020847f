/*
 * Builds one shared catalogue of monster templates the first time the class is used. Each template
 * gets display text, a prefab and a texture loaded from Resources, a set of zone names, base stats
 * and an ID equal to its position in MonsterList. Once every template exists, they are sorted into
 * six zone pools and saved unlock flags are copied onto the list entries by ID. GetMonster hands
 * out a base template for a zone, the dummy or the current scene's boss, and
 * CalculateSecondaryStats turns that template into a scaled fighter from party, world and
 * kill-count data. The unlock methods change flags on MonsterList entries by ID and pass the whole
 * list to SaveData, so every one of them relies on ID and index staying equal.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Everything here is static and is filled once by the static constructor. Every caller in the
/// process therefore shares one catalogue, one set of zone pools and one set of unlock flags.
/// </summary>
static class MonsterLibrary
{

	/// <summary>
	/// Its location is 'Special', which matches no zone case, so it sits in no pool. GetMonster
	/// returns it for the "Dummy" request.
	/// </summary>
	static MonsterTemplate Dummy;
	
	/// <summary>
	/// Each of these is filled in CreateLibrary and then added to MonsterList. From then on
	/// GetMonster reaches them through the zone pools and the catch-all pick, not through these
	/// fields.
	/// </summary>
	static MonsterTemplate GreenSlime;
	static MonsterTemplate GreyWolf;
	static MonsterTemplate DireBoar;
	static MonsterTemplate GrizzlyBear;
	static MonsterTemplate SkeletonArcher;
	static MonsterTemplate StingViper;
	static MonsterTemplate DeathKnight;
	static MonsterTemplate PlagueRat;
	static MonsterTemplate SwampWitch;
	static MonsterTemplate GhastlySkeleton;
	static MonsterTemplate BloodWraith;
	static MonsterTemplate Scarecrow;
	static MonsterTemplate SnapLeaf;
	static MonsterTemplate GiantCentipede;
	static MonsterTemplate DarkWarlock;
	static MonsterTemplate Cyclops;
	static MonsterTemplate TreeHollow;
	static MonsterTemplate VineMantis;
	static MonsterTemplate FrostArcher;
	static MonsterTemplate GiantLeech;
	static MonsterTemplate PillSpider;
	static MonsterTemplate FrostSpider;
	static MonsterTemplate FireHound;
	static MonsterTemplate SandArachne;
	static MonsterTemplate GorgonQueen;
	static MonsterTemplate CentaurChief;
	static MonsterTemplate SandWorm;
	static MonsterTemplate PlumScorpion;
	static MonsterTemplate DemonImp;
	static MonsterTemplate ImpLord;
	static MonsterTemplate Banshee;
	static MonsterTemplate Executioner;
	static MonsterTemplate SwampToad;
	static MonsterTemplate CorpseVulture;
	static MonsterTemplate WarriorTroll;
	static MonsterTemplate ShadowKnight;
	static MonsterTemplate Mimic;
	static MonsterTemplate ForestDruid;
	static MonsterTemplate Succubus;
	static MonsterTemplate OccultShaman;
	static MonsterTemplate Minotaur;
	static MonsterTemplate BogMonster;
	static MonsterTemplate Zombie;
	static MonsterTemplate Mummy;
	static MonsterTemplate TrollArcher;
	static MonsterTemplate FireElemental;
	static MonsterTemplate IceGolem;
	static MonsterTemplate LichCaster;
	static MonsterTemplate FrostLegion;
	static MonsterTemplate WhiteWalker;
	static MonsterTemplate SatanicFury;
	static MonsterTemplate DustDevil;
	static MonsterTemplate TwistedDjinn;
	static MonsterTemplate TwistedNephilim;
	static MonsterTemplate ForestDryad;
	static MonsterTemplate WitchDoctor;
	static MonsterTemplate JadeGargoyle;
	static MonsterTemplate TigerWasp;
	static MonsterTemplate BloatedCorpse;
	static MonsterTemplate HarpyStriker;
	static MonsterTemplate SkeletonChampion;
	static MonsterTemplate Pheonix;
	static MonsterTemplate SunHydra;
	static MonsterTemplate SnowLeopard;
	static MonsterTemplate HarvestBat;
	static MonsterTemplate BabySlime;
	static MonsterTemplate DesertGnoll;
	static MonsterTemplate KillerSlime;
	static MonsterTemplate MountainOwl;
	static MonsterTemplate PlainsGriffin;
	static MonsterTemplate EmberGiant;
	static MonsterTemplate WinterTitan;
	static MonsterTemplate FrogShaman;
	static MonsterTemplate LunarMoth;
	static MonsterTemplate BearChieftain;
	static MonsterTemplate MountainOgre;
	static MonsterTemplate WillOWisp;
	static MonsterTemplate TowerGuard;
	static MonsterTemplate RhinoCavalry;
	static MonsterTemplate WildShade;

	/// <summary>
	/// One boss per zone scene, which GetMonster("Boss") picks from the loaded scene name. Their
	/// 'Special' location keeps them out of every zone pool.
	/// </summary>
	static MonsterTemplate DragonHatchling;
	static MonsterTemplate GreenDrake;
	static MonsterTemplate CrystalDragon;
	static MonsterTemplate BoneDragon;
	static MonsterTemplate IceDragon;
	static MonsterTemplate RedDragon;
	
	/// <summary>
	/// Holds every template in creation order. Each template's iMonsterID equals its index here,
	/// from Dummy at 0 to RedDragon at 83. The save restore and the unlock methods write entries
	/// back by that ID, so inserting or reordering a block shifts IDs and changes which saved flag
	/// a monster reads.
	/// </summary>
	static List<MonsterTemplate> MonsterList = new List<MonsterTemplate>();

	/// <summary>
	/// One spawn pool per zone name matched in CreateLibrary's switch. A monster is added twice for
	/// each zone it lists, so a pool holds twice as many entries as it has monsters.
	/// </summary>
	static List<MonsterTemplate> MonstersFarm = new List<MonsterTemplate>();
	static List<MonsterTemplate> MonstersRuins = new List<MonsterTemplate>();
	static List<MonsterTemplate> MonstersCastle = new List<MonsterTemplate>();
	static List<MonsterTemplate> MonstersPass = new List<MonsterTemplate>();
	static List<MonsterTemplate> MonstersOutlands = new List<MonsterTemplate>();
	static List<MonsterTemplate> MonstersForge = new List<MonsterTemplate>();


	/// <summary>
	/// Damage added per monster level in CalculateDamage, truncated. Level 11 adds (int)(11 × 0.62)
	/// = (int)6.82 = 6.
	/// </summary>
	static float MonsterDamageScaleOnLevel = 0.62f;
	/// <summary>
	/// Per-level share of the scaled base HP in CalculateHP. A scaled base of about 208 at level 11
	/// gains (int)(208 × 11 × 0.1) = 228.
	/// </summary>
	static float MonsterHPScaleOnLevel = 0.1f;
	static float MonsterXPScaleOnLevel = 0.15f;
	static float MonsterGoldScaleOnLevel = 0.25f;

	static Dictionary<string, int> ExtraAffixesMinEachZone;

	static Dictionary<string, int> ExtraAffixesMaxEachZone;
	static Dictionary<string, int> RareChancePerZone;
	static Dictionary<string, int> ChampionChancePerZone;

	/// <summary>
	/// Runs once, before the first use of any member. C# runs the field initializers above first,
	/// so the lists already exist, empty, when CreateLibrary fills them.
	/// </summary>
	static MonsterLibrary ()
	{
		CreateLibrary();
	}
	
	/// <summary>
	/// Has no body. Calling it only ensures that the static constructor, and with it the asset
	/// loading and save read in CreateLibrary, has run before it returns.
	/// </summary>
	public static void SetupLibrary ()
	{
	}

	
	
	/// <summary>
	/// Works in three phases in a fixed order: build and number every template, then check prefabs
	/// and fill the zone pools, then load the save and copy unlock flags. The later phases walk
	/// MonsterList, so every template must be added before them. A failed load returns early and
	/// skips only the flag copy.
	/// </summary>
	static void CreateLibrary ()
	{
		Debug.Log("CREATING MONSTER LIBRARY\n");
		// Stored into each template just before it is added, then incremented. IDs therefore count
		// 0, 1, 2 … in add order, and the final value, 84, equals MonsterList.Count.
		int MonsterID = 0;		
		
		//DUMMY
		#region Dummy
		Dummy.MonsterName = "Practice Dummy";
		Dummy.MonsterAbilityDescription = "Shouldn't be too hard to defeat";
		// The prefab and the texture come from the same path and differ only in the type filter,
		// so both assets must sit under a Resources folder with this name. A missing asset yields
		// null, and only the prefab is checked after the last block.
		Dummy.MonsterObject = Resources.Load("Enemies/Dummy/Dummy", typeof(GameObject)) as GameObject;
		Dummy.MonsterTexture = Resources.Load("Enemies/Dummy/Dummy", typeof(Texture)) as Texture;
		// 'Special' matches no case in the pool switch, which keeps the dummy out of random zone
		// spawns.
		Dummy.MonsterLocation = new String[] { "Special"};
		Dummy.BloodType = "Splinters";
		Dummy.MainAttack = "Nothing";
		
		Dummy.iBaseHP = 300;
		Dummy.iBaseDamage = 40;
		// Sets iAttackRate instead of iBaseAttackRate. CalculateSecondaryStats rebuilds
		// iAttackRate from iBaseAttackRate plus bonus and clamps it to 1–100, so this 1000 lasts
		// only until that call.
		Dummy.iAttackRate = 1000;

		Dummy.fBonusHeight = -0.02f;

		// ID 0: the first entry of MonsterList and the first slot read from the saved unlock
		// lists.
		Dummy.iMonsterID = MonsterID;
		MonsterList.Add(Dummy);

		MonsterID++;
		#endregion DUMMY



		
		#region GreenSlime
		// The display name differs from the field name and from the GreenSlime asset folder;
		// search by field name to find a monster's load path.
		GreenSlime.MonsterName = "Vicious Slime";
		GreenSlime.MonsterAbilityDescription = string.Empty;
		GreenSlime.MonsterObject = Resources.Load("Enemies/GreenSlime/GreenSlime", typeof(GameObject)) as GameObject;
		GreenSlime.MonsterTexture = Resources.Load("Enemies/GreenSlime/GreenSlime", typeof(Texture)) as Texture;
		// Two zones, so this template ends up twice in MonstersRuins and twice in MonstersCastle;
		// it gets ID 1.
		GreenSlime.MonsterLocation = new String[] { "Ruins", "Castle"};
		GreenSlime.BloodType = "Slime";

		GreenSlime.iBaseHP = 400;
		GreenSlime.MainAttack = "Spit";
		GreenSlime.iBaseDamage = 40;
		GreenSlime.iBaseAttackRate = 5;
		// On first scaling this 20 is copied to iBaseArmor. Effective armor is then 20 plus any
		// bonus, clamped to 0–100, so a bonus of 90 caps at 100.
		GreenSlime.iArmor = 20;
		GreenSlime.fXOffset = -0.01f;
		GreenSlime.fBonusHeight = -0.02f;

		GreenSlime.iMonsterID = MonsterID;
		GreenSlime.iRarity = 1;
		MonsterList.Add(GreenSlime);
		MonsterID++;
		#endregion GreenSlime
		
		#region GreyWolf
		//Offset Y = -0.02
		GreyWolf.MonsterName = "Grey Wolf";
		GreyWolf.MonsterAbilityDescription = string.Empty;
		GreyWolf.MonsterObject = Resources.Load("Enemies/GreyWolf/GreyWolf", typeof(GameObject)) as GameObject;
		GreyWolf.MonsterTexture = Resources.Load("Enemies/GreyWolf/GreyWolf", typeof(Texture)) as Texture;
		// Pass is its only zone, so both of its entries go to MonstersPass; ID 2.
		GreyWolf.MonsterLocation = new String[] { "Pass"};
		GreyWolf.BloodType = "Blood";

		GreyWolf.iBaseHP = 400;
		GreyWolf.MainAttack = "Bite";
		GreyWolf.iBaseDamage = 40;
		GreyWolf.iBaseAttackRate = 5;
		// Armor 5 is the lowest value any block sets, so this is the smallest base fed to the
		// armor clamp.
		GreyWolf.iArmor = 5;
		GreyWolf.fBonusHeight = -0.02f;

		GreyWolf.iMonsterID = MonsterID;
		MonsterList.Add(GreyWolf);
		MonsterID++;
		
		#endregion GreyWolf
		
		#region DireBoar
		//Offset Y = -0.02
		DireBoar.MonsterName = "Dire Boar";
		DireBoar.MonsterAbilityDescription = string.Empty;
		DireBoar.MonsterObject = Resources.Load("Enemies/DireBoar/DireBoar", typeof(GameObject)) as GameObject;
		DireBoar.MonsterTexture = Resources.Load("Enemies/DireBoar/DireBoar", typeof(Texture)) as Texture;
		// Location strings must equal the case labels in the pool switch exactly. A misspelled
		// zone still compiles and simply leaves the monster in no pool.
		DireBoar.MonsterLocation = new String[] { "Farmlands", "Ruins"};
		DireBoar.BloodType = "Blood";

		DireBoar.iBaseHP = 400;
		DireBoar.MainAttack = "Slam";
		DireBoar.iBaseDamage = 40;
		DireBoar.iBaseAttackRate = 5;
		DireBoar.iArmor = 8;
		DireBoar.fXOffset = -0.01f;
		DireBoar.fBonusHeight = -0.02f;

		// ID 3. IDs follow the order of these blocks, not the order of the field declarations
		// above.
		DireBoar.iMonsterID = MonsterID;
		MonsterList.Add(DireBoar);
		MonsterID++;
		
		#endregion DireBoar
		
		#region GrizzlyBear
		GrizzlyBear.MonsterName = "Grizzly Bear";
		GrizzlyBear.MonsterAbilityDescription = string.Empty;
		GrizzlyBear.MonsterObject = Resources.Load("Enemies/GrizzlyBear/GrizzlyBear", typeof(GameObject)) as GameObject;
		GrizzlyBear.MonsterTexture = Resources.Load("Enemies/GrizzlyBear/GrizzlyBear", typeof(Texture)) as Texture;
		// Farmlands and Pass: two entries in each of MonstersFarm and MonstersPass; ID 4.
		GrizzlyBear.MonsterLocation = new String[] { "Farmlands", "Pass"};
		GrizzlyBear.BloodType = "Blood";

		GrizzlyBear.iBaseHP = 400;
		GrizzlyBear.MainAttack = "Scratch";
		GrizzlyBear.iBaseDamage = 40;
		GrizzlyBear.iBaseAttackRate = 5;
		GrizzlyBear.iArmor = 8;

		GrizzlyBear.iMonsterID = MonsterID;
		GrizzlyBear.iRarity = 1;
		MonsterList.Add(GrizzlyBear);
		MonsterID++;
		#endregion GrizzlyBear
		
		#region SkeletonArcher
		SkeletonArcher.MonsterName = "Skeleton Archer";
		SkeletonArcher.MonsterAbilityDescription = string.Empty;
		SkeletonArcher.MonsterObject = Resources.Load("Enemies/SkeletonArcher/SkeletonArcher", typeof(GameObject)) as GameObject;
		SkeletonArcher.MonsterTexture = Resources.Load("Enemies/SkeletonArcher/SkeletonArcher", typeof(Texture)) as Texture;
		// Outlands only, so both entries sit in MonstersOutlands.
		SkeletonArcher.MonsterLocation = new String[] { "Outlands"};
		SkeletonArcher.BloodType = "Splinters";

		SkeletonArcher.iBaseHP = 400;
		SkeletonArcher.MainAttack = "Arrow";
		SkeletonArcher.iBaseDamage = 40;
		SkeletonArcher.iBaseAttackRate = 5;
		SkeletonArcher.iArmor = 8;

		// ID 5. Each block relies on the block before it having incremented MonsterID; a block
		// that skipped the increment would give two templates the same ID and break the
		// ID-equals-index rule.
		SkeletonArcher.iMonsterID = MonsterID;
		MonsterList.Add(SkeletonArcher);
		MonsterID++;
		#endregion SkeletonArcher
		
		#region StingViper
		//Offset Y = -0.04
		StingViper.MonsterName = "Sting Viper";
		StingViper.MonsterAbilityDescription = string.Empty;
		StingViper.MonsterObject = Resources.Load("Enemies/StingViper/StingViper", typeof(GameObject)) as GameObject;
		StingViper.MonsterTexture = Resources.Load("Enemies/StingViper/StingViper", typeof(Texture)) as Texture;
		// Farmlands and Ruins, the same pair as the Dire Boar, so both share those two pools; ID
		// 6.
		StingViper.MonsterLocation = new String[] { "Farmlands", "Ruins"};
		StingViper.BloodType = "Blood";

		StingViper.iBaseHP = 400;
		StingViper.MainAttack = "Strike";
		StingViper.iBaseDamage = 40;
		StingViper.iBaseAttackRate = 5;
		StingViper.iArmor = 8;
		StingViper.fBonusHeight = -0.04f;

		StingViper.iMonsterID = MonsterID;
		MonsterList.Add(StingViper);
		MonsterID++;
		#endregion StingViper
		
		#region DeathKnight
		DeathKnight.MonsterName = "Death Knight";
		DeathKnight.MonsterAbilityDescription = string.Empty;
		DeathKnight.MonsterObject = Resources.Load("Enemies/DeathKnight/DeathKnight", typeof(GameObject)) as GameObject;
		DeathKnight.MonsterTexture = Resources.Load("Enemies/DeathKnight/DeathKnight", typeof(Texture)) as Texture;
		// Forge only; ID 7.
		DeathKnight.MonsterLocation = new String[] { "Forge"};
		DeathKnight.BloodType = "Blood";

		DeathKnight.iBaseHP = 400;
		DeathKnight.MainAttack = "Slice";
		DeathKnight.iBaseDamage = 40;
		DeathKnight.iBaseAttackRate = 5;
		DeathKnight.iArmor = 10;
		DeathKnight.fBonusHeight = 0.07f;

		DeathKnight.iMonsterID = MonsterID;
		MonsterList.Add(DeathKnight);
		MonsterID++;
		#endregion DeathKnight
		
		#region PlagueRat
		//Offset Y = -0.05
		PlagueRat.MonsterName = "Plague Rat";
		PlagueRat.MonsterAbilityDescription = string.Empty;
		PlagueRat.MonsterObject = Resources.Load("Enemies/PlagueRat/PlagueRat", typeof(GameObject)) as GameObject;
		PlagueRat.MonsterTexture = Resources.Load("Enemies/PlagueRat/PlagueRat", typeof(Texture)) as Texture;
		// Farmlands and Castle; ID 8.
		PlagueRat.MonsterLocation = new String[] { "Farmlands", "Castle"};
		PlagueRat.BloodType = "Blood";

		PlagueRat.iBaseHP = 400;
		PlagueRat.MainAttack = "Bite";
		PlagueRat.iBaseDamage = 40;
		PlagueRat.iBaseAttackRate = 5;
		PlagueRat.iArmor = 10;
		PlagueRat.fBonusHeight = -0.05f;

		PlagueRat.iMonsterID = MonsterID;
		MonsterList.Add(PlagueRat);
		MonsterID++;
		#endregion PlagueRat
		
		#region SwampWitch
		SwampWitch.MonsterName = "Swamp Witch";
		SwampWitch.MonsterAbilityDescription = string.Empty;
		SwampWitch.MonsterObject = Resources.Load("Enemies/SwampWitch/SwampWitch", typeof(GameObject)) as GameObject;
		SwampWitch.MonsterTexture = Resources.Load("Enemies/SwampWitch/SwampWitch", typeof(Texture)) as Texture;
		// Ruins only; ID 9.
		SwampWitch.MonsterLocation = new String[] { "Ruins"};
		SwampWitch.BloodType = "Blood";

		SwampWitch.iBaseHP = 400;
		SwampWitch.MainAttack = "Curse";
		SwampWitch.iBaseDamage = 40;
		SwampWitch.iBaseAttackRate = 5;
		SwampWitch.iArmor = 10;
		SwampWitch.fBonusHeight = 0.01f;

		SwampWitch.iMonsterID = MonsterID;
		MonsterList.Add(SwampWitch);
		MonsterID++;
		#endregion SwampWitch
		
		#region GhastlySkeleton
		GhastlySkeleton.MonsterName = "Ghastly Skeleton";
		GhastlySkeleton.MonsterAbilityDescription = string.Empty;
		GhastlySkeleton.MonsterObject = Resources.Load("Enemies/GhastlySkeleton/GhastlySkeleton", typeof(GameObject)) as GameObject;
		GhastlySkeleton.MonsterTexture = Resources.Load("Enemies/GhastlySkeleton/GhastlySkeleton", typeof(Texture)) as Texture;
		// Pass only; ID 10.
		GhastlySkeleton.MonsterLocation = new String[] { "Pass"};
		// BloodType is a plain string that is stored as given. Nothing in this class validates it,
		// so a value like 'Ice' is passed on exactly as spelled.
		GhastlySkeleton.BloodType = "Ice";

		GhastlySkeleton.iBaseHP = 400;
		GhastlySkeleton.MainAttack = "Curse";
		GhastlySkeleton.iBaseDamage = 40;
		GhastlySkeleton.iBaseAttackRate = 5;
		GhastlySkeleton.iArmor = 10;

		GhastlySkeleton.iMonsterID = MonsterID;
		MonsterList.Add(GhastlySkeleton);
		MonsterID++;
		#endregion GhastlySkeleton
		
		#region BloodWraith
		BloodWraith.MonsterName = "Blood Wraith";
		BloodWraith.MonsterAbilityDescription = string.Empty;
		BloodWraith.MonsterObject = Resources.Load("Enemies/BloodWraith/BloodWraith", typeof(GameObject)) as GameObject;
		BloodWraith.MonsterTexture = Resources.Load("Enemies/BloodWraith/BloodWraith", typeof(Texture)) as Texture;
		// Forge only; ID 11.
		BloodWraith.MonsterLocation = new String[] { "Forge"};
		BloodWraith.BloodType = "Blood";

		BloodWraith.iBaseHP = 400;
		// MainAttack is likewise stored unchanged and is never checked here.
		BloodWraith.MainAttack = "LSScratch";
		BloodWraith.iBaseDamage = 40;
		BloodWraith.iBaseAttackRate = 5;
		BloodWraith.iArmor = 10;

		BloodWraith.iMonsterID = MonsterID;
		MonsterList.Add(BloodWraith);
		MonsterID++;
		#endregion BloodWraith
		
		#region Scarecrow
		Scarecrow.MonsterName = "Scarecrow";
		Scarecrow.MonsterAbilityDescription = string.Empty;
		Scarecrow.MonsterObject = Resources.Load("Enemies/Scarecrow/Scarecrow", typeof(GameObject)) as GameObject;
		Scarecrow.MonsterTexture = Resources.Load("Enemies/Scarecrow/Scarecrow", typeof(Texture)) as Texture;
		// Farmlands only; ID 12.
		Scarecrow.MonsterLocation = new String[] { "Farmlands"};
		Scarecrow.BloodType = "Splinters";

		Scarecrow.iBaseHP = 400;
		Scarecrow.MainAttack = "Slice";
		Scarecrow.iBaseDamage = 40;
		Scarecrow.iBaseAttackRate = 5;
		Scarecrow.iArmor = 10;
		Scarecrow.fBonusHeight = 0.01f;
		Scarecrow.fXOffset = 0.005f;

		Scarecrow.iMonsterID = MonsterID;
		Scarecrow.iRarity = 1;
		MonsterList.Add(Scarecrow);
		MonsterID++;
		#endregion Scarecrow
		
		#region SnapLeaf
		SnapLeaf.MonsterName = "Snap Leaf";
		SnapLeaf.MonsterAbilityDescription = string.Empty;
		SnapLeaf.MonsterObject = Resources.Load("Enemies/SnapLeaf/SnapLeaf", typeof(GameObject)) as GameObject;
		SnapLeaf.MonsterTexture = Resources.Load("Enemies/SnapLeaf/SnapLeaf", typeof(Texture)) as Texture;
		// Ruins only; ID 13.
		SnapLeaf.MonsterLocation = new String[] { "Ruins"};
		SnapLeaf.BloodType = "Slime";

		SnapLeaf.iBaseHP = 400;
		SnapLeaf.MainAttack = "Spit";
		SnapLeaf.iBaseDamage = 40;
		SnapLeaf.iBaseAttackRate = 5;
		SnapLeaf.iArmor = 10;
		SnapLeaf.fBonusHeight = 0.02f;

		SnapLeaf.iMonsterID = MonsterID;
		SnapLeaf.iRarity = 1;
		MonsterList.Add(SnapLeaf);
		MonsterID++;
		#endregion SnapLeaf
		
		#region GiantCentipede
		GiantCentipede.MonsterName = "Giant Centipede";
		GiantCentipede.MonsterAbilityDescription = string.Empty;
		GiantCentipede.MonsterObject = Resources.Load("Enemies/GiantCentipede/GiantCentipede", typeof(GameObject)) as GameObject;
		GiantCentipede.MonsterTexture = Resources.Load("Enemies/GiantCentipede/GiantCentipede", typeof(Texture)) as Texture;
		// Castle and Forge, two entries in each; ID 14.
		GiantCentipede.MonsterLocation = new String[] { "Castle", "Forge"};
		GiantCentipede.BloodType = "Slime";

		GiantCentipede.iBaseHP = 400;
		GiantCentipede.MainAttack = "Bite";
		GiantCentipede.iBaseDamage = 40;
		GiantCentipede.iBaseAttackRate = 5;
		GiantCentipede.iArmor = 10;
		GiantCentipede.fXOffset = -0.01f;

		GiantCentipede.iMonsterID = MonsterID;
		MonsterList.Add(GiantCentipede);
		MonsterID++;
		#endregion GiantCentipede
		
		#region DarkWarlock
		DarkWarlock.MonsterName = "Dark Warlock";
		DarkWarlock.MonsterAbilityDescription = string.Empty;
		DarkWarlock.MonsterObject = Resources.Load("Enemies/DarkWarlock/DarkWarlock", typeof(GameObject)) as GameObject;
		DarkWarlock.MonsterTexture = Resources.Load("Enemies/DarkWarlock/DarkWarlock", typeof(Texture)) as Texture;
		// Castle and Forge, the same pools as the Giant Centipede; ID 15.
		DarkWarlock.MonsterLocation = new String[] { "Castle", "Forge"};
		DarkWarlock.BloodType = "Blood";

		DarkWarlock.iBaseHP = 400;
		DarkWarlock.MainAttack = "RedCurse";
		DarkWarlock.iBaseDamage = 40;
		DarkWarlock.iBaseAttackRate = 5;
		DarkWarlock.iArmor = 10;

		DarkWarlock.iMonsterID = MonsterID;
		MonsterList.Add(DarkWarlock);
		MonsterID++;
		#endregion DarkWarlock
		
		#region Cyclops
		// Shown as 'Royal Cyclops', while the field and the asset folder are named Cyclops.
		Cyclops.MonsterName = "Royal Cyclops";
		Cyclops.MonsterAbilityDescription = string.Empty;
		Cyclops.MonsterObject = Resources.Load("Enemies/Cyclops/Cyclops", typeof(GameObject)) as GameObject;
		Cyclops.MonsterTexture = Resources.Load("Enemies/Cyclops/Cyclops", typeof(Texture)) as Texture;
		// Castle only; ID 16.
		Cyclops.MonsterLocation = new String[] { "Castle"};
		Cyclops.BloodType = "Blood";

		Cyclops.iBaseHP = 400;
		Cyclops.MainAttack = "Slam";
		Cyclops.iBaseDamage = 40;
		Cyclops.iBaseAttackRate = 5;
		Cyclops.iArmor = 10;
		Cyclops.fXOffset = 0.01f;
		Cyclops.fBonusHeight = 0.015f;

		Cyclops.iMonsterID = MonsterID;
		MonsterList.Add(Cyclops);
		MonsterID++;
		#endregion Cyclops
		
		#region TreeHollow
		//Offset Y = 0.04
		TreeHollow.MonsterName = "Tree Hollow";
		TreeHollow.MonsterAbilityDescription = string.Empty;
		TreeHollow.MonsterObject = Resources.Load("Enemies/TreeHollow/TreeHollow", typeof(GameObject)) as GameObject;
		TreeHollow.MonsterTexture = Resources.Load("Enemies/TreeHollow/TreeHollow", typeof(Texture)) as Texture;
		// Farmlands only; ID 17.
		TreeHollow.MonsterLocation = new String[] { "Farmlands"};
		TreeHollow.BloodType = "Splinters";

		TreeHollow.iBaseHP = 400;
		TreeHollow.MainAttack = "RedCurse";
		TreeHollow.iBaseDamage = 40;
		TreeHollow.iBaseAttackRate = 5;
		TreeHollow.iArmor = 10;
		TreeHollow.fBonusHeight = 0.04f;

		TreeHollow.iMonsterID = MonsterID;
		TreeHollow.iRarity = 1;
		MonsterList.Add(TreeHollow);
		MonsterID++;
		#endregion TreeHollow
		
		#region VineMantis
		VineMantis.MonsterName = "Vine Mantis";
		VineMantis.MonsterAbilityDescription = string.Empty;
		VineMantis.MonsterObject = Resources.Load("Enemies/VineMantis/VineMantis", typeof(GameObject)) as GameObject;
		VineMantis.MonsterTexture = Resources.Load("Enemies/VineMantis/VineMantis", typeof(Texture)) as Texture;
		// Ruins only; ID 18.
		VineMantis.MonsterLocation = new String[] { "Ruins"};
		VineMantis.BloodType = "Slime";

		VineMantis.iBaseHP = 400;
		VineMantis.MainAttack = "Scratch";
		VineMantis.iBaseDamage = 40;
		VineMantis.iBaseAttackRate = 5;
		VineMantis.iArmor = 10;
		// Both offsets are set to 0f explicitly here. Other blocks that need no offset just leave
		// the field unset.
		VineMantis.fBonusHeight = 0f;
		VineMantis.fXOffset = 0f;

		VineMantis.iMonsterID = MonsterID;
		VineMantis.iRarity = 1;
		MonsterList.Add(VineMantis);
		MonsterID++;
		#endregion VineMantis
		
		#region FrostArcher
		FrostArcher.MonsterName = "Frost Archer";
		FrostArcher.MonsterAbilityDescription = string.Empty;
		FrostArcher.MonsterObject = Resources.Load("Enemies/FrostArcher/FrostArcher", typeof(GameObject)) as GameObject;
		FrostArcher.MonsterTexture = Resources.Load("Enemies/FrostArcher/FrostArcher", typeof(Texture)) as Texture;
		// Pass only; ID 19.
		FrostArcher.MonsterLocation = new String[] { "Pass"};
		FrostArcher.BloodType = "Blood";

		FrostArcher.iBaseHP = 400;
		FrostArcher.MainAttack = "IceArrow";
		FrostArcher.iBaseDamage = 40;
		FrostArcher.iBaseAttackRate = 5;
		FrostArcher.iArmor = 10;
		FrostArcher.fXOffset = 0.005f;

		FrostArcher.iMonsterID = MonsterID;
		MonsterList.Add(FrostArcher);
		MonsterID++;
		#endregion FrostArcher
		
		#region GiantLeech
		GiantLeech.MonsterName = "Giant Leech";
		GiantLeech.MonsterAbilityDescription = string.Empty;
		GiantLeech.MonsterObject = Resources.Load("Enemies/GiantLeech/GiantLeech", typeof(GameObject)) as GameObject;
		GiantLeech.MonsterTexture = Resources.Load("Enemies/GiantLeech/GiantLeech", typeof(Texture)) as Texture;
		// Ruins only; ID 20.
		GiantLeech.MonsterLocation = new String[] { "Ruins"};
		GiantLeech.BloodType = "Blood";

		GiantLeech.iBaseHP = 400;
		GiantLeech.MainAttack = "LSBite";
		GiantLeech.iBaseDamage = 40;
		GiantLeech.iBaseAttackRate = 5;
		GiantLeech.iArmor = 10;
		GiantLeech.fXOffset = -0.03f;

		GiantLeech.iMonsterID = MonsterID;
		MonsterList.Add(GiantLeech);
		MonsterID++;
		#endregion GiantLeech
		
		#region PillSpider
		PillSpider.MonsterName = "Pill Spider";
		PillSpider.MonsterAbilityDescription = string.Empty;
		PillSpider.MonsterObject = Resources.Load("Enemies/PillSpider/PillSpider", typeof(GameObject)) as GameObject;
		PillSpider.MonsterTexture = Resources.Load("Enemies/PillSpider/PillSpider", typeof(Texture)) as Texture;
		// Farmlands only; ID 21.
		PillSpider.MonsterLocation = new String[] { "Farmlands"};
		PillSpider.BloodType = "Slime";

		PillSpider.iBaseHP = 400;
		PillSpider.MainAttack = "Bite";
		PillSpider.iBaseDamage = 40;
		PillSpider.iBaseAttackRate = 5;
		PillSpider.iArmor = 10;
		PillSpider.fBonusHeight = -0.02f;
		PillSpider.iMonsterID = MonsterID;
		MonsterList.Add(PillSpider);
		MonsterID++;
		#endregion PillSpider
		
		#region FrostSpider
		// Shown as 'Frostbite Spider', while its assets load from the FrostSpider folder.
		FrostSpider.MonsterName = "Frostbite Spider";
		FrostSpider.MonsterAbilityDescription = string.Empty;
		FrostSpider.MonsterObject = Resources.Load("Enemies/FrostSpider/FrostSpider", typeof(GameObject)) as GameObject;
		FrostSpider.MonsterTexture = Resources.Load("Enemies/FrostSpider/FrostSpider", typeof(Texture)) as Texture;
		// Pass only; ID 22.
		FrostSpider.MonsterLocation = new String[] { "Pass"};
		FrostSpider.BloodType = "Ice";

		FrostSpider.iBaseHP = 400;
		FrostSpider.MainAttack = "Bite";
		FrostSpider.iBaseDamage = 40;
		FrostSpider.iBaseAttackRate = 5;
		FrostSpider.iArmor = 10;
		FrostSpider.fXOffset = -0.015f;
		FrostSpider.fBonusHeight = -0.03f;
		FrostSpider.iMonsterID = MonsterID;
		MonsterList.Add(FrostSpider);
		MonsterID++;
		#endregion FrostSpider
		
		#region FireHound
		FireHound.MonsterName = "Fire Hound";
		FireHound.MonsterAbilityDescription = string.Empty;
		FireHound.MonsterObject = Resources.Load("Enemies/FireHound/FireHound", typeof(GameObject)) as GameObject;
		FireHound.MonsterTexture = Resources.Load("Enemies/FireHound/FireHound", typeof(Texture)) as Texture;
		// Forge only; ID 23.
		FireHound.MonsterLocation = new String[] { "Forge"};
		FireHound.BloodType = "Fire";

		FireHound.iBaseHP = 400;
		FireHound.MainAttack = "FireBite";
		FireHound.iBaseDamage = 40;
		FireHound.iBaseAttackRate = 5;
		FireHound.iArmor = 10;
		FireHound.fXOffset = -0.02f;
		FireHound.fBonusHeight = -0.02f;
		FireHound.iMonsterID = MonsterID;
		MonsterList.Add(FireHound);
		MonsterID++;
		#endregion FireHound
		
		#region SandArachne
		SandArachne.MonsterName = "Sand Arachne";
		SandArachne.MonsterAbilityDescription = string.Empty;
		SandArachne.MonsterObject = Resources.Load("Enemies/SandArachne/SandArachne", typeof(GameObject)) as GameObject;
		SandArachne.MonsterTexture = Resources.Load("Enemies/SandArachne/SandArachne", typeof(Texture)) as Texture;
		// Outlands only; ID 24.
		SandArachne.MonsterLocation = new String[] { "Outlands"};
		SandArachne.BloodType = "Blood";

		SandArachne.iBaseHP = 400;
		SandArachne.MainAttack = "Arrow";
		SandArachne.iBaseDamage = 40;
		SandArachne.iBaseAttackRate = 5;
		SandArachne.iArmor = 10;
		SandArachne.fXOffset = -0.01f;

		SandArachne.iMonsterID = MonsterID;
		MonsterList.Add(SandArachne);
		MonsterID++;
		#endregion SandArachne
		
		#region GorgonQueen
		GorgonQueen.MonsterName = "Gorgon Queen";
		GorgonQueen.MonsterAbilityDescription = string.Empty;
		GorgonQueen.MonsterObject = Resources.Load("Enemies/GorgonQueen/GorgonQueen", typeof(GameObject)) as GameObject;
		GorgonQueen.MonsterTexture = Resources.Load("Enemies/GorgonQueen/GorgonQueen", typeof(Texture)) as Texture;
		// Castle only; ID 25.
		GorgonQueen.MonsterLocation = new String[] { "Castle"};
		GorgonQueen.BloodType = "Blood";

		GorgonQueen.iBaseHP = 400;
		GorgonQueen.MainAttack = "GreenArrow";
		GorgonQueen.iBaseDamage = 40;
		GorgonQueen.iBaseAttackRate = 5;
		GorgonQueen.iArmor = 10;
		GorgonQueen.fXOffset = -0.01f;

		GorgonQueen.iMonsterID = MonsterID;
		GorgonQueen.iRarity = 1;
		MonsterList.Add(GorgonQueen);
		MonsterID++;
		#endregion GorgonQueen
		
		#region CentaurChief
		CentaurChief.MonsterName = "Centaur Chief";
		CentaurChief.MonsterAbilityDescription = string.Empty;
		CentaurChief.MonsterObject = Resources.Load("Enemies/CentaurChief/CentaurChief", typeof(GameObject)) as GameObject;
		CentaurChief.MonsterTexture = Resources.Load("Enemies/CentaurChief/CentaurChief", typeof(Texture)) as Texture;
		// Outlands and Forge, two entries in each; ID 26.
		CentaurChief.MonsterLocation = new String[] { "Outlands", "Forge"};
		CentaurChief.BloodType = "Blood";

		CentaurChief.iBaseHP = 400;
		CentaurChief.MainAttack = "Slice";
		CentaurChief.iBaseDamage = 40;
		CentaurChief.iBaseAttackRate = 5;
		CentaurChief.iArmor = 10;
		CentaurChief.fXOffset = -0.01f;
		CentaurChief.fBonusHeight = 0.04f;

		CentaurChief.iMonsterID = MonsterID;
		CentaurChief.iRarity = 1;
		MonsterList.Add(CentaurChief);
		MonsterID++;
		#endregion CentaurChief
		
		#region SandWorm
		SandWorm.MonsterName = "Sand Worm";
		SandWorm.MonsterAbilityDescription = string.Empty;
		SandWorm.MonsterObject = Resources.Load("Enemies/SandWorm/SandWorm", typeof(GameObject)) as GameObject;
		SandWorm.MonsterTexture = Resources.Load("Enemies/SandWorm/SandWorm", typeof(Texture)) as Texture;
		// Outlands only; ID 27.
		SandWorm.MonsterLocation = new String[] { "Outlands"};
		SandWorm.BloodType = "Blood";

		SandWorm.iBaseHP = 400;
		SandWorm.MainAttack = "YellowSpit";
		SandWorm.iBaseDamage = 40;
		SandWorm.iBaseAttackRate = 5;
		SandWorm.iArmor = 10;
		SandWorm.fXOffset = -0.01f;
		SandWorm.fBonusHeight = 0.04f;
		SandWorm.iMonsterID = MonsterID;
		MonsterList.Add(SandWorm);
		MonsterID++;
		#endregion SandWorm
		
		#region PlumScorpion
		PlumScorpion.MonsterName = "Plum Scorpion";
		PlumScorpion.MonsterAbilityDescription = string.Empty;
		PlumScorpion.MonsterObject = Resources.Load("Enemies/PlumScorpion/PlumScorpion", typeof(GameObject)) as GameObject;
		PlumScorpion.MonsterTexture = Resources.Load("Enemies/PlumScorpion/PlumScorpion", typeof(Texture)) as Texture;
		// Castle and Outlands; ID 28.
		PlumScorpion.MonsterLocation = new String[] { "Castle", "Outlands"};
		PlumScorpion.BloodType = "Slime";

		PlumScorpion.iBaseHP = 400;
		PlumScorpion.MainAttack = "Strike";
		PlumScorpion.iBaseDamage = 40;
		PlumScorpion.iBaseAttackRate = 5;
		PlumScorpion.iArmor = 10;
		PlumScorpion.fXOffset = -0.01f;
		PlumScorpion.fBonusHeight = -0.02f;
		PlumScorpion.iMonsterID = MonsterID;
		MonsterList.Add(PlumScorpion);
		MonsterID++;
		#endregion PlumScorpion
		
		#region DemonImp
		DemonImp.MonsterName = "Demon Imp";
		DemonImp.MonsterAbilityDescription = string.Empty;
		DemonImp.MonsterObject = Resources.Load("Enemies/DemonImp/DemonImp", typeof(GameObject)) as GameObject;
		DemonImp.MonsterTexture = Resources.Load("Enemies/DemonImp/DemonImp", typeof(Texture)) as Texture;
		// Forge only; ID 29.
		DemonImp.MonsterLocation = new String[] { "Forge"};
		DemonImp.BloodType = "Blood";

		DemonImp.iBaseHP = 400;
		DemonImp.MainAttack = "Strike";
		DemonImp.iBaseDamage = 40;
		DemonImp.iBaseAttackRate = 5;
		DemonImp.iArmor = 10;

		DemonImp.iMonsterID = MonsterID;
		MonsterList.Add(DemonImp);
		MonsterID++;
		#endregion DemonImp
		
		#region ImpLord
		ImpLord.MonsterName = "Imp Lord";
		ImpLord.MonsterAbilityDescription = string.Empty;
		ImpLord.MonsterObject = Resources.Load("Enemies/ImpLord/ImpLord", typeof(GameObject)) as GameObject;
		ImpLord.MonsterTexture = Resources.Load("Enemies/ImpLord/ImpLord", typeof(Texture)) as Texture;
		// Forge only; ID 30.
		ImpLord.MonsterLocation = new String[] { "Forge"};
		ImpLord.BloodType = "Blood";

		ImpLord.iBaseHP = 400;
		ImpLord.MainAttack = "Slice";
		ImpLord.iBaseDamage = 40;
		ImpLord.iBaseAttackRate = 5;
		ImpLord.iArmor = 10;
		ImpLord.fXOffset = 0.01f;
		ImpLord.fBonusHeight = 0.07f;

		ImpLord.iMonsterID = MonsterID;
		ImpLord.iRarity = 1;
		MonsterList.Add(ImpLord);
		MonsterID++;
		#endregion ImpLord

		#region Banshee
		Banshee.MonsterName = "Banshee";
		Banshee.MonsterAbilityDescription = string.Empty;
		Banshee.MonsterObject = Resources.Load("Enemies/Banshee/Banshee", typeof(GameObject)) as GameObject;
		Banshee.MonsterTexture = Resources.Load("Enemies/Banshee/Banshee", typeof(Texture)) as Texture;
		// Castle only; ID 31.
		Banshee.MonsterLocation = new String[] { "Castle"};
		Banshee.BloodType = "Etherial";

		Banshee.iBaseHP = 400;
		Banshee.MainAttack = "Scratch";
		Banshee.iBaseDamage = 40;
		Banshee.iBaseAttackRate = 5;
		Banshee.iArmor = 10;
		Banshee.fXOffset = -0.005f;
		Banshee.fBonusHeight = 0.02f;

		Banshee.iMonsterID = MonsterID;
		MonsterList.Add(Banshee);
		MonsterID++;
		#endregion Banshee
		
		#region Executioner
		Executioner.MonsterName = "Executioner";
		Executioner.MonsterAbilityDescription = string.Empty;
		Executioner.MonsterObject = Resources.Load("Enemies/Executioner/Executioner", typeof(GameObject)) as GameObject;
		Executioner.MonsterTexture = Resources.Load("Enemies/Executioner/Executioner", typeof(Texture)) as Texture;
		// Forge only; ID 32.
		Executioner.MonsterLocation = new String[] { "Forge"};
		Executioner.BloodType = "Blood";

		Executioner.iBaseHP = 400;
		Executioner.MainAttack = "Strike";
		Executioner.iBaseDamage = 40;
		Executioner.iBaseAttackRate = 5;
		Executioner.iArmor = 10;
		Executioner.fBonusHeight = 0.025f;

		Executioner.iMonsterID = MonsterID;
		Executioner.iRarity = 1;
		MonsterList.Add(Executioner);
		MonsterID++;
		#endregion Executioner
		
		
		#region CorpseVulture
		CorpseVulture.MonsterName = "Corpse Vulture";
		CorpseVulture.MonsterAbilityDescription = string.Empty;
		CorpseVulture.MonsterObject = Resources.Load("Enemies/CorpseVulture/CorpseVulture", typeof(GameObject)) as GameObject;
		CorpseVulture.MonsterTexture = Resources.Load("Enemies/CorpseVulture/CorpseVulture", typeof(Texture)) as Texture;
		// Outlands only; ID 33.
		CorpseVulture.MonsterLocation = new String[] { "Outlands"};
		CorpseVulture.BloodType = "Blood";

		CorpseVulture.iBaseHP = 400;
		CorpseVulture.MainAttack = "Scratch";
		CorpseVulture.iBaseDamage = 40;
		CorpseVulture.iBaseAttackRate = 5;
		CorpseVulture.iArmor = 10;
		CorpseVulture.fBonusHeight = -0.02f;

		CorpseVulture.iMonsterID = MonsterID;
		MonsterList.Add(CorpseVulture);
		MonsterID++;
		#endregion CorpseVulture
		
		#region WarriorTroll
		//Offset Y = 0.01, X = 0.005
		WarriorTroll.MonsterName = "Troll Warrior";
		WarriorTroll.MonsterAbilityDescription = string.Empty;
		WarriorTroll.MonsterObject = Resources.Load("Enemies/WarriorTroll/WarriorTroll", typeof(GameObject)) as GameObject;
		WarriorTroll.MonsterTexture = Resources.Load("Enemies/WarriorTroll/WarriorTroll", typeof(Texture)) as Texture;
		// All six zones, so this template adds twelve entries in total, two in each pool, and can
		// be drawn for any zone request; ID 34.
		WarriorTroll.MonsterLocation = new String[] { "Farmlands", "Ruins", "Castle", "Pass", "Outlands", "Forge"};
		WarriorTroll.BloodType = "Blood";

		WarriorTroll.iBaseHP = 400;
		WarriorTroll.MainAttack = "Slice";
		WarriorTroll.iBaseDamage = 40;
		WarriorTroll.iBaseAttackRate = 5;
		WarriorTroll.iArmor = 10;
		WarriorTroll.fXOffset = 0.005f;
		WarriorTroll.fBonusHeight = 0.01f;

		WarriorTroll.iMonsterID = MonsterID;
		MonsterList.Add(WarriorTroll);
		MonsterID++;
		#endregion WarriorTroll
		
		#region ShadowKnight
		ShadowKnight.MonsterName = "Shadow Knight";
		ShadowKnight.MonsterAbilityDescription = string.Empty;
		ShadowKnight.MonsterObject = Resources.Load("Enemies/ShadowKnight/ShadowKnight", typeof(GameObject)) as GameObject;
		ShadowKnight.MonsterTexture = Resources.Load("Enemies/ShadowKnight/ShadowKnight", typeof(Texture)) as Texture;
		// Castle, Pass and Forge: six entries across three pools; ID 35.
		ShadowKnight.MonsterLocation = new String[] { "Castle", "Pass", "Forge"};
		ShadowKnight.BloodType = "Blood";

		ShadowKnight.iBaseHP = 400;
		ShadowKnight.MainAttack = "Slice";
		ShadowKnight.iBaseDamage = 40;
		ShadowKnight.iBaseAttackRate = 5;
		ShadowKnight.iArmor = 10;
		ShadowKnight.fXOffset = 0.005f;
		ShadowKnight.fBonusHeight = 0.01f;
		ShadowKnight.iMonsterID = MonsterID;
		MonsterList.Add(ShadowKnight);
		MonsterID++;
		#endregion ShadowKnight
		
		#region Mimic
		//Offset Y = -0.02
		Mimic.MonsterName = "Mimic";
		Mimic.MonsterAbilityDescription = string.Empty;
		Mimic.MonsterObject = Resources.Load("Enemies/Mimic/Mimic", typeof(GameObject)) as GameObject;
		Mimic.MonsterTexture = Resources.Load("Enemies/Mimic/Mimic", typeof(Texture)) as Texture;
		// Castle only; ID 36.
		Mimic.MonsterLocation = new String[] { "Castle"};
		Mimic.BloodType = "Splinters";

		Mimic.iBaseHP = 400;
		Mimic.MainAttack = "Bite";
		Mimic.iBaseDamage = 40;
		Mimic.iBaseAttackRate = 5;
		Mimic.iArmor = 10;
		Mimic.fBonusHeight = -0.02f;

		Mimic.iMonsterID = MonsterID;
		Mimic.iRarity = 1;
		MonsterList.Add(Mimic);
		MonsterID++;
		#endregion Mimic
		
		#region ForestDruid
		// Shown as 'Mystic Druid', while its assets load from the ForestDruid folder.
		ForestDruid.MonsterName = "Mystic Druid";
		ForestDruid.MonsterAbilityDescription = string.Empty;
		ForestDruid.MonsterObject = Resources.Load("Enemies/ForestDruid/ForestDruid", typeof(GameObject)) as GameObject;
		ForestDruid.MonsterTexture = Resources.Load("Enemies/ForestDruid/ForestDruid", typeof(Texture)) as Texture;
		// Farmlands and Ruins; ID 37.
		ForestDruid.MonsterLocation = new String[] { "Farmlands", "Ruins"};
		ForestDruid.BloodType = "Blood";

		ForestDruid.iBaseHP = 400;
		ForestDruid.MainAttack = "Curse";
		ForestDruid.iBaseDamage = 40;
		ForestDruid.iBaseAttackRate = 5;
		ForestDruid.iArmor = 10;

		ForestDruid.iMonsterID = MonsterID;
		MonsterList.Add(ForestDruid);
		MonsterID++;
		#endregion ForestDruid
		
		#region Succubus
		Succubus.MonsterName = "Succubus";
		Succubus.MonsterAbilityDescription = string.Empty;
		Succubus.MonsterObject = Resources.Load("Enemies/Succubus/Succubus", typeof(GameObject)) as GameObject;
		Succubus.MonsterTexture = Resources.Load("Enemies/Succubus/Succubus", typeof(Texture)) as Texture;
		// Forge only; ID 38.
		Succubus.MonsterLocation = new String[] { "Forge"};
		Succubus.BloodType = "Blood";

		Succubus.iBaseHP = 400;
		Succubus.MainAttack = "Strike";
		Succubus.iBaseDamage = 40;
		Succubus.iBaseAttackRate = 5;
		Succubus.iArmor = 10;

		Succubus.iMonsterID = MonsterID;
		MonsterList.Add(Succubus);
		MonsterID++;
		#endregion Succubus
		
		#region OccultShaman
		OccultShaman.MonsterName = "Occult Shaman";
		OccultShaman.MonsterAbilityDescription = string.Empty;
		OccultShaman.MonsterObject = Resources.Load("Enemies/OccultShaman/OccultShaman", typeof(GameObject)) as GameObject;
		OccultShaman.MonsterTexture = Resources.Load("Enemies/OccultShaman/OccultShaman", typeof(Texture)) as Texture;
		// Castle and Forge; ID 39.
		OccultShaman.MonsterLocation = new String[] { "Castle", "Forge"};
		OccultShaman.BloodType = "Slime";

		OccultShaman.iBaseHP = 400;
		OccultShaman.MainAttack = "Curse";
		OccultShaman.iBaseDamage = 40;
		OccultShaman.iBaseAttackRate = 5;
		OccultShaman.iArmor = 10;
		OccultShaman.fXOffset = 0.01f;

		OccultShaman.iMonsterID = MonsterID;
		OccultShaman.iRarity = 1;
		MonsterList.Add(OccultShaman);
		MonsterID++;
		#endregion OccultShaman
		
		#region Minotaur
		Minotaur.MonsterName = "Minotaur";
		Minotaur.MonsterAbilityDescription = string.Empty;
		Minotaur.MonsterObject = Resources.Load("Enemies/Minotaur/Minotaur", typeof(GameObject)) as GameObject;
		Minotaur.MonsterTexture = Resources.Load("Enemies/Minotaur/Minotaur", typeof(Texture)) as Texture;
		// Castle only; ID 40.
		Minotaur.MonsterLocation = new String[] { "Castle"};
		Minotaur.BloodType = "Blood";

		Minotaur.iBaseHP = 400;
		Minotaur.MainAttack = "Slice";
		Minotaur.iBaseDamage = 40;
		Minotaur.iBaseAttackRate = 5;
		Minotaur.iArmor = 10;
		Minotaur.fBonusHeight = 0.05f;

		Minotaur.iMonsterID = MonsterID;
		Minotaur.iRarity = 1;
		MonsterList.Add(Minotaur);
		MonsterID++;
		#endregion Minotaur
		
		#region BogMonster
		BogMonster.MonsterName = "Bog Monster";
		BogMonster.MonsterAbilityDescription = string.Empty;
		BogMonster.MonsterObject = Resources.Load("Enemies/BogMonster/BogMonster", typeof(GameObject)) as GameObject;
		BogMonster.MonsterTexture = Resources.Load("Enemies/BogMonster/BogMonster", typeof(Texture)) as Texture;
		// Ruins only; ID 41.
		BogMonster.MonsterLocation = new String[] { "Ruins"};
		BogMonster.BloodType = "Blood";

		BogMonster.iBaseHP = 400;
		BogMonster.MainAttack = "Slam";
		BogMonster.iBaseDamage = 40;
		BogMonster.iBaseAttackRate = 5;
		BogMonster.iArmor = 10;
		BogMonster.fXOffset = -0.005f;
		BogMonster.fBonusHeight = 0.015f;

		BogMonster.iMonsterID = MonsterID;
		MonsterList.Add(BogMonster);
		MonsterID++;
		#endregion BogMonster
		
		#region Zombie
		// Shown as 'Undead', while the field and the asset folder are named Zombie.
		Zombie.MonsterName = "Undead";
		Zombie.MonsterAbilityDescription = string.Empty;
		Zombie.MonsterObject = Resources.Load("Enemies/Zombie/Zombie", typeof(GameObject)) as GameObject;
		Zombie.MonsterTexture = Resources.Load("Enemies/Zombie/Zombie", typeof(Texture)) as Texture;
		// Ruins only; ID 42.
		Zombie.MonsterLocation = new String[] { "Ruins"};
		Zombie.BloodType = "Slime";

		Zombie.iBaseHP = 400;
		Zombie.MainAttack = "Bite";
		Zombie.iBaseDamage = 40;
		Zombie.iBaseAttackRate = 5;
		Zombie.iArmor = 10;
		Zombie.fXOffset = -0.005f;
		Zombie.fBonusHeight = -0.02f;
		Zombie.iMonsterID = MonsterID;
		MonsterList.Add(Zombie);
		MonsterID++;
		#endregion Zombie
		
		#region Mummy
		Mummy.MonsterName = "Mummy";
		Mummy.MonsterAbilityDescription = string.Empty;
		Mummy.MonsterObject = Resources.Load("Enemies/Mummy/Mummy", typeof(GameObject)) as GameObject;
		Mummy.MonsterTexture = Resources.Load("Enemies/Mummy/Mummy", typeof(Texture)) as Texture;
		// Outlands only; ID 43.
		Mummy.MonsterLocation = new String[] { "Outlands"};
		Mummy.BloodType = "Splinters";

		Mummy.iBaseHP = 400;
		Mummy.MainAttack = "Strike";
		Mummy.iBaseDamage = 40;
		Mummy.iBaseAttackRate = 5;
		Mummy.iArmor = 10;
		Mummy.fBonusHeight = -0.01f;
		Mummy.iMonsterID = MonsterID;
		MonsterList.Add(Mummy);
		MonsterID++;
		#endregion Mummy

		#region TrollArcher
		TrollArcher.MonsterName = "Troll Archer";
		TrollArcher.MonsterAbilityDescription = string.Empty;
		TrollArcher.MonsterObject = Resources.Load("Enemies/TrollArcher/TrollArcher", typeof(GameObject)) as GameObject;
		TrollArcher.MonsterTexture = Resources.Load("Enemies/TrollArcher/TrollArcher", typeof(Texture)) as Texture;
		// Every zone, like the Troll Warrior, so it also appears in all six pools; ID 44.
		TrollArcher.MonsterLocation = new String[] { "Farmlands", "Ruins", "Castle", "Pass", "Outlands", "Forge" };
		TrollArcher.BloodType = "Blood";

		TrollArcher.iBaseHP = 400;
		TrollArcher.MainAttack = "GreenArrow";
		TrollArcher.iBaseDamage = 40;
		TrollArcher.iBaseAttackRate = 5;
		TrollArcher.iArmor = 10;


		TrollArcher.iMonsterID = MonsterID;
		MonsterList.Add(TrollArcher);
		MonsterID++;
		#endregion TrollArcher
		
		#region FireElemental
		FireElemental.MonsterName = "Fire Elemental";
		FireElemental.MonsterAbilityDescription = string.Empty;
		FireElemental.MonsterObject = Resources.Load("Enemies/FireElemental/FireElemental", typeof(GameObject)) as GameObject;
		FireElemental.MonsterTexture = Resources.Load("Enemies/FireElemental/FireElemental", typeof(Texture)) as Texture;
		// Forge only; ID 45.
		FireElemental.MonsterLocation = new String[] { "Forge"};
		FireElemental.BloodType = "Fire";

		FireElemental.iBaseHP = 400;
		FireElemental.MainAttack = "FireSpit";
		FireElemental.iBaseDamage = 40;
		FireElemental.iBaseAttackRate = 5;
		FireElemental.iArmor = 10;
		FireElemental.fBonusHeight = 0.02f;

		FireElemental.iMonsterID = MonsterID;
		FireElemental.iRarity = 1;
		MonsterList.Add(FireElemental);
		MonsterID++;
		#endregion FireElemental
		
		#region IceGolem
		// Shown as 'Ice Elemental', while its assets load from the IceGolem folder.
		IceGolem.MonsterName = "Ice Elemental";
		IceGolem.MonsterAbilityDescription = string.Empty;
		IceGolem.MonsterObject = Resources.Load("Enemies/IceGolem/IceGolem", typeof(GameObject)) as GameObject;
		IceGolem.MonsterTexture = Resources.Load("Enemies/IceGolem/IceGolem", typeof(Texture)) as Texture;
		// Pass only; ID 46.
		IceGolem.MonsterLocation = new String[] { "Pass"};
		IceGolem.BloodType = "Ice";

		IceGolem.iBaseHP = 400;
		IceGolem.MainAttack = "IceArrow";
		IceGolem.iBaseDamage = 40;
		IceGolem.iBaseAttackRate = 5;
		IceGolem.iArmor = 10;
		IceGolem.fXOffset = -0.01f;
		IceGolem.fBonusHeight = 0.02f;

		IceGolem.iMonsterID = MonsterID;
		IceGolem.iRarity = 1;
		MonsterList.Add(IceGolem);
		MonsterID++;
		#endregion IceGolem
		
		#region LichCaster
		// Shown as 'Acolyte Lich', while its assets load from the LichCaster folder.
		LichCaster.MonsterName = "Acolyte Lich";
		LichCaster.MonsterAbilityDescription = string.Empty;
		LichCaster.MonsterObject = Resources.Load("Enemies/LichCaster/LichCaster", typeof(GameObject)) as GameObject;
		LichCaster.MonsterTexture = Resources.Load("Enemies/LichCaster/LichCaster", typeof(Texture)) as Texture;
		// Pass only; ID 47.
		LichCaster.MonsterLocation = new String[] { "Pass"};
		LichCaster.BloodType = "Ice";

		LichCaster.iBaseHP = 400;
		LichCaster.MainAttack = "BlueCurse";
		LichCaster.iBaseDamage = 40;
		LichCaster.iBaseAttackRate = 5;
		LichCaster.iArmor = 10;

		LichCaster.iMonsterID = MonsterID;
		MonsterList.Add(LichCaster);
		MonsterID++;
		#endregion LichCaster
		
		#region FrostLegion
		FrostLegion.MonsterName = "Frost Legion";
		FrostLegion.MonsterAbilityDescription = string.Empty;
		FrostLegion.MonsterObject = Resources.Load("Enemies/FrostLegion/FrostLegion", typeof(GameObject)) as GameObject;
		FrostLegion.MonsterTexture = Resources.Load("Enemies/FrostLegion/FrostLegion", typeof(Texture)) as Texture;
		// Pass only; ID 48.
		FrostLegion.MonsterLocation = new String[] { "Pass"};
		FrostLegion.BloodType = "Blood";

		FrostLegion.iBaseHP = 400;
		FrostLegion.MainAttack = "Slice";
		FrostLegion.iBaseDamage = 40;
		FrostLegion.iBaseAttackRate = 5;
		FrostLegion.iArmor = 10;
		FrostLegion.fXOffset = 0.01f;
		FrostLegion.iMonsterID = MonsterID;
		MonsterList.Add(FrostLegion);
		MonsterID++;
		#endregion FrostLegion
		
		#region WhiteWalker
		// Shown as 'Frostwall General', while the field and the asset folder are named
		// WhiteWalker.
		WhiteWalker.MonsterName = "Frostwall General";
		WhiteWalker.MonsterAbilityDescription = string.Empty;
		WhiteWalker.MonsterObject = Resources.Load("Enemies/WhiteWalker/WhiteWalker", typeof(GameObject)) as GameObject;
		WhiteWalker.MonsterTexture = Resources.Load("Enemies/WhiteWalker/WhiteWalker", typeof(Texture)) as Texture;
		// Pass only; ID 49.
		WhiteWalker.MonsterLocation = new String[] { "Pass"};
		WhiteWalker.BloodType = "Blood";

		WhiteWalker.iBaseHP = 400;
		WhiteWalker.MainAttack = "Slice";
		WhiteWalker.iBaseDamage = 40;
		WhiteWalker.iBaseAttackRate = 5;
		WhiteWalker.iArmor = 10;
		WhiteWalker.fBonusHeight = 0.04f;

		WhiteWalker.iMonsterID = MonsterID;
		WhiteWalker.iRarity = 1;
		MonsterList.Add(WhiteWalker);
		MonsterID++;
		#endregion WhiteWalker
		
		#region SatanicFury
		SatanicFury.MonsterName = "Satanic Fury";
		SatanicFury.MonsterAbilityDescription = string.Empty;
		SatanicFury.MonsterObject = Resources.Load("Enemies/SatanicFury/SatanicFury", typeof(GameObject)) as GameObject;
		SatanicFury.MonsterTexture = Resources.Load("Enemies/SatanicFury/SatanicFury", typeof(Texture)) as Texture;
		// Forge only; ID 50.
		SatanicFury.MonsterLocation = new String[] { "Forge"};
		SatanicFury.BloodType = "Blood";

		SatanicFury.iBaseHP = 400;
		SatanicFury.MainAttack = "RedCurse";
		SatanicFury.iBaseDamage = 40;
		SatanicFury.iBaseAttackRate = 5;
		SatanicFury.iArmor = 10;
		SatanicFury.fBonusHeight = 0.01f;

		SatanicFury.iMonsterID = MonsterID;
		MonsterList.Add(SatanicFury);
		MonsterID++;
		#endregion SatanicFury
		
		#region DustDevil
		DustDevil.MonsterName = "Dust Devil";
		DustDevil.MonsterAbilityDescription = string.Empty;
		DustDevil.MonsterObject = Resources.Load("Enemies/DustDevil/DustDevil", typeof(GameObject)) as GameObject;
		DustDevil.MonsterTexture = Resources.Load("Enemies/DustDevil/DustDevil", typeof(Texture)) as Texture;
		// Outlands only; ID 51.
		DustDevil.MonsterLocation = new String[] { "Outlands"};
		DustDevil.BloodType = "Splinters";

		DustDevil.iBaseHP = 400;
		DustDevil.MainAttack = "Slam";
		DustDevil.iBaseDamage = 40;
		DustDevil.iBaseAttackRate = 5;
		DustDevil.iArmor = 10;
		DustDevil.fBonusHeight = 0.01f;
		DustDevil.iMonsterID = MonsterID;
		DustDevil.iRarity = 1;
		MonsterList.Add(DustDevil);
		MonsterID++;
		#endregion DustDevil
		
		#region TwistedDjinn
		// Shown as 'Corrupted Djinn', while its assets load from the TwistedDjinn folder.
		TwistedDjinn.MonsterName = "Corrupted Djinn";
		TwistedDjinn.MonsterAbilityDescription = string.Empty;
		TwistedDjinn.MonsterObject = Resources.Load("Enemies/TwistedDjinn/TwistedDjinn", typeof(GameObject)) as GameObject;
		TwistedDjinn.MonsterTexture = Resources.Load("Enemies/TwistedDjinn/TwistedDjinn", typeof(Texture)) as Texture;
		// Outlands only; ID 52.
		TwistedDjinn.MonsterLocation = new String[] { "Outlands"};
		TwistedDjinn.BloodType = "Etherial";

		TwistedDjinn.iBaseHP = 400;
		TwistedDjinn.MainAttack = "Curse";
		TwistedDjinn.iBaseDamage = 40;
		TwistedDjinn.iBaseAttackRate = 5;
		TwistedDjinn.iArmor = 10;
		TwistedDjinn.fBonusHeight = 0.01f;
		TwistedDjinn.iMonsterID = MonsterID;
		MonsterList.Add(TwistedDjinn);
		MonsterID++;
		#endregion TwistedDjinn
		
		#region TwistedNephilim
		TwistedNephilim.MonsterName = "Twisted Nephilim";
		TwistedNephilim.MonsterAbilityDescription = string.Empty;
		TwistedNephilim.MonsterObject = Resources.Load("Enemies/TwistedNephilim/TwistedNephilim", typeof(GameObject)) as GameObject;
		TwistedNephilim.MonsterTexture = Resources.Load("Enemies/TwistedNephilim/TwistedNephilim", typeof(Texture)) as Texture;
		// Castle only; ID 53.
		TwistedNephilim.MonsterLocation = new String[] { "Castle"};
		TwistedNephilim.BloodType = "Blood";

		TwistedNephilim.iBaseHP = 400;
		TwistedNephilim.MainAttack = "Strike";
		TwistedNephilim.iBaseDamage = 40;
		TwistedNephilim.iBaseAttackRate = 5;
		TwistedNephilim.iArmor = 10;
		TwistedNephilim.fXOffset = 0.01f;
		TwistedNephilim.iMonsterID = MonsterID;
		MonsterList.Add(TwistedNephilim);
		MonsterID++;
		#endregion TwistedNephilim
		
		#region ForestDryad
		ForestDryad.MonsterName = "Forest Dryad";
		ForestDryad.MonsterAbilityDescription = string.Empty;
		ForestDryad.MonsterObject = Resources.Load("Enemies/ForestDryad/ForestDryad", typeof(GameObject)) as GameObject;
		ForestDryad.MonsterTexture = Resources.Load("Enemies/ForestDryad/ForestDryad", typeof(Texture)) as Texture;
		// Ruins only; ID 54.
		ForestDryad.MonsterLocation = new String[] { "Ruins"};
		ForestDryad.BloodType = "Blood";

		ForestDryad.iBaseHP = 400;
		ForestDryad.MainAttack = "Curse";
		ForestDryad.iBaseDamage = 40;
		ForestDryad.iBaseAttackRate = 5;
		ForestDryad.iArmor = 10;
		ForestDryad.fXOffset = -0.005f;
		ForestDryad.iMonsterID = MonsterID;
		MonsterList.Add(ForestDryad);
		MonsterID++;
		#endregion ForestDryad
		
		#region WitchDoctor
		WitchDoctor.MonsterName = "Witch Doctor";
		WitchDoctor.MonsterAbilityDescription = string.Empty;
		WitchDoctor.MonsterObject = Resources.Load("Enemies/WitchDoctor/WitchDoctor", typeof(GameObject)) as GameObject;
		WitchDoctor.MonsterTexture = Resources.Load("Enemies/WitchDoctor/WitchDoctor", typeof(Texture)) as Texture;
		// Ruins only; ID 55.
		WitchDoctor.MonsterLocation = new String[] { "Ruins"};
		WitchDoctor.BloodType = "Blood";

		WitchDoctor.iBaseHP = 400;
		WitchDoctor.MainAttack = "Curse";
		WitchDoctor.iBaseDamage = 40;
		WitchDoctor.iBaseAttackRate = 5;
		WitchDoctor.iArmor = 10;
		WitchDoctor.iMonsterID = MonsterID;
		MonsterList.Add(WitchDoctor);
		MonsterID++;
		#endregion WitchDoctor
		
		#region JadeGargoyle
		JadeGargoyle.MonsterName = "Jade Gargoyle";
		JadeGargoyle.MonsterAbilityDescription = string.Empty;
		JadeGargoyle.MonsterObject = Resources.Load("Enemies/JadeGargoyle/JadeGargoyle", typeof(GameObject)) as GameObject;
		JadeGargoyle.MonsterTexture = Resources.Load("Enemies/JadeGargoyle/JadeGargoyle", typeof(Texture)) as Texture;
		// Castle only; ID 56.
		JadeGargoyle.MonsterLocation = new String[] { "Castle"};
		// 'Stone' is used by no other block. Like every BloodType it is stored here without any
		// check.
		JadeGargoyle.BloodType = "Stone";

		JadeGargoyle.iBaseHP = 400;
		JadeGargoyle.MainAttack = "Scratch";
		JadeGargoyle.iBaseDamage = 40;
		JadeGargoyle.iBaseAttackRate = 5;
		JadeGargoyle.iArmor = 10;
		JadeGargoyle.iMonsterID = MonsterID;
		MonsterList.Add(JadeGargoyle);
		MonsterID++;
		#endregion JadeGargoyle
		
		#region TigerWasp
		TigerWasp.MonsterName = "Tiger Wasp";
		TigerWasp.MonsterAbilityDescription = string.Empty;
		TigerWasp.MonsterObject = Resources.Load("Enemies/TigerWasp/TigerWasp", typeof(GameObject)) as GameObject;
		TigerWasp.MonsterTexture = Resources.Load("Enemies/TigerWasp/TigerWasp", typeof(Texture)) as Texture;
		// Farmlands and Outlands; ID 57.
		TigerWasp.MonsterLocation = new String[] { "Farmlands", "Outlands"};
		TigerWasp.BloodType = "Slime";

		TigerWasp.iBaseHP = 400;
		TigerWasp.MainAttack = "Strike";
		TigerWasp.iBaseDamage = 40;
		TigerWasp.iBaseAttackRate = 5;
		TigerWasp.iArmor = 10;
		TigerWasp.iMonsterID = MonsterID;
		MonsterList.Add(TigerWasp);
		MonsterID++;
		#endregion TigerWasp
		
		#region BloatedCorpse
		//Offset x = 0.005, y = 0.01
		BloatedCorpse.MonsterName = "Bloated Corpse";
		BloatedCorpse.MonsterAbilityDescription = string.Empty;
		BloatedCorpse.MonsterObject = Resources.Load("Enemies/BloatedCorpse/BloatedCorpse", typeof(GameObject)) as GameObject;
		BloatedCorpse.MonsterTexture = Resources.Load("Enemies/BloatedCorpse/BloatedCorpse", typeof(Texture)) as Texture;
		// Ruins only; ID 58.
		BloatedCorpse.MonsterLocation = new String[] { "Ruins"};
		BloatedCorpse.BloodType = "Slime";

		BloatedCorpse.iBaseHP = 400;
		BloatedCorpse.MainAttack = "Spit";
		BloatedCorpse.iBaseDamage = 40;
		BloatedCorpse.iBaseAttackRate = 5;
		BloatedCorpse.iArmor = 10;
		BloatedCorpse.fXOffset = 0.005f;
		BloatedCorpse.fBonusHeight = 0.01f;
		BloatedCorpse.iMonsterID = MonsterID;
		BloatedCorpse.iRarity = 1;
		MonsterList.Add(BloatedCorpse);
		MonsterID++;
		#endregion BloatedCorpse
		
		#region HarpyStriker
		HarpyStriker.MonsterName = "Harpy Striker";
		HarpyStriker.MonsterAbilityDescription = string.Empty;
		HarpyStriker.MonsterObject = Resources.Load("Enemies/HarpyStriker/HarpyStriker", typeof(GameObject)) as GameObject;
		HarpyStriker.MonsterTexture = Resources.Load("Enemies/HarpyStriker/HarpyStriker", typeof(Texture)) as Texture;
		// Outlands only; ID 59.
		HarpyStriker.MonsterLocation = new String[] { "Outlands"};
		HarpyStriker.BloodType = "Blood";

		HarpyStriker.iBaseHP = 400;
		HarpyStriker.MainAttack = "Strike";
		HarpyStriker.iBaseDamage = 40;
		HarpyStriker.iBaseAttackRate = 5;
		HarpyStriker.iArmor = 10;

		HarpyStriker.iMonsterID = MonsterID;
		MonsterList.Add(HarpyStriker);
		MonsterID++;
		#endregion HarpyStriker
		
		#region SkeletonChampion
		SkeletonChampion.MonsterName = "Skeleton Champion";
		SkeletonChampion.MonsterAbilityDescription = string.Empty;
		SkeletonChampion.MonsterObject = Resources.Load("Enemies/SkeletonChampion/SkeletonChampion", typeof(GameObject)) as GameObject;
		SkeletonChampion.MonsterTexture = Resources.Load("Enemies/SkeletonChampion/SkeletonChampion", typeof(Texture)) as Texture;
		// Outlands and Forge; ID 60.
		SkeletonChampion.MonsterLocation = new String[] { "Outlands", "Forge"};
		SkeletonChampion.BloodType = "Splinters";

		SkeletonChampion.iBaseHP = 400;
		SkeletonChampion.MainAttack = "Slice";
		SkeletonChampion.iBaseDamage = 40;
		SkeletonChampion.iBaseAttackRate = 5;
		SkeletonChampion.iArmor = 10;

		SkeletonChampion.iMonsterID = MonsterID;
		MonsterList.Add(SkeletonChampion);
		MonsterID++;
		#endregion SkeletonChampion
		
		#region Pheonix
		Pheonix.MonsterName = "Ash Pheonix";
		Pheonix.MonsterAbilityDescription = string.Empty;
		Pheonix.MonsterObject = Resources.Load("Enemies/Pheonix/Pheonix", typeof(GameObject)) as GameObject;
		Pheonix.MonsterTexture = Resources.Load("Enemies/Pheonix/Pheonix", typeof(Texture)) as Texture;
		// Forge only; ID 61.
		Pheonix.MonsterLocation = new String[] { "Forge"};
		Pheonix.BloodType = "Fire";

		Pheonix.iBaseHP = 400;
		Pheonix.MainAttack = "FireSpit";
		Pheonix.iBaseDamage = 40;
		Pheonix.iBaseAttackRate = 5;
		Pheonix.iArmor = 10;
		Pheonix.fBonusHeight = 0.01f;

		Pheonix.iMonsterID = MonsterID;
		Pheonix.iRarity = 1;
		MonsterList.Add(Pheonix);
		MonsterID++;
		#endregion Pheonix
		
		#region SunHydra
		SunHydra.MonsterName = "Sun Hydra";
		SunHydra.MonsterAbilityDescription = string.Empty;
		SunHydra.MonsterObject = Resources.Load("Enemies/SunHydra/SunHydra", typeof(GameObject)) as GameObject;
		SunHydra.MonsterTexture = Resources.Load("Enemies/SunHydra/SunHydra", typeof(Texture)) as Texture;
		// Outlands and Forge; ID 62.
		SunHydra.MonsterLocation = new String[] { "Outlands", "Forge"};
		SunHydra.BloodType = "Blood";

		SunHydra.iBaseHP = 400;
		SunHydra.MainAttack = "Strike";
		SunHydra.iBaseDamage = 40;
		SunHydra.iBaseAttackRate = 5;
		SunHydra.iArmor = 10;
		SunHydra.fXOffset = -0.03f;
		SunHydra.fBonusHeight = 0.04f;
		SunHydra.iMonsterID = MonsterID;
		SunHydra.iRarity = 1;
		MonsterList.Add(SunHydra);
		MonsterID++;
		#endregion SunHydra

		#region SnowLeopard
		SnowLeopard.MonsterName = "Snow Leopard";
		SnowLeopard.MonsterAbilityDescription = string.Empty;
		SnowLeopard.MonsterObject = Resources.Load("Enemies/SnowLeopard/SnowLeopard", typeof(GameObject)) as GameObject;
		SnowLeopard.MonsterTexture = Resources.Load("Enemies/SnowLeopard/SnowLeopard", typeof(Texture)) as Texture;
		// Pass only; ID 63.
		SnowLeopard.MonsterLocation = new String[] { "Pass"};
		SnowLeopard.BloodType = "Blood";

		SnowLeopard.iBaseHP = 400;
		SnowLeopard.MainAttack = "Bite";
		SnowLeopard.iBaseDamage = 40;
		SnowLeopard.iBaseAttackRate = 5;
		SnowLeopard.iArmor = 10;
		SnowLeopard.fBonusHeight = -0.02f;
		SnowLeopard.iMonsterID = MonsterID;
		MonsterList.Add(SnowLeopard);
		MonsterID++;
		#endregion SnowLeopard
		
		#region HarvestBat
		//Offset y = -0.01, x = 0.01
		HarvestBat.MonsterName = "Harvest Bat";
		HarvestBat.MonsterAbilityDescription = string.Empty;
		HarvestBat.MonsterObject = Resources.Load("Enemies/HarvestBat/HarvestBat", typeof(GameObject)) as GameObject;
		HarvestBat.MonsterTexture = Resources.Load("Enemies/HarvestBat/HarvestBat", typeof(Texture)) as Texture;
		// Farmlands, Castle and Forge: two entries in each of three pools; ID 64.
		HarvestBat.MonsterLocation = new String[] { "Farmlands", "Castle", "Forge"};
		HarvestBat.BloodType = "Blood";

		HarvestBat.iBaseHP = 400;
		HarvestBat.MainAttack = "Bite";
		HarvestBat.iBaseDamage = 40;
		HarvestBat.iBaseAttackRate = 5;
		HarvestBat.iArmor = 10;
		HarvestBat.fXOffset = 0.01f;
		HarvestBat.fBonusHeight = -0.01f;

		HarvestBat.iMonsterID = MonsterID;
		MonsterList.Add(HarvestBat);
		MonsterID++;
		#endregion HarvestBat
		
		#region BabySlime
		//Offset y = -0.05
		BabySlime.MonsterName = "Baby Slime";
		BabySlime.MonsterAbilityDescription = string.Empty;
		BabySlime.MonsterObject = Resources.Load("Enemies/BabySlime/BabySlime", typeof(GameObject)) as GameObject;
		BabySlime.MonsterTexture = Resources.Load("Enemies/BabySlime/BabySlime", typeof(Texture)) as Texture;
		// Farmlands only; ID 65.
		BabySlime.MonsterLocation = new String[] { "Farmlands"};
		// 'SlimeTeal' is used only by this block, and 'SlimeOrange' only by the Killer Slime; both
		// are kept verbatim.
		BabySlime.BloodType = "SlimeTeal";

		BabySlime.iBaseHP = 400;
		BabySlime.MainAttack = "MiniSpit";
		BabySlime.iBaseDamage = 40;
		BabySlime.iBaseAttackRate = 5;
		BabySlime.iArmor = 10;
		BabySlime.fBonusHeight = -0.05f;
		BabySlime.iMonsterID = MonsterID;
		BabySlime.iRarity = 1;
		MonsterList.Add(BabySlime);
		MonsterID++;
		#endregion BabySlime
		
		#region DesertGnoll
		DesertGnoll.MonsterName = "Desert Gnoll";
		DesertGnoll.MonsterAbilityDescription = string.Empty;
		DesertGnoll.MonsterObject = Resources.Load("Enemies/DesertGnoll/DesertGnoll", typeof(GameObject)) as GameObject;
		DesertGnoll.MonsterTexture = Resources.Load("Enemies/DesertGnoll/DesertGnoll", typeof(Texture)) as Texture;
		// Outlands only; ID 66.
		DesertGnoll.MonsterLocation = new String[] { "Outlands"};
		DesertGnoll.BloodType = "Blood";

		DesertGnoll.iBaseHP = 400;
		DesertGnoll.MainAttack = "Strike";
		DesertGnoll.iBaseDamage = 40;
		DesertGnoll.iBaseAttackRate = 5;
		DesertGnoll.iArmor = 10;

		DesertGnoll.iMonsterID = MonsterID;
		MonsterList.Add(DesertGnoll);
		MonsterID++;
		#endregion DesertGnoll
		
		#region KillerSlime
		//Offset y = 0.06
		KillerSlime.MonsterName = "Killer Slime";
		KillerSlime.MonsterAbilityDescription = string.Empty;
		KillerSlime.MonsterObject = Resources.Load("Enemies/KillerSlime/KillerSlime", typeof(GameObject)) as GameObject;
		KillerSlime.MonsterTexture = Resources.Load("Enemies/KillerSlime/KillerSlime", typeof(Texture)) as Texture;
		// Forge only; ID 67.
		KillerSlime.MonsterLocation = new String[] { "Forge"};
		KillerSlime.BloodType = "SlimeOrange";

		
		KillerSlime.iBaseHP = 400;
		KillerSlime.MainAttack = "OrangeSpit";
		KillerSlime.iBaseDamage = 40;
		KillerSlime.iBaseAttackRate = 5;
		KillerSlime.iArmor = 10;
		KillerSlime.fXOffset = -0.02f;
		KillerSlime.fBonusHeight = 0.06f;
		KillerSlime.iMonsterID = MonsterID;
		KillerSlime.iRarity = 1;
		MonsterList.Add(KillerSlime);
		MonsterID++;
		#endregion KillerSlime
		
		#region EmberGiant
		EmberGiant.MonsterName = "Ember Giant";
		EmberGiant.MonsterAbilityDescription = string.Empty;
		EmberGiant.MonsterObject = Resources.Load("Enemies/EmberGiant/EmberGiant", typeof(GameObject)) as GameObject;
		EmberGiant.MonsterTexture = Resources.Load("Enemies/EmberGiant/EmberGiant", typeof(Texture)) as Texture;
		// Forge only; ID 68.
		EmberGiant.MonsterLocation = new String[] { "Forge"};
		EmberGiant.BloodType = "Fire";

		EmberGiant.iBaseHP = 400;
		EmberGiant.MainAttack = "Strike";
		EmberGiant.iBaseDamage = 40;
		EmberGiant.iBaseAttackRate = 5;
		EmberGiant.iArmor = 10;
		EmberGiant.fBonusHeight = 0.07f;
		EmberGiant.iMonsterID = MonsterID;
		MonsterList.Add(EmberGiant);
		MonsterID++;
		#endregion EmberGiant
		
		#region WinterGiant
		// The region label reads WinterGiant and the display name is 'Winter Giant', but the field
		// and the asset folder are WinterTitan.
		WinterTitan.MonsterName = "Winter Giant";
		WinterTitan.MonsterAbilityDescription = string.Empty;
		WinterTitan.MonsterObject = Resources.Load("Enemies/WinterTitan/WinterTitan", typeof(GameObject)) as GameObject;
		WinterTitan.MonsterTexture = Resources.Load("Enemies/WinterTitan/WinterTitan", typeof(Texture)) as Texture;
		// Pass only; ID 69.
		WinterTitan.MonsterLocation = new String[] { "Pass"};
		WinterTitan.BloodType = "Ice";

		WinterTitan.iBaseHP = 400;
		WinterTitan.MainAttack = "Slice";
		WinterTitan.iBaseDamage = 40;
		WinterTitan.iBaseAttackRate = 5;
		WinterTitan.iArmor = 10;
		WinterTitan.fXOffset = 0.015f;
		WinterTitan.fBonusHeight = 0.07f;
		WinterTitan.iMonsterID = MonsterID;
		MonsterList.Add(WinterTitan);
		MonsterID++;
		#endregion WinterGiant
		
		#region FrogShaman
		FrogShaman.MonsterName = "Frog Shaman";
		FrogShaman.MonsterAbilityDescription = string.Empty;
		FrogShaman.MonsterObject = Resources.Load("Enemies/FrogShaman/FrogShaman", typeof(GameObject)) as GameObject;
		FrogShaman.MonsterTexture = Resources.Load("Enemies/FrogShaman/FrogShaman", typeof(Texture)) as Texture;
		// Ruins only; ID 70.
		FrogShaman.MonsterLocation = new String[] { "Ruins"};
		FrogShaman.BloodType = "Slime";

		FrogShaman.iBaseHP = 400;
		FrogShaman.MainAttack = "Curse";
		FrogShaman.iBaseDamage = 40;
		FrogShaman.iBaseAttackRate = 5;
		FrogShaman.iArmor = 10;
		FrogShaman.fXOffset = 0.005f;
		FrogShaman.fBonusHeight = -0.02f;
		FrogShaman.iMonsterID = MonsterID;
		MonsterList.Add(FrogShaman);
		MonsterID++;
		#endregion FrogShaman

		#region LunarMoth
		// Shown as 'Bluecoast Moth', while its assets load from the LunarMoth folder.
		LunarMoth.MonsterName = "Bluecoast Moth";
		LunarMoth.MonsterAbilityDescription = string.Empty;
		LunarMoth.MonsterObject = Resources.Load("Enemies/LunarMoth/LunarMoth", typeof(GameObject)) as GameObject;
		LunarMoth.MonsterTexture = Resources.Load("Enemies/LunarMoth/LunarMoth", typeof(Texture)) as Texture;
		// Castle only; ID 71.
		LunarMoth.MonsterLocation = new String[] { "Castle"};
		LunarMoth.BloodType = "Etherial";

		LunarMoth.iBaseHP = 400;
		LunarMoth.MainAttack = "PurpleCurse";
		LunarMoth.iBaseDamage = 40;
		LunarMoth.iBaseAttackRate = 5;
		LunarMoth.iArmor = 10;
		LunarMoth.fXOffset = -0.01f;
		LunarMoth.fBonusHeight = 0.02f;
		LunarMoth.iMonsterID = MonsterID;
		MonsterList.Add(LunarMoth);
		MonsterID++;
		#endregion LunarMoth
		
		#region GrizzlyChief
		// Filled inside a region labelled GrizzlyChief, though the field and the asset folder are
		// BearChieftain.
		BearChieftain.MonsterName = "Bear Chieftain";
		BearChieftain.MonsterAbilityDescription = string.Empty;
		BearChieftain.MonsterObject = Resources.Load("Enemies/BearChieftain/BearChieftain", typeof(GameObject)) as GameObject;
		BearChieftain.MonsterTexture = Resources.Load("Enemies/BearChieftain/BearChieftain", typeof(Texture)) as Texture;
		// Pass only; ID 72.
		BearChieftain.MonsterLocation = new String[] { "Pass"};
		BearChieftain.BloodType = "Blood";

		BearChieftain.iBaseHP = 400;
		BearChieftain.MainAttack = "Scratch";
		BearChieftain.iBaseDamage = 40;
		BearChieftain.iBaseAttackRate = 5;
		BearChieftain.iArmor = 10;
		BearChieftain.fBonusHeight = 0.02f;
		BearChieftain.iMonsterID = MonsterID;
		BearChieftain.iRarity = 1;
		MonsterList.Add(BearChieftain);
		MonsterID++;
		#endregion GrizzlyChief
		
		#region MountainOgre
		MountainOgre.MonsterName = "Mountain Ogre";
		MountainOgre.MonsterAbilityDescription = string.Empty;
		MountainOgre.MonsterObject = Resources.Load("Enemies/MountainOgre/MountainOgre", typeof(GameObject)) as GameObject;
		MountainOgre.MonsterTexture = Resources.Load("Enemies/MountainOgre/MountainOgre", typeof(Texture)) as Texture;
		// Pass only; ID 73.
		MountainOgre.MonsterLocation = new String[] { "Pass"};
		MountainOgre.BloodType = "Blood";

		MountainOgre.iBaseHP = 400;
		MountainOgre.MainAttack = "Slam";
		MountainOgre.iBaseDamage = 40;
		MountainOgre.iBaseAttackRate = 5;
		MountainOgre.iArmor = 10;
		MountainOgre.fBonusHeight = 0.01f;
		MountainOgre.iMonsterID = MonsterID;
		MountainOgre.iRarity = 1;
		MonsterList.Add(MountainOgre);
		MonsterID++;
		#endregion MountainOgre
		
		#region WillOWisp
		WillOWisp.MonsterName = "Will O Wisp";
		WillOWisp.MonsterAbilityDescription = string.Empty;
		WillOWisp.MonsterObject = Resources.Load("Enemies/WillOWisp/WillOWisp", typeof(GameObject)) as GameObject;
		WillOWisp.MonsterTexture = Resources.Load("Enemies/WillOWisp/WillOWisp", typeof(Texture)) as Texture;
		// Farmlands and Castle; ID 74.
		WillOWisp.MonsterLocation = new String[] { "Farmlands", "Castle"};
		WillOWisp.BloodType = "Etherial";

		WillOWisp.iBaseHP = 400;
		WillOWisp.MainAttack = "BlueCurse";
		WillOWisp.iBaseDamage = 40;
		WillOWisp.iBaseAttackRate = 5;
		WillOWisp.iArmor = 10;
		WillOWisp.fBonusHeight = -0.01f;
		WillOWisp.iMonsterID = MonsterID;
		WillOWisp.iRarity = 1;
		MonsterList.Add(WillOWisp);
		MonsterID++;
		#endregion WillOWisp
		
		#region TowerGuard
		TowerGuard.MonsterName = "Tower Guard";
		TowerGuard.MonsterAbilityDescription = string.Empty;
		TowerGuard.MonsterObject = Resources.Load("Enemies/TowerGuard/TowerGuard", typeof(GameObject)) as GameObject;
		TowerGuard.MonsterTexture = Resources.Load("Enemies/TowerGuard/TowerGuard", typeof(Texture)) as Texture;
		// Castle, Pass and Forge; ID 75.
		TowerGuard.MonsterLocation = new String[] { "Castle", "Pass", "Forge"};
		TowerGuard.BloodType = "Blood";

		TowerGuard.iBaseHP = 400;
		TowerGuard.MainAttack = "Slam";
		TowerGuard.iBaseDamage = 40;
		TowerGuard.iBaseAttackRate = 5;
		TowerGuard.iArmor = 10;
		TowerGuard.fXOffset = 0.01f;
		TowerGuard.fBonusHeight = 0.05f;
		TowerGuard.iMonsterID = MonsterID;
		TowerGuard.iRarity = 1;
		MonsterList.Add(TowerGuard);
		MonsterID++;
		#endregion TowerGuard
		
		#region RhinoCavalry
		RhinoCavalry.MonsterName = "Rhino Cavalry";
		RhinoCavalry.MonsterAbilityDescription = string.Empty;
		RhinoCavalry.MonsterObject = Resources.Load("Enemies/RhinoCavalry/RhinoCavalry", typeof(GameObject)) as GameObject;
		RhinoCavalry.MonsterTexture = Resources.Load("Enemies/RhinoCavalry/RhinoCavalry", typeof(Texture)) as Texture;
		// Outlands and Forge; ID 76.
		RhinoCavalry.MonsterLocation = new String[] { "Outlands", "Forge"};
		RhinoCavalry.BloodType = "Blood";

		RhinoCavalry.iBaseHP = 400;
		RhinoCavalry.MainAttack = "Slam";
		RhinoCavalry.iBaseDamage = 40;
		RhinoCavalry.iBaseAttackRate = 5;
		RhinoCavalry.iArmor = 10;
		RhinoCavalry.fXOffset = 0.02f;
		RhinoCavalry.fBonusHeight = 0.05f;
		RhinoCavalry.iMonsterID = MonsterID;
		RhinoCavalry.iRarity = 1;
		MonsterList.Add(RhinoCavalry);
		MonsterID++;
		#endregion RhinoCavalry
		
		#region WildShade
		WildShade.MonsterName = "Wild Shade";
		WildShade.MonsterAbilityDescription = string.Empty;
		WildShade.MonsterObject = Resources.Load("Enemies/WildShade/WildShade", typeof(GameObject)) as GameObject;
		WildShade.MonsterTexture = Resources.Load("Enemies/WildShade/WildShade", typeof(Texture)) as Texture;
		// Castle only; ID 77, the last template that can enter a zone pool.
		WildShade.MonsterLocation = new String[] { "Castle"};
		WildShade.BloodType = "Splinters";

		WildShade.iBaseHP = 400;
		WildShade.MainAttack = "PurpleCurse";
		WildShade.iBaseDamage = 40;
		WildShade.iBaseAttackRate = 5;
		WildShade.iArmor = 10;
		WildShade.fXOffset = -0.005f;
		WildShade.fBonusHeight = 0.01f;
		WildShade.iMonsterID = MonsterID;
		WildShade.iRarity = 1;
		MonsterList.Add(WildShade);
		MonsterID++;
		#endregion WildShade

		#region DragonHatchling
		DragonHatchling.MonsterName = "Dragon Hatchling";
		DragonHatchling.MonsterAbilityDescription = string.Empty;
		DragonHatchling.MonsterObject = Resources.Load("Enemies/DragonHatchling/DragonHatchling", typeof(GameObject)) as GameObject;
		DragonHatchling.MonsterTexture = Resources.Load("Enemies/DragonHatchling/DragonHatchling", typeof(Texture)) as Texture;
		// 'Special' keeps the bosses out of the pools. GetMonster("Boss") gives this one in the
		// Farmlands scene; ID 78.
		DragonHatchling.MonsterLocation = new String[] { "Special"};
		DragonHatchling.BloodType = "Blood";

		// CalculateHP scales 600 to about 312 before level, up from about 208 for the 400 used by
		// regular monsters.
		DragonHatchling.iBaseHP = 600;
		DragonHatchling.MainAttack = "Scratch";
		// CalculateDamage starts from 50 × 0.2 = 10, compared with 8 for a base of 40.
		DragonHatchling.iBaseDamage = 50;
		DragonHatchling.iBaseAttackRate = 5;
		DragonHatchling.iArmor = 10;
		DragonHatchling.fBonusHeight = -0.04f;

		DragonHatchling.iMonsterID = MonsterID;
		MonsterList.Add(DragonHatchling);
		MonsterID++;
		#endregion DragonHatchling
		
		#region GreenDrake
		// Shown as 'Poison Drake'; it is the Ruins boss, ID 79.
		GreenDrake.MonsterName = "Poison Drake";
		GreenDrake.MonsterAbilityDescription = string.Empty;
		GreenDrake.MonsterObject = Resources.Load("Enemies/GreenDrake/GreenDrake", typeof(GameObject)) as GameObject;
		GreenDrake.MonsterTexture = Resources.Load("Enemies/GreenDrake/GreenDrake", typeof(Texture)) as Texture;
		GreenDrake.MonsterLocation = new String[] { "Special"};
		GreenDrake.BloodType = "Slime";

		// Scales to about 416 HP before level, with a damage start of 60 × 0.2 = 12.
		GreenDrake.iBaseHP = 800;
		GreenDrake.MainAttack = "Spit";
		GreenDrake.iBaseDamage = 60;
		GreenDrake.iBaseAttackRate = 5;
		GreenDrake.iArmor = 10;

		GreenDrake.iMonsterID = MonsterID;
		MonsterList.Add(GreenDrake);
		MonsterID++;
		#endregion GreenDrake
		
		#region CrystalDragon
		CrystalDragon.MonsterName = "Crystal Dragon";
		CrystalDragon.MonsterAbilityDescription = string.Empty;
		CrystalDragon.MonsterObject = Resources.Load("Enemies/CrystalDragon/CrystalDragon", typeof(GameObject)) as GameObject;
		CrystalDragon.MonsterTexture = Resources.Load("Enemies/CrystalDragon/CrystalDragon", typeof(Texture)) as Texture;
		CrystalDragon.MonsterLocation = new String[] { "Special"};
		CrystalDragon.BloodType = "Blood";

		// Castle boss, ID 80: about 520 scaled base HP and a damage start of 14.
		CrystalDragon.iBaseHP = 1000;
		CrystalDragon.MainAttack = "PurpleCurse";
		CrystalDragon.iBaseDamage = 70;
		CrystalDragon.iBaseAttackRate = 5;
		CrystalDragon.iArmor = 10;
		CrystalDragon.fBonusHeight = 0.01f;

		CrystalDragon.iMonsterID = MonsterID;
		MonsterList.Add(CrystalDragon);
		MonsterID++;
		#endregion CrystalDragon
		
		#region BoneDragon
		BoneDragon.MonsterName = "Bone Dragon";
		BoneDragon.MonsterAbilityDescription = string.Empty;
		BoneDragon.MonsterObject = Resources.Load("Enemies/BoneDragon/BoneDragon", typeof(GameObject)) as GameObject;
		BoneDragon.MonsterTexture = Resources.Load("Enemies/BoneDragon/BoneDragon", typeof(Texture)) as Texture;
		// Outlands boss, ID 81. Outlands is world 4 in CalculateSecondaryStats, so this boss sits
		// between Castle and Pass in the HP order.
		BoneDragon.MonsterLocation = new String[] { "Special"};
		BoneDragon.BloodType = "Splinters";

		// Scales to about 624 HP before level, with a damage start of 16.
		BoneDragon.iBaseHP = 1200;
		BoneDragon.MainAttack = "Scratch";
		BoneDragon.iBaseDamage = 80;
		BoneDragon.iBaseAttackRate = 5;
		BoneDragon.iArmor = 10;
		BoneDragon.fBonusHeight = 0.01f;

		BoneDragon.iMonsterID = MonsterID;
		MonsterList.Add(BoneDragon);
		MonsterID++;
		#endregion BoneDragon
		
		#region IceDragon
		IceDragon.MonsterName = "Ice Dragon";
		IceDragon.MonsterAbilityDescription = string.Empty;
		IceDragon.MonsterObject = Resources.Load("Enemies/IceDragon/IceDragon", typeof(GameObject)) as GameObject;
		IceDragon.MonsterTexture = Resources.Load("Enemies/IceDragon/IceDragon", typeof(Texture)) as Texture;
		IceDragon.MonsterLocation = new String[] { "Special"};
		IceDragon.BloodType = "Ice";

		// Pass boss, ID 82, world 5: about 728 scaled base HP and a damage start of 18.
		IceDragon.iBaseHP = 1400;
		IceDragon.MainAttack = "IceArrow";
		IceDragon.iBaseDamage = 90;
		IceDragon.iBaseAttackRate = 5;
		IceDragon.iArmor = 10;
		IceDragon.fBonusHeight = 0.02f;

		IceDragon.iMonsterID = MonsterID;
		MonsterList.Add(IceDragon);
		MonsterID++;
		#endregion IceDragon
		
		#region RedDragon
		RedDragon.MonsterName = "Red Dragon";
		RedDragon.MonsterAbilityDescription = string.Empty;
		RedDragon.MonsterObject = Resources.Load("Enemies/RedDragon/RedDragon", typeof(GameObject)) as GameObject;
		RedDragon.MonsterTexture = Resources.Load("Enemies/RedDragon/RedDragon", typeof(Texture)) as Texture;
		RedDragon.MonsterLocation = new String[] { "Special"};
		RedDragon.BloodType = "Fire";

		// Forge boss, ID 83: 4000 scales to about 2080 before level, far above the other bosses,
		// with a damage start of 100 × 0.2 = 20.
		RedDragon.iBaseHP = 4000;
		RedDragon.MainAttack = "FlameSpray";
		RedDragon.iBaseDamage = 100;
		RedDragon.iBaseAttackRate = 5;
		RedDragon.iArmor = 10;
		RedDragon.fBonusHeight = 0.07f;
		RedDragon.iMonsterID = MonsterID;
		// The last ID handed out. The counter then reaches 84, matching MonsterList.Count.
		MonsterList.Add(RedDragon);
		MonsterID++;
		#endregion RedDragon


		// Runs only after the last block, so every template, including the dummy and the bosses,
		// is checked and sorted.
		foreach (MonsterTemplate monster in MonsterList)
		{
			// Resources.Load gives null for a missing or mistyped path. The template still stays
			// in MonsterList and its pools, and this log is the only report of it.
			if (monster.MonsterObject == null)
			{
				Debug.Log("ERROR: COULD NOT LOAD MONSTER " + monster.MonsterName);			
			}
			
			// A monster with several locations is visited once per location string. Strings that
			// match no case, such as 'Special', are skipped silently.
			foreach (string s in monster.MonsterLocation)
			{
				switch (s)
				{
					// Each match adds the monster twice. Since every case does the same, the
					// relative odds in a pool are unchanged: Farmlands lists 14 monsters, so
					// MonstersFarm holds 28 entries and each monster is drawn with chance 2/28 =
					// 1/14.
					case "Farmlands":
						MonstersFarm.Add(monster);
						MonstersFarm.Add(monster);
						break;
					case "Ruins":
						MonstersRuins.Add(monster);
						MonstersRuins.Add(monster);
						break;
					case "Castle":
						MonstersCastle.Add(monster);
						MonstersCastle.Add(monster);
						break;
					case "Pass":
						MonstersPass.Add(monster);
						MonstersPass.Add(monster);
						break;
					case "Outlands":
						MonstersOutlands.Add(monster);
						MonstersOutlands.Add(monster);
						break;
					case "Forge":
						MonstersForge.Add(monster);
						MonstersForge.Add(monster);
						break;
				}
			}
		}
		
		// Reads the save before the flags are restored. If the load did not succeed, every
		// template keeps the unlock flags it was built with.
		SaveLoad.Load();
		if(!SaveData.bLoadedProperly)
		{
			return;
		}
		
		// Iterates over a ToArray snapshot because the loop writes into MonsterList by index, and
		// writing through the indexer while enumerating the list itself would invalidate the
		// enumerator.
		foreach (MonsterTemplate Monster in MonsterList.ToArray())
		{
			MonsterTemplate tempMonster = Monster;

			// Only IDs below the saved list's length are restored, so with a shorter saved list
			// the later monsters keep their built flags. The recently-unlocked list is read at the
			// same index and must be at least as long.
			if (SaveData.SaveDataMonsterUnlock.Count > Monster.iMonsterID)
			{
				tempMonster.bUnlocked = SaveData.SaveDataMonsterUnlock[tempMonster.iMonsterID];
				tempMonster.bRecentlyUnlocked = SaveData.SaveDataMonsterUnlockRecently[tempMonster.iMonsterID];
				// The write goes back to the same slot it came from because iMonsterID equals the
				// list index.
				MonsterList[tempMonster.iMonsterID] = tempMonster;
			}
		}
	}


	/// <summary>
	/// Returns a template holding only the base values from CreateLibrary; level, HP, damage and
	/// rewards come from CalculateSecondaryStats. A zone name draws from that zone's pool, "Dummy"
	/// gives the dummy, "Boss" picks by the loaded scene, and anything else draws from the whole
	/// catalogue and logs an error.
	/// </summary>
	public static MonsterTemplate GetMonster (string sLocation)
	{
		MonsterTemplate monster;
		switch (sLocation)
		{
			case "Farmlands":
				// Random.Range with int arguments excludes the maximum, so the index runs from 0
				// to Count−1. An empty pool would make Range(0, 0) return 0 and the indexer throw.
				monster = MonstersFarm[UnityEngine.Random.Range(0, MonstersFarm.Count)];
				break;
		
			case "Ruins":
				monster = MonstersRuins[UnityEngine.Random.Range(0, MonstersRuins.Count)];
				break;

			case "Castle":
				monster = MonstersCastle[UnityEngine.Random.Range(0, MonstersCastle.Count)];
				break;

			case "Pass":
				monster = MonstersPass[UnityEngine.Random.Range(0, MonstersPass.Count)];
				break;

			case "Outlands":
				monster = MonstersOutlands[UnityEngine.Random.Range(0, MonstersOutlands.Count)];
				break;

			case "Forge":
				monster = MonstersForge[UnityEngine.Random.Range(0, MonstersForge.Count)];
				break;

			case "Dummy":
				// The dummy is in no pool, so apart from the catch-all random pick this case is
				// the only way to get it.
				monster = Dummy;
				break;

		case "Boss":
			// The boss is chosen from the loaded scene name, not from sLocation, so a "Boss"
			// request gets the boss of the current scene. Scene names must equal these zone
			// strings.
			switch(Application.loadedLevelName)
			{
				case "Farmlands":
					// Base HP rises with the world numbers used in CalculateSecondaryStats:
					// Farmlands 1 with 600 up to Forge 6 with 4000, with Outlands (4) taking the
					// Bone Dragon and Pass (5) the Ice Dragon.
					monster = DragonHatchling;
					break;
			
				case "Ruins":
					monster = GreenDrake;
					break;

				case "Castle":
					monster = CrystalDragon;
					break;

				case "Pass":
					monster = IceDragon;
					break;

				case "Outlands":
					monster = BoneDragon;
					break;

				case "Forge":
					monster = RedDragon;
					break;

				default:
					// In any other scene the boss request falls back to a random catalogue entry,
					// which can be the dummy, a boss or a regular monster.
					monster = MonsterList[UnityEngine.Random.Range(0, MonsterList.Count)];
					Debug.LogError("Unknown Monster Request");
					break;
			}
			
			break;


			default:
				// Uniform over all 84 MonsterList entries, so an unknown request can return the
				// dummy or any boss.
				monster = MonsterList[UnityEngine.Random.Range(0, MonsterList.Count)];
				Debug.LogError("Unknown Monster Request");
				break;
		}

		return monster;
	}

	public static List<MonsterTemplate> GetAllMonsters()
	{
		// Returns the live list itself, not a copy, so a caller's changes reach the catalogue and
		// can break the ID-equals-index rule. SetMonsterUnlocks is passed this same list.
		return MonsterList;
	}

	/// <summary>
	/// Marks one entry unlocked and new, plays one of two effects and saves all flags. ID indexes
	/// MonsterList directly, so it must be between 0 and Count−1 or the lookup throws.
	/// </summary>
	public static void UnlockMonster(int ID)
	{
		// For a monster that is already unlocked it returns before touching flags, effects or the
		// save, so a repeat call neither replays the effect nor calls SaveData.
		if (MonsterList[ID].bUnlocked)
		{
			return;
		}

		MonsterTemplate Monster = MonsterList[ID];
		Monster.bUnlocked = true;
		Monster.bRecentlyUnlocked = true;
	
		// The completion scan and the save both read MonsterList, so the updated entry is stored
		// there first.
		MonsterList[ID] = Monster;

		// The scan covers every entry, including the dummy and the six bosses, so the all-unlocked
		// effect needs every one of them unlocked.
		bool AllDone = true;

		foreach (MonsterTemplate Entry in MonsterList)
		{
			if(!Entry.bUnlocked)
			{
				AllDone = false;
				break;
			}
		}

		if(AllDone)
		{
			EventHandler.TriggerPlayEffect("AllMonstersUnlocked", -10);
		}
		else
		{
			EventHandler.TriggerPlayEffect("NewMonsterUnlocked", -10);
		}

		// Called after the effect, with the full list, so SaveData receives this entry's new flags
		// along with all the others.
		SaveData.SetMonsterUnlocks(MonsterList);
	}

	/// <summary>
	/// Clears bUnlocked on every entry, leaves bRecentlyUnlocked as it was, then saves. It loops
	/// over a ToArray snapshot for the same reason as the restore loop: it writes into the list by
	/// index.
	/// </summary>
	public static void LockAllMonsters()
	{
		foreach (MonsterTemplate Monster in MonsterList.ToArray())
		{
			MonsterTemplate MonsterTemp = Monster;
			MonsterTemp.bUnlocked = false;
			// Stored back by iMonsterID, which works only while ID equals the list index.
			MonsterList[MonsterTemp.iMonsterID] = MonsterTemp;
		}

		SaveData.SetMonsterUnlocks(MonsterList);
	}

	/// <summary>
	/// Clears the new flag on one entry. It writes and saves only when the flag was set, so repeat
	/// calls for a monster already seen do not call SaveData again.
	/// </summary>
	public static void MonsterNoLongerNew(int i)
	{
		if (MonsterList[i].bRecentlyUnlocked)
		{
			MonsterTemplate Monster = MonsterList[i];
			Monster.bRecentlyUnlocked = false;
			MonsterList[i] = Monster;
			SaveData.SetMonsterUnlocks(MonsterList);
		}
	}

	/// <summary>
	/// Returns the template with its derived combat values filled in; the results are carried in
	/// the return value. Party size, party level, scene and kill count feed only the first scaling,
	/// and later calls reuse the level, HP and rewards fixed then.
	/// </summary>
	public static MonsterTemplate CalculateSecondaryStats(MonsterTemplate Monster, bool bHeal)
	{
		// A solo party gives 0 here, which cancels both party multipliers in the level formula.
		int ExtraPartyMembers = PartyManager.GetPartySize() - 1;
		int PartyLevel = PartyManager.GetPartyLevel();

		// Maps the scene to a world number, with Outlands as 4 and Pass as 5. A scene not listed
		// leaves World at 0, which removes the world term from the level.
		int World = 0;
		switch(Application.loadedLevelName)
		{
			case "Farmlands":
				World = 1;
				break;
			
			case "Ruins":
				World = 2;
				break;
			
			case "Castle":
				World = 3;
				break;
			
			case "Outlands":
				World = 4;
				break;
			
			case "Pass":
				World = 5;
				break;
			
			case "Forge":
				World = 6;
				break;
		}

		// A gold reward of 0 marks an unscaled template. Once scaled, later calls keep the level,
		// HP and rewards; damage, armor, accuracy and attack rate are refreshed on every call, and
		// HP optionally. Scaling again means resetting iGoldReward to 0 first.
		if (Monster.iGoldReward == 0)
		{
			// Captures the template armor before iArmor is overwritten below with the clamped
			// effective value. Because this runs only on first scaling, later calls do not fold
			// bonus armor into the base.
			Monster.iBaseArmor = Monster.iArmor;
			// The integer Random.Range(-2, 2) gives −2 to 1. For example, in Castle (3) with a
			// two-member party at level 10 and a roll of 0: 3 × 2.75 × 1.2 + 10 × 0.2 = 11.9,
			// which truncates to 11. Max keeps the result at least 1 before truncation.
			Monster.iMonsterLevel = (int)Mathf.Max(1, (World * 2.75f) * (1f + ExtraPartyMembers * 0.2f) + PartyLevel * 0.2f + UnityEngine.Random.Range(-2, 2));

			//Slight boost for more than one player
			Monster.iMonsterLevel += (int)(Monster.iMonsterLevel * ExtraPartyMembers * 0.4f);

			Monster.iMonsterLevel += (int)(MiscValues.GetMonstersKilled() * 0.3f); //+3 at
															                 //10 enemies killed
															                 //+15 at 50
															                 //+30 at 100
			if (WorldManager.HasBossBeenDefeated())
			{
				// With 20 kills this adds (int)(10 × 0.4) = 4. Below 10 kills the term subtracts
				// (5 kills gives −2), and only the touch-mode step below applies a floor of 1
				// afterwards.
				Monster.iMonsterLevel += (int)((MiscValues.GetMonstersKilled() - 10) * 0.4f);
			}
			
			if (World == 1 && MiscValues.ShouldISpawnLevelOne())
			{
				// Overrides everything above, including the party and kill bonuses, but only in
				// Farmlands (world 1).
				Monster.iMonsterLevel = 1;
			}

			//Slightly reduce monster level if in easier mode
			if(MiscValues.IsTouchMode())
			{
				// A level of 25 becomes (int)20.5 = 20. The Max keeps the result at 1 or above.
				Monster.iMonsterLevel = (int)Mathf.Max(1, Monster.iMonsterLevel * 0.82f);
			}

			// Max HP is set before XP and gold because both are derived from it.
			Monster.iMaxHP = CalculateHP(Monster);
			Monster.iXPReward = CalculateXP(Monster);
			Monster.iGoldReward = CalculateGold(Monster);
		}

		// Recomputed on every call from the level fixed at first scaling, so changes to
		// iBonusDamage or iBonusDamagePerc take effect on the next call.
		Monster.iDamage = CalculateDamage(Monster);
		if(SaveData.iDifficultySetting == 0)
		{
			// Applied after CalculateDamage's floor of 1, so a damage of 1 halves to (int)0.5 = 0,
			// while 34 becomes 17.
			Monster.iDamage = (int)(Monster.iDamage * 0.5f);
		}

		// A base of 20 with a bonus of 90 gives 110, clamped to 100; a base of 10 with a bonus of
		// −15 clamps to 0.
		Monster.iArmor = Mathf.Clamp((Monster.iBaseArmor + Monster.iBonusArmor),0,100);

		// Starts at 100, so only a negative bonus changes the result: −80 gives 20, which is
		// raised to the floor of 30, and any positive bonus caps at 100.
		Monster.iAccuracy = Mathf.Clamp(100 + Monster.iBonusAccuracy,30,100);

		// A base of 5 with a bonus of 3 gives 8; a total at or below 0 is raised to 1.
		Monster.iAttackRate = Mathf.Clamp(Monster.iBaseAttackRate + Monster.iBonusAttackRate,1,100);
		
		if(bHeal)
		{
			// On a fresh template this is what gives it starting HP. Without bHeal, iCurrentHP
			// keeps whatever value it already had.
			Monster.iCurrentHP = Monster.iMaxHP;
		}

		return Monster;

	}

	/// <summary>
	/// Scales the base HP, adds a per-level share and then a party-damage term read at the moment
	/// of scaling. For example, base 400 at level 11 with party damage 40 gives about 208 + 228 +
	/// 60 ≈ 496.
	/// </summary>
	static int CalculateHP(MonsterTemplate Monster)
	{
		// Truncates after each step: 400 × 0.52 gives about 208, and the Red Dragon's 4000 gives
		// about 2080.
		int HP = (int)(Monster.iBaseHP * .52f);

		HP += (int)(HP * Monster.iMonsterLevel * MonsterHPScaleOnLevel);
		
		// Stronger parties face tougher monsters: party damage 40 adds (int)(40 × 1.5) = 60 HP.
		HP += (int)(PartyManager.GetPartyDamage() * 1.5f);

		return HP;
	}

	/// <summary>
	/// Scales base damage, adds level and flat bonus, then applies the percent bonus. Base 40 at
	/// level 11 with +5 and +50% gives 8 + 6 + 5 = 19, then (int)(19 × 1.5) = 28.
	/// </summary>
	static int CalculateDamage(MonsterTemplate Monster)
	{
		int Damage = (int)(Monster.iBaseDamage * .2f);

		Damage += (int)(Monster.iMonsterLevel * MonsterDamageScaleOnLevel);
		Damage += Monster.iBonusDamage;
		// The percent bonus is in whole percents: 50 gives ×1.5, and −100 gives ×0, which the
		// floor below raises to 1.
		Damage = (int)(Damage * (1 + Monster.iBonusDamagePerc * 0.01f));

		// Keeps damage positive even when the percent bonus is −100 or lower; halving for
		// difficulty happens later in CalculateSecondaryStats.
		if (Damage < 1)
		{
			Damage = 1;
		}

		return Damage;
	}
	
	/// <summary>
	/// Gold is a tenth of max HP with ±10% randomness. Max HP 496 gives 49, and Random.Range(0.9f,
	/// 1.1f) includes both ends, giving 44 to 53. Because iMaxHP is set first, this sees the final
	/// HP.
	/// </summary>
	static int CalculateGold(MonsterTemplate Monster)
	{
		int Gold = 0;
		Gold = (int)(Monster.iMaxHP * 0.10f);
		Gold = (int)(Gold * UnityEngine.Random.Range(0.9f, 1.1f));

		return Gold;
	}

	/// <summary>
	/// XP is three eighths of max HP, truncated, with no randomness: 496 gives (int)186.0 = 186.
	/// </summary>
	static int CalculateXP(MonsterTemplate Monster)
	{
		int XP = 0;
		XP = (int)(Monster.iMaxHP * .375f);

		return XP;
	}


}
