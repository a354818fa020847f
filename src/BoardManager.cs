using UnityEngine;

public class BoardManager : MonoBehaviour
{
	public void TileSelected(int x, int y, string sMode)
	{
	}
}
