using System;
using UnityEngine;

/// <summary>
/// One cell of the trap grid. iTileIDX and iTileIDY index a two-dimensional array, so they must
/// stay within its bounds. iHomeSpot is documented as 0 to 3, and sTileLetter gives the order in
/// which tiles are lit. Being a struct, changes to a copy taken out of an array do not write back,
/// so the element must be assigned again.
/// </summary>
public struct TrapTileData
{
	/// <summary>
	/// The gameobject that the tile is.
	/// </summary>
	public GameObject Tile;
	
	/// <summary>
	/// The transform of the tile.
	/// </summary>
	public Transform TileTransform;
	
	/// <summary>
	/// Tile script.
	/// </summary>
	public TrapTileBehaviour TileScript;
	
	/// <summary>
	/// True if the tile has a trap marker on it.
	/// </summary>
	public bool bMarked;
	
	/// <summary>
	/// True if literally locked, it's the case for purple tiles.
	/// </summary>
	public bool bLocked;
	
	/// <summary>
	/// The ordering letter of the tile (which tile to be lit next).
	/// </summary>
	public string sTileLetter;
	
	/// <summary>
	/// Skillbarname that must be activated (burn, cold, hold...).
	/// </summary>
	public string sSkillTile;
	
	/// <summary>
	/// True if the inner tile is positioned underneath the tile ring.
	/// </summary>
	public bool bPositioned;
	
	/// <summary>
	/// First array Index (X position of the tile).
	/// </summary>
	public int iTileIDX;
	
	/// <summary>
	/// Second array index (Y position of the tile).
	/// </summary>
	public int iTileIDY;
	
	/// <summary>
	/// The tile mini tile index positioned in the height of the stage at (0 - 3), normal tile or pyramide.
	/// </summary>
	public int iHomeSpot;
}
