/// <summary>
/// Bonus values for the party, many of them on-hit chances, with a flag per group (bSpecialDMG,
/// bSTUNOnHit, bSpecialARMOR, bReflectedSTUN) beside the per-type amounts. As a value type it
/// starts all zero and false, so a new instance carries no bonus. Reading code may check the flag
/// before the amounts, so setting an amount without its flag may have no effect.
/// </summary>
public struct PartyBuffAttributes
{
	/// <summary>
	/// The i bonus strength.
	/// </summary>
	public int iBonusStrength;
	
	/// <summary>
	/// The i bonus agility.
	/// </summary>
	public int iBonusAgility;
	
	/// <summary>
	/// The i bonus intel.
	/// </summary>
	public int iBonusIntel;
	
	/// <summary>
	/// The i bonus luck.
	/// </summary>
	public int iBonusLuck;
	
	/// <summary>
	/// The i bonus HP.
	/// </summary>
	public int iBonusHP;
	
	/// <summary>
	/// The i bonus armor.
	/// </summary>
	public int iBonusArmor;
	
	/// <summary>
	/// The i bonus critical chance.
	/// </summary>
	public int iBonusCritChance;
	
	/// <summary>
	/// The i bonus critical amount.
	/// </summary>
	public int iBonusCritAmount;
	
	/// <summary>
	/// The i bonus accuracy.
	/// </summary>
	public int iBonusAccuracy;
	
	/// <summary>
	/// The i bonus damage.
	/// </summary>
	public int iBonusDamage;
	
	/// <summary>
	/// The i bonus damage percentage.
	/// </summary>
	public int iBonusDamagePerc;
	
	/// <summary>
	/// True if there's a special damage like poison...
	/// </summary>
	public bool bSpecialDMG;
	
	/// <summary>
	/// Burn DMG.
	/// </summary>
	public int iBurnDMG;
	
	/// <summary>
	/// Poison DMG.
	/// </summary>
	public int iPoisonDMG;
	
	/// <summary>
	/// Lightning DMG.
	/// </summary>
	public int iLightningDMG;
	
	/// <summary>
	/// Cold DMG.
	/// </summary>
	public int iColdDMG;
	
	/// <summary>
	/// Holy DMG.
	/// </summary>
	public int iHolyDMG;
	
	/// <summary>
	/// Lifesteal amount.
	/// </summary>
	public int iLeechLifeAmount;
	
	/// <summary>
	/// Life Steal Amount.
	/// </summary>
	public int iLifeStealAmount;
	
	/// <summary>
	/// True if there's a stun on hit.
	/// </summary>
	public bool bSTUNOnHit;
	
	/// <summary>
	/// STUN on hit chance.
	/// </summary>
	public int iSTUNOnHit;
	
	/// <summary>
	/// Freeze STUN on hit chance.
	/// </summary>
	public int iSTUNFreezeOnHit;
	
	/// <summary>
	/// Entangle STUN on hit chance.
	/// </summary>
	public int iSTUNEntangleOnHit;
	
	/// <summary>
	/// Charm STUN on hit chance.
	/// </summary>
	public int iSTUNCharmOnHit;
	
	/// <summary>
	/// Sleep STUN on hit chance.
	/// </summary>
	public int iSTUNSleepOnHit;
	
	/// <summary>
	/// Lower DMG on hit amount.
	/// </summary>
	public int iLowerDMGOnHit;
	
	/// <summary>
	/// Bonus DMG on hit amount.
	/// </summary>
	public int iBonusDMGOnHit;
	
	/// <summary>
	/// Damage block amount.
	/// </summary>
	public int iDamageBlock;
	
	/// <summary>
	/// Bonus DMG taken percentage.
	/// </summary>
	public int iBonusDamageTaken;
	
	/// <summary>
	/// Reflected damage percentage.
	/// </summary>
	public int iReflectedDamagePercent;
	
	/// <summary>
	/// Reflected damage amount.
	/// </summary>
	public int iReflectedDamageAmount;
	
	/// <summary>
	/// True if there's a special armor type (e.g. poison resist).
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
	/// Holy armor.
	/// </summary>
	public int iHolyARMOR;
	
	/// <summary>
	/// True if bosses and monsters got stunned from the reflected STUN.
	/// </summary>
	public bool bReflectedSTUN;
	
	/// <summary>
	/// STUN chance.
	/// </summary>
	public int iReflectedSTUN;
	
	/// <summary>
	/// Freeze STUN chance.
	/// </summary>
	public int iReflectedSTUNFreeze;
	
	/// <summary>
	/// Entangle STUN chance.
	/// </summary>
	public int iReflectedSTUNEntangle;
	
	/// <summary>
	/// Charm STUN chance.
	/// </summary>
	public int iReflectedSTUNCharm;
	
	/// <summary>
	/// True if the player got transformed (polymorph potion).
	/// </summary>
	public bool bTransformed;
}
