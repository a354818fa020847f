using UnityEngine;

/// <summary>
/// Contains all public variables for treasures, gold, diamonds..
/// </summary>
public struct TreasureTemplate
{
	/// <summary>
	/// The texture of the treasure.
	/// </summary>
	public Texture TreasureTexture;
	
	/// <summary>
	/// The type of the treasure.
	/// </summary>
	public string sTreasureType;
	
	/// <summary>
	/// The actual value of the treasure (gold, item level...), referred in JsonTreasure.cs.
	/// </summary>
	public int iTreasureValue;
	
	/// <summary>
	/// The description of the treasure.
	/// </summary>
	public string sTreasureDescription;
}
