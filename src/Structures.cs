/*
 * Plain, mutable data records for a game. They hold per-tile state for three tile boards (battle,
 * chest and last stand), a hero's attacks, stats and on-hit effects, and a loot item's stats and
 * costs. Every type here is a struct, so assigning one copies its fields. The GameObject,
 * Transform, Texture, script and array fields still point at the same objects in every copy.
 * Nothing here validates or derives a value, so whoever fills a record must keep related fields
 * consistent.
 */
using UnityEngine;

/// <summary>
/// Tile record for the battle board: the scene object, its cached Transform and behaviour script,
/// marking and placement flags, one integer ID and a home slot.
/// </summary>
public struct BattleTileData
{
	public GameObject Tile;
	public Transform TileTransform;
	public BattleTileBehaviour TileScript;
	public bool bMarked;
	public string sTileLetter;
	public string sSkillTile;
	public bool bPositioned;
	
	public int iTileID;
	public int iHomeSpot;
}

/// <summary>
/// Same shape as the battle tile record, except that the tile is identified by separate X and Y
/// indices instead of a single ID.
/// </summary>
public struct ChestTileData
{
	public GameObject Tile;
	public Transform TileTransform;
	public ChestTileBehaviour TileScript;
	public bool bMarked;
	public string sTileLetter;
	public string sSkillTile;
	public bool bPositioned;
	
	public int iTileIDX;
	public int iTileIDY;
	public int iHomeSpot;
}

/// <summary>
/// As a struct, changing a field on a local copy does not change the stored hero, so a modified
/// copy has to be written back.
/// </summary>
public struct HeroTemplate
{
	public GameObject HeroObject;
	public Texture HeroTexture;
	public GameObject HeroTransformObject;
	public string HeroName;
	public int iHeroID;
	public int iPartyID;
	public Transform HeroTransform;
	public bool bUnlocked;
	public bool bStartsUnlocked;
	public bool bRecentlyUnlocked;
	public int iMainAttackLevel;
	public int iStrongAttackLevel;
	public int iUltraAttackLevel;
	public int iXP;
	public int iLevel;
	public bool bLevelledRecently;
	public string MainAttack;
	public string MainAttackDescription;
	public string MainAttackDescriptionTB;
	/// <summary>
	/// Array fields are shared references, so two copies of a hero see each other's writes to the
	/// elements.
	/// </summary>
	public int[] MainA;
	public int[] MainB;
	public string StrongAttack;
	public string StrongAttackDescription;
	public string StrongAttackDescriptionTB;
	public int[] StrongA;
	public int[] StrongB;
	public int[] StrongATB;
	public int[] StrongBTB;	
	public string UltraAttack;
	public string UltraAttackDescription;
	public string UltraAttackDescriptionTB;
	public int[] UltraA;
	public int[] UltraB;
	public int[] UltraATB;
	public int[] UltraBTB;
	public Color CardColor;
	public string CoreAttribute;
	public int iBaseStrength;
	/// <summary>
	/// Base, bonus and total values are kept as separate fields, and nothing in the struct
	/// recomputes the total when base or bonus changes.
	/// </summary>
	public int iBonusStrength;
	public int iStrength;
	public int iBaseAgility;
	public int iBonusAgility;
	public int iAgility;
	public int iBaseIntel;
	public int iBonusIntel;
	public int iIntel;
	public int iBaseLuck;
	public int iBonusLuck;
	public int iLuck;
	public float[] StatGain;
	public int iBaseHP;
	public int iMaxHP;
	public int iCurrentHP;
	public int iBonusHP;
	public int iBaseDamage;
	public int iDamage;
	public int iBonusDamage;
	public int iBonusDamagePerc;
	public int iManaPoints;
	public int iBonusManaPoints;
	public int iMana;
	public int iBaseArmor;
	public int iBonusArmor;
	public int iArmor;
	public int iCritChance;
	public int iCritAmount;
	public int iAccuracy;
	public bool bSpecialDMG;
	public int iBurnDMG;
	public int iPoisonDMG;
	public int iLightningDMG;
	public int iColdDMG;
	public int iHolyDMG;
	public int iLeechLifeAmount;
	public int iLifeStealAmount;
	public bool bSTUNOnHit;
	public int iSTUNOnHit;
	public int iSTUNFreezeOnHit;
	public int iSTUNEntangleOnHit;
	public int iSTUNCharmOnHit;
	public int iSTUNSleepOnHit;
	public int iLowerDMGOnHit;
	public int iBonusDMGOnHit;
	public int iDamageBlock;
	public int iBonusDamageTaken;
	public int iReflectedDamagePercent;
	public int iReflectedDamageAmount;
	public bool bSpecialARMOR;
	public int iBurnARMOR;
	public int iPoisonARMOR;
	public int iLightningARMOR;
	public int iColdARMOR;
	public int iHolyARMOR;
	public bool bReflectedSTUN;
	public int iReflectedSTUN;
	public int iReflectedSTUNFreeze;
	public int iReflectedSTUNEntangle;
	public int iReflectedSTUNCharm;
	public int iReflectedSTUNSleep;
}

/// <summary>
/// Same shape as the battle tile record, used for the last stand board.
/// </summary>
public struct LastStandTileData
{
	public GameObject Tile;
	public Transform TileTransform;
	public LastStandTileBehaviour TileScript;
	public bool bMarked;
	public string sTileLetter;
	public string sSkillTile;
	public bool bPositioned;
	
	public int iTileID;
	public int iHomeSpot;
}

public struct LootTemplate
{
	public string LootName;
	public string LootDescription;
	public int LootQuality;
	public string LootQualityName;
	/// <summary>
	/// Stats and costs are arrays, so copies of a loot record share their elements. iLootCost is a
	/// separate single value stored alongside them.
	/// </summary>
	public int[] LootStats;
	public int[] LootCosts;
	public int iLootCost;
	public string BuffName;
	public string ParticleToPlay;
	public bool bMagic;
	public Color LootColor;
	public Texture LootTexture;
}
