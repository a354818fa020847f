using System;

/// <summary>
/// Saveable twin of PotionTemplate: textures are dropped and Color becomes four floats. Any field
/// added to PotionTemplate must be copied here too, or it is lost on save. Unity Color components
/// normally run from 0 to 1, so opaque white is 1, 1, 1, 1. A default instance has all four at
/// zero, which rebuilds as a transparent black color.
/// </summary>
[Serializable]
public struct SerializablePotionTemplate
{
	/// <summary>
	/// The name of the potion.
	/// </summary>
	public string PotionName;
	
	/// <summary>
	/// The description (stats) of the potion.
	/// </summary>
	public string PotionDescription;
	
	/// <summary>
	/// The potion concentration (level).
	/// </summary>
	public int PotionConcentration;
	
	/// <summary>
	/// The potion concentration name (e.g. weak version...).
	/// </summary>
	public string PotionConcentrationName;
	
	/// <summary>
	/// The potion size (how many doses).
	/// </summary>
	public int PotionSize;
	
	/// <summary>
	/// How many kills the potion lasts.
	/// </summary>
	public int PotionSizeDuration;
	
	/// <summary>
	/// Weak, Medium or Strong.
	/// </summary>
	public string PotionSizeName;
	
	/// <summary>
	/// All the stats the potion gives.
	/// </summary>
	public int[] PotionStats;
	
	/// <summary>
	/// All the potion costs.
	/// </summary>
	public int[] PotionCosts;
	
	/// <summary>
	/// The potion cost.
	/// </summary>
	public int iPotionCost;
	
	/// <summary>
	/// The potion sell price.
	/// </summary>
	public int iPotionSellPrice;
	
	/// <summary>
	/// The name of the buff (must exist with PartyBuffInfo.xml).
	/// </summary>
	public string BuffName;
	
	/// <summary>
	/// The red value from the potion color.
	/// </summary>
	public float fRed;
	
	/// <summary>
	/// The green value from the potion color.
	/// </summary>
	public float fGreen;
	
	/// <summary>
	/// The blue value from the potion color.
	/// </summary>
	public float fBlue;
	
	/// <summary>
	/// The alpha value from the potion color.
	/// </summary>
	public float fAlpha;
}
