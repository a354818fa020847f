using UnityEngine;

public class BoardManager : MonoBehaviour
{
	public GameObject TilePrefab;

	public void TileSelected(int x, int y, string sMode)
	{
	}
}
