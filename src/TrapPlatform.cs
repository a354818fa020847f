/*
 * Runs a timed word puzzle on a platform that scrolls into view. Queue parents the platform to a
 * landmark and fills a 5-by-3 grid of letter tiles, and Update starts the round once the
 * platform's x position drops below 6. OnGUI then draws a start, help, game or results screen
 * according to GUIState. Tiles are picked by click (TileClickedOn) or keyboard into ActiveTiles,
 * up to 7, and sWord is rebuilt after each change; a word WordListManager accepts locks its tiles.
 * The round ends on time-out, when every tile is locked, or when the player finishes early:
 * unlocked tiles then explode one by one, each dealing party damage, while clearing all of them
 * pays gold instead.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TrapPlatform : MonoBehaviour
{
	/// <summary>
	/// Lifecycle of the platform: Queue moves Idle to OnDeck, WatchPosition moves OnDeck to Active,
	/// and Continue on the results screen moves Active to Ended. Update and OnGUI do nothing in
	/// Idle or Ended.
	/// </summary>
	enum PlatStates
	{
		Idle,
		OnDeck,
		Active,
		Ended,
	}

	/// <summary>
	/// Screen shown while Active. Start and HelpScreen switch between each other, and Ready goes to
	/// Game. StartPostTrapGUI is the only place that sets Finished.
	/// </summary>
	enum GUIStates
	{
		Start,
		Game,
		Finished,
		HelpScreen,
	}

	WorldManager WorldManagerScript;

	Transform myTransform;

	PlatStates PlatState = PlatStates.Idle;
	GUIStates GUIState;

	/// <summary>
	/// Gold reward fixed in DestroyTiles when no tiles remain.
	/// </summary>
	int iGoldToGive;
	/// <summary>
	/// Gold shown on the results screen, counted up toward iGoldToGive; reset to 0 in StartOnDeck.
	/// </summary>
	int iGoldCounter;

	ParticleSystem ArrowParticle;

	public GameObject TilePrefab;

	/// <summary>
	/// Position of the first tile relative to the platform; set in Start so the grid's x span is
	/// centred on -6.
	/// </summary>
	Vector3 vOffsetFromPlatform;

	/// <summary>
	/// World x the platform must scroll below before the round starts; also used to tell
	/// WorldManager how far past that point the platform already is.
	/// </summary>
	float fTrapHomePosition = 6;

	/// <summary>
	/// Tile grid: the first index (0 to 4) steps along world x and the second (0 to 2) along world
	/// y, both by fTileSpacing.
	/// </summary>
	TrapTileData[,] TilesArray = new TrapTileData[5, 3];

	/// <summary>
	/// Fraction of the gold reward added per counter tick in DestroyTiles; 0.04 gives about 25
	/// ticks.
	/// </summary>
	float fTickRate = 0.04f;
	/// <summary>
	/// Seconds between those ticks.
	/// </summary>
	float fTickWaitRate = 0.02f;

	string[,] TileCharacters = new string[5, 3];

	/// <summary>
	/// Letters of the selected tiles in selection order, rebuilt by UpdateWord and submitted by
	/// CheckWord.
	/// </summary>
	string sWord = string.Empty;
	/// <summary>
	/// Grid indices of the selected tiles, oldest first; capped at 7 by TileSelected and trimmed
	/// from the end by RemoveLettersFromWord.
	/// </summary>
	List<Vector2> ActiveTiles = new List<Vector2>();

	/// <summary>
	/// Seconds left in the round, counted down in Update only while the Game screen is up.
	/// </summary>
	float fSolveTimer;
	/// <summary>
	/// Timer value from the previous frame, compared with the current one to detect when a whole
	/// second is crossed.
	/// </summary>
	float fLastFrameSolveTimer;
	/// <summary>
	/// Base round length; StartOnDeck adds 20 seconds on difficulty 0.
	/// </summary>
	float fSolveTime = 45.0f;

	float fTileSpacing = 2.0f;

	Renderer BlackCurtain;

	Color WorldColor;
	Color WorldColorLight;
	/// <summary>
	/// Channel values are written on a 0 to 255 scale and divided down to the 0 to 1 range Color
	/// uses.
	/// </summary>
	Color GreyColor = new Color(40, 40, 40, 255)/255;

	bool bHideGUIText;

	public Texture PotionBackground;
	public Texture PotionHighlight;
	public GUISkin PotionTitle;
	public GUISkin PotionDetails;

	public GUISkin UseButton;
	public GUISkin CancelButton;

	public GUISkin ReadyPotionScreenButton;

	public Texture LightGreyBar;
	public Texture WordDisplayBar;
	public Texture TimerCircle;
	public Texture TimerCircleAlt;

	public Texture GoldTexture;

	public GUISkin Title;
	public GUISkin Subtitle;

	public GUISkin ReadyButton;
	public GUISkin PotionButton;
	public GUISkin HelpButton;
	public GUISkin ContinueButton;

	public GUISkin XPReward;
	public GUISkin WordDisplay;
	public GUISkin Timer;

	public GUISkin SubmitButton;
	public GUISkin SubmitButtonLocked;
	public GUISkin ClearButton;
	public GUISkin ClearButtonLocked;

	public GUISkin GoldDisplaySkin;
	public GUISkin EndButton;

	/// <summary>
	/// Set only when DestroyTiles finishes; it gates the Continue button.
	/// </summary>
	bool bContinueAvailable;
	string lasthover = string.Empty;
	bool bControlsScreen;

	string hover = string.Empty;

	public GUISkin BackButton;
	public GUISkin ControlsButton;
	public Texture HelpScreenColorables;
	public Texture HelpScreenBackground;
	public Texture HelpScreen;
	public Texture ControlsScreen;

	/// <summary>
	/// Screen areas of the live buttons drawn in the current OnGUI pass, cleared and refilled each
	/// pass and handed to HoverChecker.
	/// </summary>
	List<Rect> HoverRectangles = new List<Rect>();

	/// <summary>
	/// Counts Update calls since Ready was pressed; KeyboardWatcher ignores input until it reaches
	/// 2.
	/// </summary>
	int iKeyboardWatcherDelay;

	public AudioClip SFXTileSelect;
	public AudioClip SFXWordAccept;
	public AudioClip SFXWordReject;
	public AudioClip SFXTileExplode;
	public AudioClip SFXArrows;
	public AudioClip SFXImpact;
	public AudioClip SFXTimer;
    public AudioClip SFXGoldReward;

	/// <summary>
	/// Needs a WorldManager object in the scene and Arrow and Black children under this platform.
	/// It builds all 15 tiles once and subscribes to the pause and tutorial events that OnDestroy
	/// removes.
	/// </summary>
	void Start ()
	{
		myTransform = transform;
		GameObject Go = GameObject.Find("WorldManager");
		WorldManagerScript = Go.GetComponent<WorldManager>();
		PlatState = PlatStates.Idle;

		ArrowParticle = myTransform.FindChild("Arrow").gameObject.GetComponent<ParticleSystem>();

		// x = -6 - 2 * (4 * 0.5) = -10, so the five columns sit at -10, -8, -6, -4 and -2, centred
		// on -6; rows start 13.2 below the platform.
		vOffsetFromPlatform = new Vector3(-6 - (fTileSpacing*((TilesArray.GetLength(0)-1)*0.5f)), -13.2f, -4);
		SpawnTiles();

		WorldColor = MiscValues.GetWorldColor();
		// One part world colour to two parts white; pure red (1,0,0,1) gives about (1, 0.67, 0.67,
		// 1).
		WorldColorLight = (WorldColor + Color.white + Color.white)/3;

		BlackCurtain = myTransform.FindChild("Black").gameObject.renderer;

		// Hides only this object's own renderer; the tiles and the Black child have renderers of
		// their own.
		renderer.enabled = false;

		EventHandler.GamePaused += GamePaused;
		EventHandler.SignalTutorial += SignalTutorial;
	}

	/// <summary>
	/// Removes the handlers added in Start so the static events keep no reference to a destroyed
	/// platform.
	/// </summary>
	void OnDestroy()
	{
		EventHandler.GamePaused -= GamePaused;
		EventHandler.SignalTutorial -= SignalTutorial;
	}

	/// <summary>
	/// Turning the component off stops Update and OnGUI, which freezes the timer and hides the GUI.
	/// A DestroyTiles coroutine already running keeps going, because disabling a MonoBehaviour does
	/// not stop its coroutines.
	/// </summary>
	void GamePaused(bool bPaused)
	{
		if(bPaused)
			enabled = false;
		else
			enabled = true;
	}	

	/// <summary>
	/// Same switch as GamePaused, driven by a tutorial starting and ending.
	/// </summary>
	void SignalTutorial(bool bActive)
	{
		if(bActive)
			enabled = false;
		else
			enabled = true;
	}

	void Update ()
	{
		// OnDeck only waits for the platform to arrive. The timer runs only on the Game screen, so
		// it holds while the start and help screens are shown.
		if(PlatState == PlatStates.OnDeck)
			WatchPosition();
		else if(PlatState == PlatStates.Active)
		{
			if(GUIState == GUIStates.Game)
			{
				KeyboardWatcher();
				
				fSolveTimer -= Time.deltaTime;
				// At zero the current selection is submitted once and the round ends. Below 5.5
				// seconds a tick plays whenever the whole-second part changes, so crossing 5, 4,
				// 3, 2 and 1 gives one tick each, and crossing 0 takes this end branch instead.
				if(fSolveTimer <= 0)
				{
					CheckWord();
					StartPostTrapGUI();
				}
				else if(fSolveTimer < 5.5f && Mathf.Floor(fSolveTimer) != Mathf.Floor(fLastFrameSolveTimer))
					PlaySound(SFXTimer, 1.0f, 0.05f);
				
				// Must come after the comparison so that the next frame compares against this
				// frame's value.
				fLastFrameSolveTimer = fSolveTimer;
			}
		}
	}

	/// <summary>
	/// Reads Event.current, so it only gives results when called from OnGUI; KeyboardWatcher runs
	/// in Update and uses Input instead.
	/// </summary>
	bool TestKeyPress(KeyCode Key)
	{
		if(Event.current.type == EventType.KeyDown
		   && Event.current.keyCode == Key)
			return true;
		
		return false;
	}

	/// <summary>
	/// Prepares a new round: fresh letters, the Black curtain shown, a full timer (45 seconds, or
	/// 65 on difficulty 0) and a zero gold counter.
	/// </summary>
	void StartOnDeck()
	{
		PlatState = PlatStates.OnDeck;
		SetupTiles();

		BlackCurtain.enabled = true;

		fSolveTimer = fSolveTime;
		if(SaveData.iDifficultySetting == 0)
			fSolveTimer += 20;

		iGoldCounter = 0;
	}

	/// <summary>
	/// Called from WatchPosition only once, because the switch to Active stops further
	/// WatchPosition calls.
	/// </summary>
	void StartReady()
	{
		PlatState = PlatStates.Active;
		GameManager.StartTrap();
		// Passes how far past fTrapHomePosition the platform already is; at x = 5.8 that is 0.2.
		WorldManagerScript.DeActivateScrolling(fTrapHomePosition - myTransform.position.x);
		GUIState = GUIStates.Start;

		if(!SaveData.bTrapTutComp)
			EventHandler.TriggerStartTutorial("Trap01");
	}

	void StopTrapPlatform()
	{
		GameManager.StartRunning();
		PlatState = PlatStates.Ended;
	}

	/// <summary>
	/// Does nothing until Continue has set Ended. Clearing the parent stops the platform from
	/// following its landmark.
	/// </summary>
	public void Deactivate()
	{
		if(PlatState != PlatStates.Ended)
			return;

		myTransform.parent = null;
		enabled = false;
	}

	/// <summary>
	/// Resets the round first, then parents the platform to the landmark so it moves with it until
	/// Deactivate detaches it.
	/// </summary>
	public void Queue(StageData sd)
	{
		StartOnDeck();
		myTransform.position = sd.LandMarkTransform.position;
		myTransform.parent = sd.LandMarkTransform;
	}

	/// <summary>
	/// Checked every frame while OnDeck; the first frame with x below fTrapHomePosition starts the
	/// round.
	/// </summary>
	void WatchPosition()
	{
		if(myTransform.position.x < fTrapHomePosition)
			StartReady();
	}

	/// <summary>
	/// Creates the 5-by-3 tile objects once, from Start, parents them to the platform, and gives
	/// each tile's script this platform and its two grid indices.
	/// </summary>
	void SpawnTiles()
	{
		for(int y = 0; y < TilesArray.GetLength(0); y++)
		{
			for(int x = 0; x < TilesArray.GetLength(1); x++)
			{
				// Tile position = platform position + offset + (first index * 2, second index * 2,
				// 0); index (4, 2) lands at the offset plus (8, 4, 0).
				TilesArray[y,x].Tile = (GameObject)Instantiate(TilePrefab, myTransform.position + vOffsetFromPlatform + new Vector3(y*fTileSpacing, x*fTileSpacing, 0), Quaternion.identity);
				TilesArray[y,x].TileTransform = TilesArray[y,x].Tile.transform;
				TilesArray[y,x].TileTransform.parent = myTransform;
				TilesArray[y,x].TileScript = TilesArray[y,x].Tile.GetComponent<TrapTileBehaviour>();
				TilesArray[y,x].TileScript.SetReferences(this, y, x);

				TilesArray[y,x].TileTransform.eulerAngles = new Vector3(0, 90, 0);
			}
		}
	}

	/// <summary>
	/// Draws letter entries from WordListManager in batches until at least 16 are collected,
	/// shuffles them, and gives the first 15 to the grid in lower case; leftover entries are
	/// discarded. Every tile is also unmarked and unlocked.
	/// </summary>
	void SetupTiles()
	{
		List<string> WordList = new List<string>();
		List<string> SecondaryList = new List<string>();

		bool bHasZ = false;

		while(WordList.Count < 16)
		{
			SecondaryList = WordListManager.GetTrapWord();

			// List.Contains compares whole entries, so this tests the batch for an entry equal to
			// &, Z or X. Only the first such batch per grid is kept; later ones are skipped
			// entirely.
			if(SecondaryList.Contains("&")
			   || SecondaryList.Contains("Z")
			   || SecondaryList.Contains("X"))
			{
				if(!bHasZ)
				{
					WordList.AddRange(SecondaryList);
					bHasZ = true;
				}
			}
			else
				WordList.AddRange(SecondaryList);
		}
		
		// Shuffles by moving a randomly chosen remaining entry into the new list until the source
		// is empty.
		List<string> FinalWordList = new List<string>();
		while(WordList.Count > 0)
		{
			int i = Random.Range(0, WordList.Count);
			FinalWordList.Add(WordList[i]);
			WordList.RemoveAt(i);
		}
		
		string ZWord = string.Empty;
		foreach(string s in FinalWordList)
			ZWord += "."+s;
		
		for(int y = 0; y < TilesArray.GetLength(0); y++)
		{
			for(int x = 0; x < TilesArray.GetLength(1); x++)
			{
				// Each tile takes the front of the shuffled list, so 15 entries are consumed in
				// order of the first index, then the second.
				TilesArray[y, x].TileScript.UpdateTileLetter(FinalWordList[0].ToLower());
				TilesArray[y, x].sTileLetter = FinalWordList[0].ToLower();
				FinalWordList.RemoveAt(0);
				TilesArray[y, x].TileScript.MarkTile(false);
				TilesArray[y, x].TileScript.UnlockTile();
				TilesArray[y, x].bLocked = false;
			}
		}
	}

	/// <summary>
	/// Switches every tile's activation in one pass; used when play starts and when the round ends.
	/// </summary>
	void ActivateTiles(bool b)
	{
		foreach(TrapTileData TTD in TilesArray)
			TTD.TileScript.ToggleActivation(b);
	}

	/// <summary>
	/// Rejects selections outside the Game screen, beyond 7 tiles, or on locked tiles; both callers
	/// already skip marked tiles.
	/// </summary>
	void TileSelected(int x, int y)
	{
		if(GUIState != GUIStates.Game)
			return;

		if(ActiveTiles.Count == 7 || TilesArray[x,y].bLocked == true)
			return;

		ActiveTiles.Add(new Vector2(x, y));

		TilesArray[x,y].TileScript.MarkTile(true);
		TilesArray[x,y].bMarked = true;

		UpdateWord();
	}

	/// <summary>
	/// Pops tiles newest first and unmarks each; asking for more than are selected just empties the
	/// list. UpdateWord runs even when nothing was removed.
	/// </summary>
	void RemoveLettersFromWord(int iLettersToRemove)
	{
		for(int x = 0; x < iLettersToRemove; x++)
		{
			if(ActiveTiles.Count > 0)
			{
				TilesArray[(int)ActiveTiles[ActiveTiles.Count-1].x, (int)ActiveTiles[ActiveTiles.Count-1].y].TileScript.MarkTile(false);
				TilesArray[(int)ActiveTiles[ActiveTiles.Count-1].x, (int)ActiveTiles[ActiveTiles.Count-1].y].bMarked = false;
				ActiveTiles.RemoveAt(ActiveTiles.Count-1);
			}
		}

		UpdateWord();
	}

	void ClearWord()
	{
		// 7 is the selection cap, so this always empties the selection.
		RemoveLettersFromWord(7);
	}

	/// <summary>
	/// Plays the select sound on every call, including after removals and clears.
	/// </summary>
	void UpdateWord()
	{
		PlaySound(SFXTileSelect, 1.0f, 0.1f);

		string Temp = string.Empty;
		for(int x = 0; x < ActiveTiles.Count; x++)
			Temp += TilesArray[(int)ActiveTiles[x].x, (int)ActiveTiles[x].y].sTileLetter;

		sWord = Temp;
	}

	/// <summary>
	/// Entry point for tile clicks; a click on an already marked tile does nothing.
	/// </summary>
	public void TileClickedOn(int x, int y)
	{
		if(TilesArray[x, y].bMarked == false)
			TileSelected(x, y);
	}

	/// <summary>
	/// Maps a typed letter to a tile: the first tile that is unlocked, unmarked and carries that
	/// letter in lower case is selected. Tiles are scanned by first index, then second, so with two
	/// free E tiles the lower-index one is taken.
	/// </summary>
	void KeyboardInput(string s)
	{
		// Stops input once the word has 7 characters, matching the tile cap.
		if(sWord.Length == 7)
			return;

		bool bWordFound = false;
		for(int x = 0; x < TilesArray.GetLength(0); x++)
		{
			for(int y = 0; y < TilesArray.GetLength(1); y++)
			{
				if(!TilesArray[x, y].bLocked
				   && !TilesArray[x, y].bMarked
				   && TilesArray[x, y].sTileLetter == s.ToLower())
				{
					// Counts as found even if TileSelected refuses it. The break leaves the inner
					// loop, and the check below leaves the outer one.
					TileSelected(x, y);
					bWordFound = true;
					break;
				}
			}

			if(bWordFound)
				break;
		}

		if(!bWordFound)
			Debug.Log("BAD KEY ENTERED!\n");
	}

	/// <summary>
	/// An accepted word locks its tiles for the rest of the round; either way the selection is
	/// cleared. An empty selection, as on time-out, is still passed to WordListManager.CheckWord.
	/// </summary>
	void CheckWord()
	{
		if(WordListManager.CheckWord(sWord))
		{
			foreach(Vector2 Tile in ActiveTiles)
			{
				TilesArray[(int)Tile.x, (int)Tile.y].TileScript.LockTile();
				TilesArray[(int)Tile.x, (int)Tile.y].bLocked = true;
			}

			ClearWord();

			// Locking happens first, so this test already sees the accepted word's tiles as
			// locked.
			CheckIfAllWordsFound();

			PlaySound(SFXWordAccept, 1.0f, 0);
		}

		else
		{
			ClearWord();

			PlaySound(SFXWordReject, 1.0f, 0);
		}
	}

	/// <summary>
	/// Ends the round early once no tile is left unlocked.
	/// </summary>
	void CheckIfAllWordsFound()
	{
		bool bFound = false;
		for(int x = 0; x < TilesArray.GetLength(0); x++)
		{
			for(int y = 0; y < TilesArray.GetLength(1); y++)
			{
				if(!TilesArray[x, y].bLocked)
					bFound = true;
			}
		}

		if(!bFound)
			StartPostTrapGUI();
	}

	/// <summary>
	/// Polled each Update on the Game screen. Letters go to KeyboardInput, Return or Space submit,
	/// Tab submits and ends the round, and Backspace drops the newest letter.
	/// </summary>
	void KeyboardWatcher()
	{
		// Ready resets the counter to 0, so the first call raises it to 1 and returns; input is
		// first read on the second frame of play.
		iKeyboardWatcherDelay++;
		if(iKeyboardWatcherDelay < 2)
			return;

		if(Input.GetKeyDown(KeyCode.A))
			KeyboardInput("A");

		if(Input.GetKeyDown(KeyCode.B))
			KeyboardInput("B");

		if(Input.GetKeyDown(KeyCode.C))
			KeyboardInput("C");

		if(Input.GetKeyDown(KeyCode.D))
			KeyboardInput("D");

		if(Input.GetKeyDown(KeyCode.E))
			KeyboardInput("E");

		if(Input.GetKeyDown(KeyCode.F))
			KeyboardInput("F");

		if(Input.GetKeyDown(KeyCode.G))
			KeyboardInput("G");

		if(Input.GetKeyDown(KeyCode.H))
			KeyboardInput("H");

		if(Input.GetKeyDown(KeyCode.I))
			KeyboardInput("I");

		if(Input.GetKeyDown(KeyCode.J))
			KeyboardInput("J");

		if(Input.GetKeyDown(KeyCode.K))
			KeyboardInput("K");

		if(Input.GetKeyDown(KeyCode.L))
			KeyboardInput("L");

		if(Input.GetKeyDown(KeyCode.M))
			KeyboardInput("M");

		if(Input.GetKeyDown(KeyCode.N))
			KeyboardInput("N");

		if(Input.GetKeyDown(KeyCode.O))
			KeyboardInput("O");

		if(Input.GetKeyDown(KeyCode.P))
			KeyboardInput("P");

		if(Input.GetKeyDown(KeyCode.R))
			KeyboardInput("R");

		if(Input.GetKeyDown(KeyCode.S))
			KeyboardInput("S");

		if(Input.GetKeyDown(KeyCode.T))
			KeyboardInput("T");

		if(Input.GetKeyDown(KeyCode.U))
			KeyboardInput("U");

		if(Input.GetKeyDown(KeyCode.V))
			KeyboardInput("V");

		if(Input.GetKeyDown(KeyCode.W))
			KeyboardInput("W");

		if(Input.GetKeyDown(KeyCode.X))
			KeyboardInput("X");

		if(Input.GetKeyDown(KeyCode.Y))
			KeyboardInput("Y");

		if(Input.GetKeyDown(KeyCode.Z))
			KeyboardInput("Z");

		if(Input.GetKeyDown(KeyCode.Return)
		   || Input.GetKeyDown(KeyCode.Space))
			CheckWord();

		if(Input.GetKeyDown(KeyCode.Tab))
		{
			CheckWord();
			StartPostTrapGUI();
		}

		if(Input.GetKeyDown(KeyCode.Backspace))
			RemoveLettersFromWord(1);
	}



	/// <summary>
	/// Draws only while Active, so the GUI appears from StartReady and disappears once Continue
	/// sets Ended.
	/// </summary>
	void OnGUI()
	{
		if(PlatState == PlatStates.Active)
		{
			// Each draw method adds its live buttons again below, so the list covers only the
			// current screen.
			HoverRectangles.Clear();

			if(GUIState == GUIStates.Start)
				DrawMainGUI();

			else if(GUIState == GUIStates.Game)
				DrawGameGUI();

			else if(GUIState == GUIStates.Finished)
				DrawFinishedGUI();

			else if(GUIState == GUIStates.HelpScreen)
				DrawHelpScreen();

			// Runs after drawing so HoverChecker sees the button areas from this pass.
			HoverChecker.AudioHoverChecker(HoverRectangles);
			hover = GUI.tooltip;
		}
	}

	void DrawMainGUI()
	{
		// Bar
		GUI.color = WorldColor;
		GUI.DrawTexture(new Rect(0, Screen.height/2 - 32, Screen.width, 60), LightGreyBar);

		// Line 1
		GUI.color = WorldColor;
		GUI.DrawTexture(new Rect(0, Screen.height - 32, Screen.width, 1), LightGreyBar);

		// Title
		GUI.color = GreyColor;
		GUI.skin = Title;
		GUI.Label(new Rect(0, Screen.height/2 - 32, Screen.width, 50), "Devious Trap");



		GUI.color = Color.white;



		GUI.skin = ReadyButton;
		// Ready can also come from Return or R. It hides the curtain, restarts the keyboard delay
		// and activates the tiles.
		if(GUI.Button(new Rect(Screen.width/2 - 128, Screen.height/2 + 125, 256, 48), "Ready") ||
		   TestKeyPress(KeyCode.Return) ||
		   TestKeyPress(KeyCode.R))
		{
			GUIState = GUIStates.Game;
			BlackCurtain.enabled = false;
			iKeyboardWatcherDelay = 0;
			EventHandler.TriggerPlayMouseDownSound(null, 1.0f, 0.1f);
			ActivateTiles(true);
		}
		HoverRectangles.Add(new Rect(Screen.width/2 - 128, Screen.height/2 + 125, 256, 48));


		// Help Button
		GUI.skin = HelpButton;
		GUI.color = WorldColor;
		if(GUI.Button(new Rect(Screen.width/2 - 32, Screen.height - 64, 64, 64), string.Empty) ||
		   TestKeyPress(KeyCode.H))
		{
			GUIState = GUIStates.HelpScreen;
			EventHandler.TriggerPlayMouseDownSound(null, 1.0f, 0.1f);
		}
		HoverRectangles.Add(new Rect(Screen.width/2 - 32, Screen.height - 64, 64, 64));
	}

	/// <summary>
	/// Shows either the how-to-play page or the controls page. bControlsScreen persists between
	/// visits, so help reopens on the page last shown.
	/// </summary>
	void DrawHelpScreen()
	{
		GUI.color = WorldColor;
		GUI.DrawTexture(new Rect(Screen.width/2 - 212, Screen.height - 520, 212*2, 413), HelpScreenColorables);
		GUI.color = Color.white;

		GUI.DrawTexture(new Rect(Screen.width/2 - 212, Screen.height - 520, 212*2, 413), HelpScreenBackground);

		if(!bControlsScreen)
			GUI.DrawTexture(new Rect(Screen.width/2 - 212, Screen.height - 520, 212*2, 413), HelpScreen);
		else
			GUI.DrawTexture(new Rect(Screen.width/2 - 212, Screen.height - 520, 212*2, 413), ControlsScreen);

		GUI.skin = ControlsButton;
		// In touch mode neither page toggle is drawn or read from the keyboard.
		if(!bControlsScreen && !MiscValues.IsTouchMode())
		{
			if(GUI.Button(new Rect(Screen.width/2 - 64, Screen.height - 80, 128, 30), "Controls") ||
			   TestKeyPress(KeyCode.Return) ||
			   TestKeyPress(KeyCode.C))
			{
				// Return flips the page from either side, while C only opens controls and H only
				// returns to how-to-play.
				bControlsScreen = !bControlsScreen;
				EventHandler.TriggerPlayMouseDownSound(null, 1.0f, 0.1f);
			}
		}
		else if(!MiscValues.IsTouchMode())
		{
			if(GUI.Button(new Rect(Screen.width/2 - 64, Screen.height - 80, 128, 30), "How to Play") ||
			   TestKeyPress(KeyCode.Return) ||
			   TestKeyPress(KeyCode.H))
			{
				bControlsScreen = !bControlsScreen;
				EventHandler.TriggerPlayMouseDownSound(null, 1.0f, 0.1f);
			}
		}
		HoverRectangles.Add(new Rect(Screen.width/2 - 64, Screen.height - 80, 128, 30));

		GUI.skin = BackButton;
		GUI.color = WorldColor;


		GUI.DrawTexture(new Rect(-40, Screen.height - 20, Screen.width/2, 1), LightGreyBar);
		GUI.DrawTexture(new Rect(Screen.width/2+40, Screen.height - 20, Screen.width/2, 1), LightGreyBar);

		GUI.color = Color.white;
		if(GUI.Button(new Rect(Screen.width/2 - 56, Screen.height - 30, 112, 30), "Back") ||
		   TestKeyPress(KeyCode.B) ||
		   TestKeyPress(KeyCode.Backspace))
		{
			GUIState = GUIStates.Start;
			EventHandler.TriggerPlayMouseDownSound(null, 1.0f, 0.1f);
		}
		HoverRectangles.Add(new Rect(Screen.width/2 - 56, Screen.height - 30, 112, 30));
	}

	/// <summary>
	/// Above 10 seconds the timer circle stays plain. From 10 down it shows the alternate circle
	/// when the fractional part is 0.5 or more: 8.3 gives Ceil 9 - 8.3 = 0.7 and the plain circle,
	/// while 8.7 gives 0.3 and the alternate, so it flashes once per second.
	/// </summary>
	void DrawGameGUI()
	{
		GUI.color = Color.white;

		// Timer
		if(fSolveTimer > 10 || Mathf.Ceil(fSolveTimer) - fSolveTimer > 0.5f)
			GUI.DrawTexture(new Rect(Screen.width/2 - 48, Screen.height/2 - 76, 96, 96), TimerCircle);
		else
			GUI.DrawTexture(new Rect(Screen.width/2 - 48, Screen.height/2 - 76, 96, 96), TimerCircleAlt);

		GUI.skin = Timer;
		GUI.color = new Color(20, 20, 20, 255)/255;
		// Shows the time rounded up, so 0.2 seconds left reads 1.
		GUI.Label(new Rect(Screen.width/2-32, Screen.height/2 - 98, 64, 64), string.Empty+Mathf.Ceil(fSolveTimer));

		// Word Display box
		GUI.color = Color.white;
		GUI.DrawTexture(new Rect(Screen.width/2 - 175, Screen.height/2 - 30, 350, 45), WordDisplayBar);
		GUI.skin = WordDisplay;
		GUI.color = WorldColorLight;
		GUI.Label(new Rect(Screen.width/2 - 175, Screen.height/2 - 29, 350, 45), sWord.ToUpper());

		GUI.color = Color.white;

		// Clear Button
		if(ActiveTiles.Count > 0)
		{
			// Clear needs at least one selected tile. Otherwise a locked-style button is drawn;
			// its click is ignored and it is left out of the hover list.
			GUI.skin = ClearButton;

			if(GUI.Button(new Rect(Screen.width/2 - 150, Screen.height/2 + 20, 128, 48), "Clear"))
				ClearWord();

			HoverRectangles.Add(new Rect(Screen.width/2 - 150, Screen.height/2 + 20, 128, 48));
		}
		else
		{
			GUI.skin = ClearButtonLocked;
			GUI.Button(new Rect(Screen.width/2 - 150, Screen.height/2 + 20, 128, 48), "Clear");
		}

		// Submit Button
		if(ActiveTiles.Count > 2)
		{
			// Submit needs three or more selected tiles; the keyboard submit in KeyboardWatcher
			// has no such limit.
			GUI.skin = SubmitButton;

			if(GUI.Button(new Rect(Screen.width/2 + 150 - 128, Screen.height/2 + 20, 128, 48), "Submit"))
				CheckWord();

			HoverRectangles.Add(new Rect(Screen.width/2 + 150 - 128, Screen.height/2 + 20, 128, 48));
		}
		else
		{
			GUI.skin = SubmitButtonLocked;
			GUI.Button(new Rect(Screen.width/2 + 150 - 128, Screen.height/2 + 20, 128, 48), "Submit");
		}

		// Lines
		GUI.color = WorldColor;
		GUI.DrawTexture(new Rect(Screen.width/2 - 150, Screen.height/2 + 65, 300, 1), LightGreyBar);
		GUI.DrawTexture(new Rect(Screen.width/2 - 150, Screen.height - 55, 300, 1), LightGreyBar);

		GUI.color = Color.white;

		// Finished Button
		GUI.skin = EndButton;
		// Same ending as Tab: submit the current selection, then finish.
		if(GUI.Button(new Rect(Screen.width/2 - 64, Screen.height - 45, 128, 48), "Finished"))
		{
			CheckWord();
			StartPostTrapGUI();
		}
		HoverRectangles.Add(new Rect(Screen.width/2 - 64, Screen.height - 45, 128, 48));
	}

	/// <summary>
	/// Switches to the results screen: drops the selection, collects the tiles still unlocked,
	/// starts their destruction, and deactivates the tiles.
	/// </summary>
	void StartPostTrapGUI()
	{
		// CheckWord may already have called this through CheckIfAllWordsFound before its caller
		// calls it again. Without this guard, that second call would start a second DestroyTiles.
		if (GUIState == GUIStates.Finished) return;
		GUIState = GUIStates.Finished;
		ClearWord();
		GetRemainingTiles();
		ActivateTiles(false);
	}

	void GetRemainingTiles()
	{
		// Kept as a field because DrawFinishedGUI reads its count every frame to choose the
		// rating.
		RemainingTiles.Clear();
		List<Vector2> TempTileList = new List<Vector2>();
		
		for(int y = 0; y < TilesArray.GetLength(0); y++)
		{
			for(int x = 0; x < TilesArray.GetLength(1); x++)
			{
				if(!TilesArray[y, x].bLocked)
					TempTileList.Add(new Vector2(y, x));
			}
		}

		// This random order decides which tile explodes first.
		while(TempTileList.Count > 0)
		{
			int i = Random.Range(0, TempTileList.Count);
			RemainingTiles.Add(TempTileList[i]);
			TempTileList.RemoveAt(i);
		}

		StartCoroutine(DestroyTiles());
	}

/// <summary>
/// Unlocked tiles at the end of the round, in random order; empty means every tile was used.
/// </summary>
List<Vector2> RemainingTiles = new List<Vector2>();

	/// <summary>
	/// Plays out the result over several frames; Continue appears only after it finishes.
	/// </summary>
	IEnumerator DestroyTiles()
	{
		bContinueAvailable = false;
		if(RemainingTiles.Count == 0)
		{
			// Give Gold
			iGoldToGive = Mathf.Max(200, (int)(PartyInventoryManager.GetPartyGold()*0.2f));
			PartyInventoryManager.GivePartyGold(iGoldToGive, false);

			yield return new WaitForSeconds(0.5f);
			// In touch mode the reward sound plays once, quietly, before counting; otherwise it
			// plays on every tick.
			if(MiscValues.IsTouchMode())
				PlaySound(SFXGoldReward, 0.2f, 0.1f);
			while(iGoldCounter < iGoldToGive)
			{
				// Step is 4 percent of the reward, at least 1. For 610 the step is 24, so the 26th
				// step would reach 624 and is clamped back to 610.
				iGoldCounter += Mathf.Max(1, (int)(iGoldToGive*fTickRate));
				if(!MiscValues.IsTouchMode())
					PlaySound(SFXGoldReward, 1.0f, 0.1f);
				if(iGoldCounter > iGoldToGive)
					iGoldCounter = iGoldToGive;
				yield return new WaitForSeconds(fTickWaitRate);
			}

			bContinueAvailable = true;
		}

		else
		{
			yield return new WaitForSeconds(0.75f);
			foreach(Vector2 V in RemainingTiles)
			{
				TilesArray[(int)V.x, (int)V.y].TileScript.ExplodeTile();
				PlaySound(SFXTileExplode, 1.0f, 0.2f);
				PlaySound(SFXArrows, 0.5f, 0.2f);
				ArrowParticle.Emit(1);
				yield return new WaitForSeconds(0.1f);
				// Each remaining tile costs fHealthLostPerTile after a 0.1 second wait; four tiles
				// give four calls of 0.1 over about 0.4 seconds, after the initial 0.75.
				PartyManager.ApplyTrapDamage(fHealthLostPerTile);
				PlaySound(SFXImpact, 0.5f, 0.2f);
				EventHandler.TriggerCameraShake(0.2f, 3, 0.04f);
			}
			bContinueAvailable = true;
		}
	}

	/// <summary>
	/// Damage passed to PartyManager.ApplyTrapDamage for each tile left unlocked.
	/// </summary>
	float fHealthLostPerTile = 0.1f;

	/// <summary>
	/// Results screen, rated by the number of tiles left: 0 is Perfect with the gold counter, 1 or
	/// 2 is Great, 3 to 5 is Not Bad, and 6 or more is Bad News.
	/// </summary>
	void DrawFinishedGUI()
	{
		GUI.color = WorldColor;
		GUI.DrawTexture(new Rect(0, Screen.height/2 - 42, Screen.width, 60), LightGreyBar);

		GUI.color = GreyColor;
		GUI.skin = Title;

		if(RemainingTiles.Count == 0)
		{
			GUI.Label(new Rect(0, Screen.height/2 - 40, Screen.width, 50), "Perfect");

			GUI.skin = Subtitle;
			GUI.color = WorldColorLight;
			GUI.Label(new Rect(0, Screen.height/2 + 25, Screen.width, 76), "You take no damage, and earn a bonus");

			// Shows iGoldCounter, which DestroyTiles raises as it animates, rather than the final
			// reward.
			GUI.skin = GoldDisplaySkin;
			GUI.Label(new Rect(Screen.width/2 - 150, Screen.height/2 + 150, 300, 30), new GUIContent(iGoldCounter+"  Gold", GoldTexture));

		}
		else if(RemainingTiles.Count < 3)
		{
			GUI.Label(new Rect(0, Screen.height/2 - 40, Screen.width, 50), "Great");

			GUI.skin = Subtitle;
			GUI.color = WorldColorLight;
			GUI.Label(new Rect(0, Screen.height/2 + 20, Screen.width, 76), "You take a tiny bit of damage");
		}
		else if(RemainingTiles.Count < 6)
		{
			GUI.Label(new Rect(0, Screen.height/2 - 40, Screen.width, 50), "Not Bad");

			GUI.skin = Subtitle;
			GUI.color = WorldColorLight;
			GUI.Label(new Rect(0, Screen.height/2 + 20, Screen.width, 76), "You take a small amount of damage");
		}
		else
		{
			GUI.Label(new Rect(0, Screen.height/2 - 40, Screen.width, 50), "Bad News");

			GUI.skin = Subtitle;
			GUI.color = WorldColorLight;
			GUI.Label(new Rect(0, Screen.height/2 + 20, Screen.width, 76), "You take a large amount of damage");
		}

		// Nothing below is drawn until DestroyTiles has finished.
		if(!bContinueAvailable)
			return;

		GUI.color = WorldColor;
		GUI.DrawTexture(new Rect(-82.0f, Screen.height - 32, Screen.width/2, 1), LightGreyBar);
		GUI.DrawTexture(new Rect(Screen.width/2+82, Screen.height - 32, Screen.width/2, 1), LightGreyBar);

		GUI.skin = ContinueButton;
		GUI.color = Color.white;
		if(GUI.Button(new Rect(Screen.width/2 - 56, Screen.height - 46, 112, 32), "Continue") ||
		   TestKeyPress(KeyCode.Return) ||
		   TestKeyPress(KeyCode.C))
		{
			// Sets Ended, which also stops this GUI from being drawn.
			StopTrapPlatform();
			EventHandler.TriggerPlayMouseDownSound(null, 1.0f, 0.1f);
		}
		HoverRectangles.Add(new Rect(Screen.width/2 - 56, Screen.height - 46, 112, 32));
	}

	/// <summary>
	/// Uses this object's one AudioSource. Volume is the saved volume times the modifier; pitch is
	/// random within fPitch of 1, or exactly 1 when fPitch is 0, so 0.1 gives a pitch between 0.9
	/// and 1.1.
	/// </summary>
	void PlaySound(AudioClip Clip, float fVolumeModifier, float fPitch)
	{
		audio.volume = SaveData.fAudioVolume*fVolumeModifier;
		audio.pitch = 1.0f;
		if(fPitch != 0)
			audio.pitch = Random.Range(1.0f - fPitch, 1.0f + fPitch);
		audio.PlayOneShot(Clip);
	}
}
