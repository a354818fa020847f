/// <summary>
/// Holds one timed buff entry for a monster; BuffType names the kind of buff and fTime its
/// duration. As a struct it is copied on assignment, so edits to a copy leave the stored entry
/// unchanged.
/// </summary>
public struct MonsterBuffTemplate
{
	/// <summary>
	/// The name of the buff.
	/// </summary>
	public string BuffName;
	
	/// <summary>
	/// The type of the buff (MonsterBuff).
	/// </summary>
	public string BuffType;
	
	/// <summary>
	/// The time the buff lasts.
	/// </summary>
	public float fTime;
	
	/// <summary>
	/// The value of the buff.
	/// </summary>
	public int iBuffValue;
}
