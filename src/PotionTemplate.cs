using UnityEngine;

/// <summary>
/// Runtime potion data. Texture and Color are Unity types, so this form keeps object references;
/// SerializablePotionTemplate carries the same fields with the color split into floats and no
/// textures. PotionCosts and PotionStats are arrays and stay null until assigned, so a default
/// instance must not be indexed.
/// </summary>
public struct PotionTemplate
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
	/// The texture of the potion.
	/// </summary>
	public Texture PotionTexture;
	
	/// <summary>
	/// The texture of the potion fluid.
	/// </summary>
	public Texture PotionFluidTexture;
	
	/// <summary>
	/// The color of the potion fluid.
	/// </summary>
	public Color PotionColor;
}
