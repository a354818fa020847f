using UnityEngine;
using System.Collections;
using System.Collections.Generic;

//This script controls the battle word board
public class BoardManager : MonoBehaviour
{
	Transform myTransform;

	public GameObject TilePrefab;

	/// <summary>
	/// Indexed [column, row]; row 0 is the bottom. Tiles fall toward their row and refill from the
	/// top.
	/// </summary>
	BattleTileData[,] TilesArray = new BattleTileData[5, 5];
	float fTileSpacing = 1.1f;

	/// <summary>
	/// Skill tile types by party slot. A "-Bonus" tile of the same colour counts twice.
	/// </summary>
	string[] SkillTypes = new string[]{ "PMASkill", "PMBSkill", "PMCSkill" };

	/// <summary>
	/// Letters still to deal, drawn four at a time from the trap words.
	/// </summary>
	List<string> LetterPool = new List<string>();
	char[] RareLetters = new char[]{ '&', 'z', 'x' };

	string sWord = string.Empty;
	List<Vector2> ActiveTiles = new List<Vector2>();
	bool bDragSelectWatch;

	// In Zen mode no word is taken until the monster's turn has run
	float fInputLockedUntil;

	int iKeyboardWatcherDelay;

	public Texture WordDisplayBar;
	public GUISkin WordDisplay;
	public GUISkin SubmitButton;
	public GUISkin SubmitButtonLocked;
	public GUISkin ClearButton;
	public GUISkin ShuffleButton;

	public AudioClip SFXAcceptWord;
	public AudioClip SFXRejectWord;

	void Start()
	{
		myTransform = transform;

		// Tiles are created once here and reused for every battle
		SpawnTiles();
		SetupTiles();

		EventHandler.BattleOnDeck += SetupTiles;
		EventHandler.StartBattle += StartBattle;
		EventHandler.StartPostBattle += ClearWord;
		EventHandler.StartLastStand += ClearWord;
		EventHandler.GamePaused += GamePaused;
		EventHandler.SignalTutorial += SignalTutorial;
		EventHandler.PartyUpdated += PartyUpdated;
		EventHandler.ScrambleBoard += ScrambleBoard;
	}

	void OnDestroy()
	{
		EventHandler.BattleOnDeck -= SetupTiles;
		EventHandler.StartBattle -= StartBattle;
		EventHandler.StartPostBattle -= ClearWord;
		EventHandler.StartLastStand -= ClearWord;
		EventHandler.GamePaused -= GamePaused;
		EventHandler.SignalTutorial -= SignalTutorial;
		EventHandler.PartyUpdated -= PartyUpdated;
		EventHandler.ScrambleBoard -= ScrambleBoard;
	}

	void GamePaused(bool bPaused)
	{
		if (bPaused)
			enabled = false;
		else if (!GameManager.IsTutorialActive())
			enabled = true;
	}

	void SignalTutorial(bool bActive)
	{
		enabled = !bActive;
	}

	void StartBattle()
	{
		// Skips the first frame, so the key that started the fight is not read as a letter
		iKeyboardWatcherDelay = 0;
	}

	void PartyUpdated(int i)
	{
		// A lost hero's skill tiles turn into normal tiles
		UpdateSkillTiles(new List<Vector2>());
	}

	void Update()
	{
		if (!GameManager.AreWeIn("Battle"))
			return;

		// A drag released with 3 or more tiles submits the word
		if (bDragSelectWatch && Input.GetMouseButtonUp(0))
		{
			bDragSelectWatch = false;
			if (ActiveTiles.Count > 2)
				CheckWord();
		}

		KeyboardWatcher();
	}

	/*========================================================
	 * Setup
	 * ======================================================*/

	void SpawnTiles()
	{
		for (int x = 0; x < TilesArray.GetLength(0); x++)
		{
			for (int y = 0; y < TilesArray.GetLength(1); y++)
			{
				TilesArray[x, y].Tile = (GameObject)Instantiate(TilePrefab, myTransform.position, Quaternion.identity);
				TilesArray[x, y].TileTransform = TilesArray[x, y].Tile.transform;
				TilesArray[x, y].TileTransform.parent = myTransform;
				TilesArray[x, y].TileScript = TilesArray[x, y].Tile.GetComponent<BattleTileBehaviour>();
				// Must be set before the tile's Start runs, in this same frame
				TilesArray[x, y].TileScript.SetReferences(this, myTransform, x, y, TilesArray.GetLength(1), fTileSpacing);

				TilesArray[x, y].TileTransform.eulerAngles = new Vector3(0, 90, 0);
			}
		}
	}

	//New letters and skill tiles for the next monster
	void SetupTiles()
	{
		ClearWord();
		LetterPool.Clear();

		for (int x = 0; x < TilesArray.GetLength(0); x++)
		{
			for (int y = 0; y < TilesArray.GetLength(1); y++)
			{
				TilesArray[x, y].sTileLetter = string.Empty;
				TilesArray[x, y].sSkillTile = string.Empty;
			}
		}

		for (int x = 0; x < TilesArray.GetLength(0); x++)
		{
			for (int y = 0; y < TilesArray.GetLength(1); y++)
			{
				TilesArray[x, y].sTileLetter = NewLetter();
				// Columns are centred on the board; each tile falls in from a board height above its row
				TilesArray[x, y].TileTransform.localPosition = new Vector3((x - (TilesArray.GetLength(0) - 1) * 0.5f) * fTileSpacing,
																		   (y + TilesArray.GetLength(1)) * fTileSpacing, 0);
				ShowTile(x, y);
			}
		}

		UpdateSkillTiles(new List<Vector2>());
	}

	/// <summary>
	/// Deals letters from 4-letter trap words, as TrapPlatform.SetupTiles does. A word with "&", "z"
	/// or "x" is only taken while the board holds none of them.
	/// </summary>
	string NewLetter()
	{
		while (LetterPool.Count == 0)
		{
			string sChunk = string.Join(string.Empty, WordListManager.GetTrapWord().ToArray()).ToLower();
			if (sChunk.IndexOfAny(RareLetters) == -1 || BoardLetters().IndexOfAny(RareLetters) == -1)
			{
				foreach (char c in sChunk)
					LetterPool.Add(c.ToString());
			}
		}

		int i = Random.Range(0, LetterPool.Count);
		string s = LetterPool[i];
		LetterPool.RemoveAt(i);
		return s;
	}

	string BoardLetters()
	{
		string s = string.Empty;
		foreach (BattleTileData BTD in TilesArray)
			s += BTD.sTileLetter;
		return s;
	}

	/// <summary>
	/// Each hero keeps exactly iMana plain skill tiles of its colour, an empty slot none. Tiles just
	/// refilled are recoloured first.
	/// </summary>
	void UpdateSkillTiles(List<Vector2> FreshTiles)
	{
		for (int i = 0; i < 3; i++)
		{
			int iMana = 0;
			if (PartyManager.DoesPartyMemberExist(i))
				iMana = PartyManager.GetPartyMemberData(i).iMana;

			List<Vector2> SkillTiles = TilesOfType(SkillTypes[i]);
			while (SkillTiles.Count > iMana)
			{
				SetTileType(SkillTiles[0], string.Empty);
				SkillTiles.RemoveAt(0);
			}

			while (SkillTiles.Count < iMana)
			{
				List<Vector2> PlainTiles = TilesOfType(string.Empty);
				List<Vector2> FreshPlainTiles = PlainTiles.FindAll(v => FreshTiles.Contains(v));
				if (FreshPlainTiles.Count > 0)
					PlainTiles = FreshPlainTiles;
				if (PlainTiles.Count == 0)
					break;

				Vector2 Tile = PlainTiles[Random.Range(0, PlainTiles.Count)];
				SetTileType(Tile, SkillTypes[i]);
				SkillTiles.Add(Tile);
			}
		}
	}

	List<Vector2> TilesOfType(string sType)
	{
		List<Vector2> Tiles = new List<Vector2>();
		for (int x = 0; x < TilesArray.GetLength(0); x++)
		{
			for (int y = 0; y < TilesArray.GetLength(1); y++)
			{
				if (TilesArray[x, y].sSkillTile == sType)
					Tiles.Add(new Vector2(x, y));
			}
		}
		return Tiles;
	}

	void SetTileType(Vector2 Tile, string sType)
	{
		TilesArray[(int)Tile.x, (int)Tile.y].sSkillTile = sType;
		ShowTile((int)Tile.x, (int)Tile.y);
	}

	void ShowTile(int x, int y)
	{
		// The tile hides itself on a new letter and shows again once positioned
		TilesArray[x, y].TileScript.UpdateTileLetterAndType(TilesArray[x, y].sTileLetter, TilesArray[x, y].sSkillTile);
		TilesArray[x, y].TileScript.UpdatePosition();
	}

	//Shuffle the letters in place; the skill tiles stay where they are
	void ScrambleBoard(bool b)
	{
		ClearWord();

		List<string> Letters = new List<string>();
		foreach (BattleTileData BTD in TilesArray)
			Letters.Add(BTD.sTileLetter);

		for (int x = 0; x < TilesArray.GetLength(0); x++)
		{
			for (int y = 0; y < TilesArray.GetLength(1); y++)
			{
				int i = Random.Range(0, Letters.Count);
				TilesArray[x, y].sTileLetter = Letters[i];
				Letters.RemoveAt(i);
				ShowTile(x, y);
			}
		}
	}

	/*========================================================
	 * Player Input
	 * ======================================================*/

	public void TileSelected(int x, int y, string sSelectionMode)
	{
		// Tiles send clicks in any state
		if (!enabled || !GameManager.AreWeIn("Battle") || Time.time < fInputLockedUntil)
			return;

		int iIndex = ActiveTiles.IndexOf(new Vector2(x, y));
		if (iIndex != -1)
		{
			// A click cuts the word back to that tile; dragging back onto the one before the last
			// takes the last one off
			if (sSelectionMode == "CLICK")
				RemoveLettersFromWord(ActiveTiles.Count - 1 - iIndex);
			else if (iIndex == ActiveTiles.Count - 2)
				RemoveLettersFromWord(1);
			return;
		}

		// A click away from the last tile starts a new word there; a drag only reaches its neighbours
		if (!IsNextToLastTile(x, y))
		{
			if (sSelectionMode == "DRAG")
				return;
			ClearWord();
		}

		if (ActiveTiles.Count == 7)
			return;

		ActiveTiles.Add(new Vector2(x, y));
		TilesArray[x, y].TileScript.MarkTile(true);
		UpdateWord();

		bDragSelectWatch = sSelectionMode == "DRAG";
	}

	bool IsNextToLastTile(int x, int y)
	{
		if (ActiveTiles.Count == 0)
			return true;

		Vector2 Last = ActiveTiles[ActiveTiles.Count - 1];
		return Mathf.Abs(Last.x - x) <= 1 && Mathf.Abs(Last.y - y) <= 1;
	}

	void RemoveLettersFromWord(int iLettersToRemove)
	{
		for (int i = 0; i < iLettersToRemove && ActiveTiles.Count > 0; i++)
		{
			TilesArray[(int)ActiveTiles[ActiveTiles.Count - 1].x, (int)ActiveTiles[ActiveTiles.Count - 1].y].TileScript.MarkTile(false);
			ActiveTiles.RemoveAt(ActiveTiles.Count - 1);
		}

		UpdateWord();
	}

	void ClearWord()
	{
		bDragSelectWatch = false;
		RemoveLettersFromWord(7);
	}

	void UpdateWord()
	{
		string sTempWord = string.Empty;
		foreach (Vector2 Tile in ActiveTiles)
			sTempWord += TilesArray[(int)Tile.x, (int)Tile.y].sTileLetter;

		sWord = sTempWord;
	}

	//A typed letter picks a free tile next to the last one; Q picks the Qu tile
	void KeyboardInput(string s)
	{
		s = s.ToLower();
		if (s == "q")
			s = "&";

		for (int x = 0; x < TilesArray.GetLength(0); x++)
		{
			for (int y = 0; y < TilesArray.GetLength(1); y++)
			{
				if (TilesArray[x, y].sTileLetter == s && !ActiveTiles.Contains(new Vector2(x, y)) && IsNextToLastTile(x, y))
				{
					TileSelected(x, y, "CLICK");
					return;
				}
			}
		}

		Debug.Log("BAD KEY ENTERED!\n");
	}

	void KeyboardWatcher()
	{
		iKeyboardWatcherDelay++;
		if (iKeyboardWatcherDelay < 2)
			return;

		for (KeyCode Key = KeyCode.A; Key <= KeyCode.Z; Key++)
		{
			if (Input.GetKeyDown(Key))
				KeyboardInput(Key.ToString());
		}

		if (Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.Space))
			CheckWord();

		if (Input.GetKeyDown(KeyCode.Backspace))
			RemoveLettersFromWord(1);

		if (Input.GetKeyDown(KeyCode.LeftShift) || Input.GetKeyDown(KeyCode.RightShift))
			EventHandler.TriggerScrambleBoard(true);
	}

	/*========================================================
	 * Word Checking
	 * ======================================================*/

	void CheckWord()
	{
		if (ActiveTiles.Count > 2 && WordListManager.CheckWord(sWord))
		{
			// Each skill tile adds 1 to its hero's attack, a bonus tile 2
			List<int> Attacks = new List<int>(new int[3]);
			foreach (Vector2 Tile in ActiveTiles)
			{
				for (int i = 0; i < 3; i++)
				{
					if (TilesArray[(int)Tile.x, (int)Tile.y].sSkillTile == SkillTypes[i])
						Attacks[i] += 1;
					else if (TilesArray[(int)Tile.x, (int)Tile.y].sSkillTile == SkillTypes[i] + "-Bonus")
						Attacks[i] += 2;
				}
			}
			Debug.Log("BOARD : " + sWord + " - attacks " + Attacks[0] + " " + Attacks[1] + " " + Attacks[2] + "\n");

			RefillBoard();
			PartyManager.PartyAttack(Attacks);
			EventHandler.TriggerPlaySound(SFXAcceptWord, 1.0f, 0);

			// The monster's turn runs a second after ManualAttack
			if (MiscValues.IsZenTurnBased())
			{
				MonsterManager.ManualAttack();
				fInputLockedUntil = Time.time + 1.5f;
			}

			if (SaveData.iBattleTutorialProgress == 1)
				StartCoroutine(StartLesson());
		}
		else
		{
			ClearWord();
			EventHandler.TriggerPlaySound(SFXRejectWord, 1.0f, 0);
		}
	}

	// A frame later, so the Return that submitted the word does not also turn the lesson's first page
	IEnumerator StartLesson()
	{
		yield return null;
		EventHandler.TriggerStartTutorial("Battle02");
	}

	/// <summary>
	/// The used tiles explode, the tiles above drop into the gaps, and the used tiles come back in
	/// from the top with new letters. A word of 5 or more refills one of them as a bonus skill tile.
	/// </summary>
	void RefillBoard()
	{
		int iWordLength = ActiveTiles.Count;
		List<Vector2> FreshTiles = new List<Vector2>();

		for (int x = 0; x < TilesArray.GetLength(0); x++)
		{
			List<BattleTileData> Column = new List<BattleTileData>();
			List<BattleTileData> UsedTiles = new List<BattleTileData>();
			for (int y = 0; y < TilesArray.GetLength(1); y++)
			{
				if (ActiveTiles.Contains(new Vector2(x, y)))
				{
					TilesArray[x, y].TileScript.ExplodeTile(TilesArray[x, y].TileTransform.position);
					TilesArray[x, y].TileScript.MarkTile(false);
					UsedTiles.Add(TilesArray[x, y]);
				}
				else
					Column.Add(TilesArray[x, y]);
			}

			for (int i = 0; i < UsedTiles.Count; i++)
			{
				BattleTileData BTD = UsedTiles[i];
				BTD.TileTransform.localPosition = new Vector3(BTD.TileTransform.localPosition.x, (TilesArray.GetLength(1) + i) * fTileSpacing, 0);
				BTD.sTileLetter = NewLetter();
				BTD.sSkillTile = string.Empty;
				FreshTiles.Add(new Vector2(x, Column.Count));
				Column.Add(BTD);
			}

			for (int y = 0; y < TilesArray.GetLength(1); y++)
			{
				TilesArray[x, y] = Column[y];
				TilesArray[x, y].TileScript.SetReferences(this, myTransform, x, y, TilesArray.GetLength(1), fTileSpacing);
				TilesArray[x, y].TileScript.UpdatePosition();
			}
		}
		ActiveTiles.Clear();
		UpdateWord();

		if (iWordLength >= 5)
		{
			List<HeroTemplate> Party = PartyManager.GetPartyList();
			SetTileType(FreshTiles[Random.Range(0, FreshTiles.Count)], SkillTypes[Party[Random.Range(0, Party.Count)].iPartyID] + "-Bonus");
		}

		UpdateSkillTiles(FreshTiles);
		foreach (Vector2 Tile in FreshTiles)
			ShowTile((int)Tile.x, (int)Tile.y);
	}

	/*========================================================
	 * On Screen GUI Functions
	 * ======================================================*/

	void OnGUI()
	{
		if (!GameManager.AreWeIn("Battle"))
			return;

		GUI.color = Color.white;
		GUI.DrawTexture(new Rect(Screen.width / 2 - 175, Screen.height / 2 - 34, 350, 45), WordDisplayBar);
		GUI.skin = WordDisplay;
		GUI.Label(new Rect(Screen.width / 2 - 175, Screen.height / 2 - 33, 350, 45), sWord.ToUpper().Replace("&", "QU"));

		// Submit only responds with three or more letters
		if (ActiveTiles.Count > 2)
		{
			GUI.skin = SubmitButton;
			if (GUI.Button(new Rect(Screen.width / 2 + 175 - 128, Screen.height / 2 + 16, 128, 48), "Submit"))
				CheckWord();
		}
		else
		{
			GUI.skin = SubmitButtonLocked;
			GUI.Button(new Rect(Screen.width / 2 + 175 - 128, Screen.height / 2 + 16, 128, 48), "Submit");
		}

		GUI.skin = ClearButton;
		if (GUI.Button(new Rect(Screen.width / 2 - 175, Screen.height / 2 + 16, 128, 48), "Clear"))
			ClearWord();

		GUI.skin = ShuffleButton;
		if (GUI.Button(new Rect(Screen.width / 2 - 64, Screen.height - 80, 128, 52), "Shuffle"))
			EventHandler.TriggerScrambleBoard(true);
	}
}
