using UnityEngine;

/// <summary>
/// Scene references and size for one stage. Width and Rise are whole numbers while fBGOffset is a
/// float. Transform fields belong to the GameObjects they point at and become invalid once Stage is
/// destroyed.
/// </summary>
public struct StageData
{
	/// <summary>
	/// The game object (stage).
	/// </summary>
	public GameObject Stage;
	
	/// <summary>
	/// The transform of the stage.
	/// </summary>
	public Transform StageTransform;
	
	/// <summary>
	/// The type of the stage.
	/// </summary>
	public string StageType;
	
	/// <summary>
	/// The width of the stage.
	/// </summary>
	public int Width;
	
	/// <summary>
	/// The height of the stage.
	/// </summary>
	public int Rise;
	
	/// <summary>
	/// The offset of the stage background.
	/// </summary>
	public float fBGOffset;
	
	/// <summary>
	/// The type of the stage (commons).
	/// </summary>
	public string sType;
	
	/// <summary>
	/// The transform of the tile markers (looks like a snowflake).
	/// </summary>
	public Transform TileMarkerTransform;
	
	/// <summary>
	/// The transform of the stage land mark (symbol in the middle).
	/// </summary>
	public Transform LandMarkTransform;
	
	/// <summary>
	/// The transform of the stage background.
	/// </summary>
	public Transform BackgroundTransform;
}
