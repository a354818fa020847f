using System;

/// <summary>
/// Marked Serializable so Unity and .NET serialization can store it; unlike MonsterBuffTemplate, it
/// can be saved with its four fields as they stand.
/// </summary>
[Serializable]
public struct PartyBuffTemplate
{
	/// <summary>
	/// The name of the buff.
	/// </summary>
	public string BuffName;
	
	/// <summary>
	/// The type of the buff (PartyBuff, BossBuff, MonsterBuff).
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
