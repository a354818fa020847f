/// <summary>
/// Temporary modifiers for a monster, mirroring bonus fields on MonsterTemplate. As a value type
/// every field defaults to zero or false, which means no bonus and no stun. The general bSTUN flag
/// sits beside the frozen, entangle, charm, sleep and hex flags, so these may be set in any mix.
/// </summary>
public struct MonsterBuffAttributes
{
	/// <summary>
	/// The i bonus damage.
	/// </summary>
	public int iBonusDamage;
	
	/// <summary>
	/// The i bonus damage perc.
	/// </summary>
	public int iBonusDamagePerc;
	
	/// <summary>
	/// The i bonus attack rate.
	/// </summary>
	public int iBonusAttackRate;
	
	/// <summary>
	/// The i bonus armor.
	/// </summary>
	public int iBonusArmor;
	
	/// <summary>
	/// The i bonus accuracy.
	/// </summary>
	public int iBonusAccuracy;
	
	/// <summary>
	/// The i bonus damage taken.
	/// </summary>
	public int iBonusDamageTaken;
	
	/// <summary>
	/// The i self hurt DMG.
	/// </summary>
	public int iSelfHurtDMG;
	
	/// <summary>
	/// The i reflected stun duration.
	/// </summary>
	public int iReflectedStunDuration;
	
	/// <summary>
	/// The i reflected damage percent.
	/// </summary>
	public int iReflectedDamagePercent;
	
	/// <summary>
	/// The i reflected damage amount.
	/// </summary>
	public int iReflectedDamageAmount;
	
	/// <summary>
	/// The b STUN.
	/// </summary>
	public bool bSTUN;
	
	/// <summary>
	/// The b STUN frozen.
	/// </summary>
	public bool bSTUNFrozen;
	
	/// <summary>
	/// The b STUN entangle.
	/// </summary>
	public bool bSTUNEntangle;
	
	/// <summary>
	/// The b STUN charm.
	/// </summary>
	public bool bSTUNCharm;
	
	/// <summary>
	/// The b STUN sleep.
	/// </summary>
	public bool bSTUNSleep;
	
	/// <summary>
	/// The b STUN hex.
	/// </summary>
	public bool bSTUNHex;
}
