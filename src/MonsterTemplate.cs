using UnityEngine;

/// <summary>
/// All public variables that concern a monster.
/// </summary>
public struct MonsterTemplate
{
	/// <summary>
	/// The game object of the monster.
	/// </summary>
	public GameObject MonsterObject;
	
	/// <summary>
	/// The name of the monster.
	/// </summary>
	public string MonsterName;
	
	/// <summary>
	/// The transform of the monster.
	/// </summary>
	public Transform MonsterTransform;
	
	/// <summary>
	/// The ID of the monster.
	/// </summary>
	public int iMonsterID;
	
	/// <summary>
	/// The monster's texture used in the MageShop.
	/// </summary>
	public Texture MonsterTexture;
	
	/// <summary>
	/// The type of the blood the monster makes.
	/// </summary>
	public string BloodType;
	
	/// <summary>
	/// Special abilities the monster may have.
	/// </summary>
	public string MonsterAbilityDescription;
	
	/// <summary>
	/// The level where the monster can be found. Some monsters (bosses) have more than one location, that's why it's an array.
	/// </summary>
	public string[] MonsterLocation;
	
	/// <summary>
	/// True if the monster has been unlocked by killing it in the Main Quest.
	/// </summary>
	public bool bUnlocked;
	
	/// <summary>
	/// True if the monster has been killed for the first time in this game session. Gives 3x XP reward.
	/// </summary>
	public bool bRecentlyUnlocked;
	
	/// <summary>
	/// The monster XP reward given to all players per kill.
	/// </summary>
	public int iXPReward;
	
	/// <summary>
	/// The monster gold reward given to all players per kill.
	/// </summary>
	public int iGoldReward;
	
	/// <summary>
	/// The type of the main attack the monster has (volley, healing...).
	/// </summary>
	public string MainAttack;
	
	/// <summary>
	/// The level of the monster.
	/// </summary>
	public int iMonsterLevel;
	
	/// <summary>
	/// The base HP of the monster.
	/// </summary>
	public int iBaseHP;
	
	/// <summary>
	/// The maximum HP of the monster.
	/// </summary>
	public int iMaxHP;
	
	/// <summary>
	/// The current HP of the monster.
	/// </summary>
	public int iCurrentHP;
	
	/// <summary>
	/// The base armor.
	/// </summary>
	public int iBaseArmor;
	
	/// <summary>
	/// The bonus armor (bonuses of all kinds...).
	/// </summary>
	public int iBonusArmor;
	
	/// <summary>
	/// The final armor displayed in UI. 
	/// </summary>
	public int iArmor;
	
	/// <summary>
	/// The base damage of the monster.
	/// </summary>
	public int iBaseDamage;
	
	/// <summary>
	/// The final monster damage displayed in UI.
	/// </summary>
	public int iDamage;
	
	/// <summary>
	/// The bonus damage.
	/// </summary>
	public int iBonusDamage;
	
	/// <summary>
	/// The bonus damage percentage.
	/// </summary>
	public int iBonusDamagePerc;
	
	/// <summary>
	/// The base attack rate of the monster.
	/// </summary>
	public int iBaseAttackRate;
	
	/// <summary>
	/// The bonus attack rate.
	/// </summary>
	public int iBonusAttackRate;
	
	/// <summary>
	/// The final attack rate as displayed on UI.
	/// </summary>
	public int iAttackRate;
	
	/// <summary>
	/// The bonus accuracy for the monsters attack.
	/// </summary>
	public int iBonusAccuracy;
	
	/// <summary>
	/// The final monster accuracy displayed in UI.
	/// </summary>
	public int iAccuracy;
	
	/// <summary>
	/// True if the monster gets stunned (no action). 
	/// </summary>
	public bool bStunned;
	
	/// <summary>
	/// The percent value of how much more damage the monster receives.
	/// </summary>
	public int iBonusDamageTaken;
	
	/// <summary>
	/// The amount of DMG the monster gets hurt (every time the hero attacks for example).
	/// </summary>
	public int iSelfHurtDMG;
	
	/// <summary>
	/// The lifesteal amount.
	/// </summary>
	public int iLifeStealAmount;
	
	/// <summary>
	/// The leechlife amount.
	/// </summary>
	public int iLeechLifeAmount;
	
	/// <summary>
	/// The critical chance.
	/// </summary>
	public int iCritChance;
	
	/// <summary>
	/// The critical amount.
	/// </summary>
	public int iCritAmount;
	
	/// <summary>
	/// The lower DMG taken on hit.
	/// </summary>
	public int iLowerDMGOnHit;
	
	/// <summary>
	/// The bonus DMG taken on hit.
	/// </summary>
	public int iBonusDMGOnHit;
	
	/// <summary>
	/// The steal DMG on hit.
	/// </summary>
	public int iStealDMGOnHit;
	
	/// <summary>
	/// The steal armor on hit.
	/// </summary>
	public int iStealARMOROnHit;
	
	/// <summary>
	/// The reflected damage in percent.
	/// </summary>
	public int iReflectedDamagePercent;
	
	/// <summary>
	/// The reflected damage amount.
	/// </summary>
	public int iReflectedDamageAmount;
	
	/// <summary>
	/// True if the monster has a special armor type.
	/// </summary>
	public bool bSpecialARMOR;
	
	/// <summary>
	/// Burn armor.
	/// </summary>
	public int iBurnARMOR;
	
	/// <summary>
	/// Poison armor.
	/// </summary>
	public int iPoisonARMOR;
	
	/// <summary>
	/// Lightning armor.
	/// </summary>
	public int iLightningARMOR;
	
	/// <summary>
	/// Cold armor.
	/// </summary>
	public int iColdARMOR;
	
	/// <summary>
	/// The bonus height of the monster.
	/// </summary>
	public float fBonusHeight;
	
	/// <summary>
	/// The X offset of the monster.
	/// </summary>
	public float fXOffset;
	
	/// <summary>
	/// The rarity of the monster.
	/// </summary>
	public int iRarity;
}
