using UnityEngine;
using System.Collections;
using System.Collections.Generic;

//This script controls the Chesr Encounter
public class ChestPlatform : MonoBehaviour {

    private WorldManager WorldManagerScript;
    private Transform myTransform;
    private Renderer myChestRenderer;
    public Material ChestOpen;
    public Material ChestClosed;

    private ParticleSystem ChestOpenParticle;
    float fChestHomePosition = 6;

    //Various enums for tracking state
    enum PlatStates { Idle, OnDeck, Active, Ended };
    PlatStates PlatState;
    enum GUIStates { Start, Game, Finished, Rewards, HelpScreen};
    GUIStates GUIState;
    bool bDragSelectWatch;

    //Tile/Letter Values
    public GameObject TilePrefab;
    /// <summary>
    /// Indexed [column, row]: five letter columns, each with two candidate tiles. Every x/y pair
    /// passed to TilesArray elsewhere follows this order.
    /// </summary>
    ChestTileData[, ] TilesArray = new ChestTileData[5, 2];
    string[, ] TileCharacters = new string[5, 2]; //Store the selected tiles
    List<string> WordToFind = new List<string>();
    Vector3 vOffsetFromPlatform;
    float fTileSpacingX = 2.5f;
    float fTileSpacingY = 1.8f;
    /// <summary>
    /// Pool for decoy letters. Letters listed more than once are more likely to be drawn.
    /// </summary>
    string[] LetterArray = new string[]{ "A", "B", "C", "D", "E", "F", "G", "H", "I", "J", "K", "L", "M", "N", "O", "P", "R", "S", "T", "U", "V", "W", "X", "Y", "Z", "A", "B", "C", "D", "E", "F", "G", "H", "I", "L", "M", "N", "O", "P", "R", "S", "T", "U", "A", "E", "I", "L", "M", "N", "O", "R", "S", "T", "U" };
    /// <summary>
    /// Refilled from LetterArray on each SetupTiles. RandomCharacter removes each pick, so decoys
    /// in one round are drawn without replacement.
    /// </summary>
    List<string> TempLetterList = new List<string>();

    //Word/Letter Tracking and Word Checking Stuff
    string sWord = string.Empty;
    /// <summary>
    /// Lower-case target word built from the five letters WordListManager returned.
    /// </summary>
    string sWordToFind;
    string sWordFound;
    string sDefinition;
    List<Vector2> ActiveTiles = new List<Vector2>();
    float fSolveTimer;
    /// <summary>
    /// Base seconds per round. StartOnDeck adds 20 on difficulty setting 0, giving 45.
    /// </summary>
    float fSolveTime = 25;
    /// <summary>
    /// Previous frame's timer value, used to spot when the timer crosses a whole second for the
    /// tick sound.
    /// </summary>
    float fLastFrameSolveTimer;

    //For drawing the line connecting letters
    public LineRenderer lrenderprefab;
    /// <summary>
    /// Four segments are enough to join five selected tiles in sequence.
    /// </summary>
    LineRenderer[] lrenderer = new LineRenderer[4];

    //Whether or not the word was found
    bool bWordFound;

    //List of Treasure acquired
    private bool bTreasureComplete;
    List<TreasureTemplate> TreasureList = new List<TreasureTemplate>();
    List<TreasureTemplate> TreasureToDisplay = new List<TreasureTemplate>();

    //World Color Stuff
    Color WorldColor;
    Color WorldColorLight;
    string lasthover = string.Empty;
    string hover = string.Empty;
    bool bHideGUIText;
    /// <summary>
    /// Colour channels are given in 0-255 and divided by 255, so this is 40/255 grey, fully opaque.
    /// </summary>
    Color GreyColor = new Color(40, 40, 40, 255) / 255;

    //Black Curtain
    Renderer BlackCurtain;
    float fEnterTimer;

    //GUI Stuff
    public GUISkin UseButton;
    public GUISkin HeroPortrait;
    public GUISkin CancelButton;
    public Texture LightGreyBar;
    public Texture RealGreyBar;
    public Texture TimerCircle;
    public Texture TimerCircleAlt;
    public Texture TileFrame;
    public Texture BarDetailLong;
    public GUISkin Title;
    public GUISkin Subtitle;
    public GUISkin ReadyButton;
    public GUISkin HelpButton;
    public GUISkin WordDisplay;
    public GUISkin Timer;
    public GUISkin SubmitButton;
    public GUISkin SubmitButtonLocked;
    public GUISkin ClearButton;
    public GUISkin ClearButtonLocked;
    public GUISkin OutcomeText;
    public GUISkin OutcomeDetails;
    public GUISkin DefinitionSkin;
    public GUISkin ContinueButton;
    public GUISkin TreasureDisplaySkin;

    bool bControlsScreen;
    public GUISkin BackButton;
    public GUISkin ControlsButton;
    public Texture HelpScreenColorables;
    public Texture HelpScreenBackground;
    public Texture HelpScreen;
    public Texture ControlsScreen;

    //Keyboard watcher - ignores keyboard input for the first few frames so we don't trigger it immediately
    int iKeyboardWatcherDelay;

    //List of Hover rectangles for sound player
    List<Rect> HoverRectangles = new List<Rect>();

    //Sound Effects
    public AudioClip SFXTileSelect;
    public AudioClip SFXAcceptWord;
    public AudioClip SFXRejectWord;
    public AudioClip SFXTimer;
    public AudioClip SFXOpenChest;
    public AudioClip SFXGiftPresent;

    // Use this for initialization
    void Start() {
        myTransform = transform;

        GameObject TempGO = GameObject.Find("WorldManager");
        WorldManagerScript = TempGO.GetComponent<WorldManager>();

        myChestRenderer = myTransform.FindChild("Prop_Chest").gameObject.GetComponent<Renderer>();
        ChestOpenParticle = myTransform.FindChild("ChestOpen").gameObject.GetComponent<ParticleSystem>();

        PlatState = PlatStates.Idle;

        //Determine offset from platform for spawning tile prefabs
        vOffsetFromPlatform = new Vector3(-6 - (fTileSpacingX * 2), -14, -4);
        // Tiles are created once here and reused. Each later encounter only changes their letters
        // in SetupTiles.
        SpawnTiles();

        WorldColor = MiscValues.GetWorldColor();
        // Blends two parts white with one part world colour, giving a light tint of the world
        // colour.
        WorldColorLight = ((WorldColor + Color.white) + Color.white) / 3; //I'm not sure why this is so dumb, but it is;
        BlackCurtain = myTransform.FindChild("Black").gameObject.renderer;

        //Create as many line renderers as we need
        for (int i = 0; i < lrenderer.Length; i++) {
            // Spawned far off-screen. UpdateLine places them once two or more tiles are selected.
            lrenderer[i] = (LineRenderer)Instantiate(lrenderprefab, new Vector3(-1000, -1000, -1000), Quaternion.identity);
            lrenderer[i].transform.parent = myTransform;
            // A single vertex draws nothing, which is how an unused segment stays hidden.
            lrenderer[i].SetVertexCount(1);
        }

        // Hides this object's own renderer. The chest, tiles and curtain have their own renderers.
        renderer.enabled = false;

        // Handlers are removed in OnDestroy so the static events hold no reference to a destroyed
        // chest.
        EventHandler.GamePaused += GamePaused;
        EventHandler.SignalTutorial += SignalTutorial;
    }

    private void OnDestroy() {
        EventHandler.GamePaused -= GamePaused;
        EventHandler.SignalTutorial -= SignalTutorial;
    }

    /// <summary>
    /// Pausing always disables Update. Unpausing does not re-enable it while a tutorial is running;
    /// SignalTutorial re-enables it when the tutorial ends.
    /// </summary>
    private void GamePaused(bool bPaused) {
        if(bPaused) {
            enabled = false;
        }
        else if(!GameManager.IsTutorialActive()) {
            enabled = true;
        }
    }

    private void SignalTutorial(bool bActive) {
        if(bActive) {
            enabled = false;
        }
        else {
            enabled = true;
        }
    }

    // Update is called once per frame
    void Update() {

        if (PlatState == PlatStates.OnDeck) {
            WatchPosition();
        }
        //Active - We're here
        else if (PlatState == PlatStates.Active && GUIState == GUIStates.Game) {
            // Keys are polled only during the Game GUI state, so letters typed on other screens
            // never build a word.
            KeyboardWatcher(); //Simulate Button Selection with Keyboard

            fSolveTimer -= Time.deltaTime;

            // On timeout the current selection is checked once. If it is not accepted, CheckWord
            // leaves GUIState at Game, so the failure screen is started here with bWordFound still
            // false.
            if (fSolveTimer <= 0) {
                CheckWord();
                if (GUIState == GUIStates.Game)
                    StartPostChestGUI();
            }
            else if (fSolveTimer < 5.5f && Mathf.Floor(fSolveTimer) != Mathf.Floor(fLastFrameSolveTimer))
                PlaySound(SFXTimer, 1, 0.05f);

            // Must be stored after the tick comparison, or the crossing would never be seen.
            fLastFrameSolveTimer = fSolveTimer;

            if (bDragSelectWatch)
                DragSelectWatch();
        }
    }

    /*========================================================
     * Event Handler
     *======================================================*/
    
    //Test for key press
    bool TestKeyPress(KeyCode Key) {
        // OnGUI runs several times per frame. Checking only keyDown events makes each press count
        // once.
        if (Event.current.type == EventType.keyDown && Event.current.keyCode == Key)
            return true;
        return false;
    }

    //Start moving the chest platform
    void StartOnDeck() {
        PlatState = PlatStates.OnDeck;
        // Picks the word and relabels the tiles before the platform arrives, so the letters are
        // already in place when it comes into view.
        SetupTiles();
        BlackCurtain.enabled = true;
        myChestRenderer.material = ChestClosed;
        bWordFound = false;
        // Timer is reset here, not in StartReady, so it holds its full value until the Game state
        // starts counting down.
        fSolveTimer = fSolveTime;
        if(SaveData.iDifficultySetting == 0)
            fSolveTimer += 20;
        TreasureList.Clear();
    }

    //The platform has arrived - start the game
    void StartReady() {
        PlatState = PlatStates.Active;
        GameManager.StartPreChest();
        // Passes the distance still to travel to the home X so scrolling can stop with the chest
        // in place.
        WorldManagerScript.DeActivateScrolling(fChestHomePosition - myTransform.position.x);
        GUIState = GUIStates.Start;

        if(!SaveData.bChestTutComp)
            EventHandler.TriggerStartTutorial("Chest01");

        // Reset so the finished screen's 0.2 s entry delay counts from zero in each encounter.
        fEnterTimer = 0;
    }

    //Chest complete
    void StopChestPlatform() {
        GameManager.StartRunning();
        PlatState = PlatStates.Ended;
    }

    //Deactive the chest encounter
    public void Deactivate() {
        // Only an ended encounter detaches and disables itself. Calls in any other state are
        // ignored.
        if (PlatState == PlatStates.Ended) {
            //The chest is no longer parented
            myTransform.parent = null;
            ChestOpenParticle.Stop();

            //Disable self
            enabled = false;
        }
    }

    /*========================================================
	 * Setup
	 * ======================================================*/

    //Summoned by the stage manager - chest in queue to arrive
    public void Queue(StageData sd) {
        StartOnDeck();
        // Position is copied before parenting, so the chest starts on the landmark and then moves
        // with it toward the home X.
        myTransform.position = sd.LandMarkTransform.position;
        myTransform.parent = sd.LandMarkTransform;
    }

    //Watch the platform arriving
    void WatchPosition() {
        // The platform scrolls toward negative X; passing the home X starts the encounter once.
        if (myTransform.position.x < fChestHomePosition)
            StartReady();
    }

    //When the encounter starts, create tiles and set their appropriate letter.
    void SpawnTiles() {
        for (int y = 0; y < 5; y++) {
            for (int x = 0; x < 2; x++) {

                // Column y is spaced along X and row x along Y, matching the [column, row] layout
                // of TilesArray.
                TilesArray[y, x].Tile = (GameObject)Instantiate(TilePrefab, (myTransform.position + vOffsetFromPlatform) +
                                                                new Vector3(y * fTileSpacingX, x * fTileSpacingY, 0), Quaternion.identity);

                TilesArray[y, x].TileTransform = TilesArray[y, x].Tile.transform;
                TilesArray[y, x].TileTransform.parent = myTransform;

                TilesArray[y, x].TileScript = TilesArray[y, x].Tile.GetComponent<ChestTileBehaviour>();
                // The tile is given its column and row, and reports them back through
                // TileClickedOn/TileSelected in that order.
                TilesArray[y, x].TileScript.SetReferences(this, y, x);

                TilesArray[y, x].TileTransform.eulerAngles = new Vector3(0, 90, 0);
            }
        }
    }

    //Pick a word, pick a random letter for the other tile
    void SetupTiles() {

        // Expects at least six entries: five letters at indices 0-4 and the definition at index 5.
        WordToFind = WordListManager.GetChestWord();

        TempLetterList = new List<string>(LetterArray);

        for (int y = 0; y < 5; y++) {
            List<string> ProcessLetter = new List<string>();

            //Get the right letter for the space and a random letter for the other
            ProcessLetter.Add(WordToFind[y]);
            ProcessLetter.Add(RandomCharacter(WordToFind[y]));

            //Now randomly choose
            List<string> OutList = new List<string>();
            // Shuffles the two letters so the correct one lands in row 0 or row 1 at random.
            while (ProcessLetter.Count > 0) {
                int i = Random.Range(0, ProcessLetter.Count);
                OutList.Add(ProcessLetter[i]);
                ProcessLetter.RemoveAt(i);
            }

            // The tile's displayed letter and the stored sTileLetter must stay the same.
            // UpdateWord and KeyboardInput read sTileLetter.
            TilesArray[y, 0].TileScript.UpdateTileLetter(OutList[0].ToLower());
            TilesArray[y, 0].sTileLetter = OutList[0].ToLower();
            TilesArray[y, 1].TileScript.UpdateTileLetter(OutList[1].ToLower());
            TilesArray[y, 1].sTileLetter = OutList[1].ToLower();
        }

        sDefinition = WordToFind[5];
        // The definition is removed so only the five letters are joined into sWordToFind below.
        WordToFind.RemoveAt(5);

        sWordToFind = string.Empty;
        foreach (string s in WordToFind)
            sWordToFind += s.ToLower();
        Debug.Log("The Chest Word is : " + sWordToFind + "\n" + sDefinition);
    }

    //This function is used to get a random character that doesn't match the provided string
    string RandomCharacter(string s) {
        string ReturnString = s;
        int index = 0;
        // Draws again until the pick differs from s. If every remaining pool entry equalled s,
        // this would never end.
        while (ReturnString == s) {
            index = Random.Range(0, TempLetterList.Count);
            ReturnString = TempLetterList[index].ToLower();
        }
        // Removes only the entry finally picked. Rejected draws stay in the pool.
        TempLetterList.RemoveAt(index);
        return ReturnString;
    }

    /*========================================================
	 * Player Input
	 * ======================================================*/
    public void TileSelected(int x, int y, string sSelectionMode) {
        // Clicks outside the Game state are ignored, so tiles cannot change the word on the start,
        // result or reward screens.
        if (GUIState != GUIStates.Game)
            return;

        // Selection order is kept in ActiveTiles. The word, the lines and backspace all depend on
        // that order.
        ActiveTiles.Add(new Vector2(x, y));
        TilesArray[x, y].TileScript.MarkTile(true);
        UpdateWord();

        // Only a drag start arms DragSelectWatch, which submits a full word on mouse release. A
        // click disarms it.
        if (sSelectionMode == "DRAG")
            bDragSelectWatch = true;
        else
            bDragSelectWatch = false;
    }

    //Remove Letters from the word
    void RemoveLettersFromWord(int iLettersToRemove) {
        for (int i = 0; i < iLettersToRemove; i++) {
            // Asking to remove more letters than are selected just stops at empty, which ClearWord
            // relies on with its fixed count of 5.
            if (ActiveTiles.Count > 0) {
                TilesArray[(int)ActiveTiles[ActiveTiles.Count - 1].x, (int)ActiveTiles[ActiveTiles.Count - 1].y].TileScript.MarkTile(false);
                ActiveTiles.RemoveAt(ActiveTiles.Count - 1);
            }
        }

        UpdateWord();
    }

    //If you pull the letters off the selector remove all the selected letters
    void ClearWord() {
        RemoveLettersFromWord(5);
    }

    //Update the current selected word
    void UpdateWord() {
        // Every change to the word, including clearing, plays the select sound.
        PlaySound(SFXTileSelect, 1, 0.1f);

        string sTempWord = string.Empty;
        for (int i = 0; i < ActiveTiles.Count; i++)
            sTempWord += TilesArray[(int)ActiveTiles[i].x, (int)ActiveTiles[i].y].sTileLetter;

        sWord = sTempWord;
        UpdateLine();
    }

    //When tiles are clicked on - reduce the word by relevant number of characters
    public void TileClickedOn(int x, int y, string sMode) {

        // The word length is the index of the next column to fill.
        int ActiveTileCount = sWord.Length;

        // A click on the next empty column extends the word. Clicks on columns past it are
        // ignored.
        if (x == ActiveTileCount)
            TileSelected(x, y, sMode);

        else if (x < ActiveTileCount) {
            // A click on an earlier column cuts the word back to that column, then selects the
            // clicked tile. For example, with 4 letters, a click on column 1 removes 3 letters and
            // then adds the new one.
            RemoveLettersFromWord(sWord.Length - x);
            TileSelected(x, y, sMode);
        }
    }

    //Watch to see if you're still dragging to select tiles
    void DragSelectWatch() {

        if (Input.GetMouseButtonUp(0)) {
            if (ActiveTiles.Count == 5 && bDragSelectWatch)
                CheckWord();
        }
    }

    //Okay yeah.
    //We need to simulate mouse clicky.
    //I repeat, we need to simulate mouse clicky.
    void KeyboardInput(string s) {

        // Already full. Typed letters are ignored until a letter is removed.
        if (sWord.Length == 5)
            return;

        bool bTileSelected = false;
        // Keyboard input can only fill the next column in order.
        int newX = sWord.Length;
        for (int y = 0; y < 2; y++) {

            // Row 0 is tested first. If both tiles in the column carried the key's letter, the
            // top-row tile would be selected.
            if (TilesArray[newX, y].sTileLetter == s.ToLower()) {
                TileSelected(newX, y, "CLICK");
                bTileSelected = true;
                break;
            }
        }

        if (!bTileSelected)
            Debug.Log("BAD KEY ENTERED!\n");
    }

    //Update the lines connecting the letters
    void UpdateLine() {

        foreach (LineRenderer lr in lrenderer) {
            // Every segment is reset first, so segments left over from a longer selection
            // disappear.
            lr.SetVertexCount(1);
        }

        //Use my trick from the basketball platform to figure out where the lines go
        if (ActiveTiles.Count > 1) {
            // Segment i joins selected tile i to tile i+1, so n tiles use n-1 of the four
            // renderers.
            for (int i = 0; i < ActiveTiles.Count - 1; i++) {
                lrenderer[i].SetVertexCount(2);
                Vector3 pos = TilesArray[(int)ActiveTiles[i].x,(int)ActiveTiles[i].y].TileTransform.position;
                lrenderer[i].SetPosition(0, pos + new Vector3(0, 1, 0.5f));
                pos = TilesArray[(int)ActiveTiles[i + 1].x, (int)ActiveTiles[i + 1].y].TileTransform.position;
                lrenderer[i].SetPosition(1, pos + new Vector3(0, 1, 0.5f));
                lrenderer[i].SetWidth(0.15f, 0.15f);
            }
        }
    }

    //Check to make sure that the word is correct
    void CheckWord() {
        // Any five-letter word WordListManager accepts counts as a success, not only sWordToFind.
        // DrawSuccessFinish handles the case where they differ.
        if (sWord.Length == 5 && WordListManager.CheckWord(sWord)) {
            //Good Word
            bWordFound = true;
            // Must run before anything else reads sWord, because StartPostChestGUI stores it and
            // then clears the selection.
            StartPostChestGUI();
            myChestRenderer.material = ChestOpen;
            ChestOpenParticle.Play();

            //Remember that the chest has been opened this world. - to prove you ain't a cheater
            SaveData.ChestOpened();

            PlaySound(SFXAcceptWord, 1, 0);
            PlaySound(SFXOpenChest, 1, 0);

        }
        else {
            //Bad word
            ClearWord();
            PlaySound(SFXRejectWord, 1, 0);
        }
    }

    /*========================================================
	 * Keyboard Input
	 * ======================================================*/

    //Test for letters
    void KeyboardWatcher() {

        iKeyboardWatcherDelay++;
        // Skips the first frame after Ready. The Return press that started the round in OnGUI
        // would otherwise be read here as a submit.
        if (iKeyboardWatcherDelay < 2)
            return;

        if (Input.GetKeyDown(KeyCode.A))
            KeyboardInput("A");
        if (Input.GetKeyDown(KeyCode.B))
            KeyboardInput("B");
        if (Input.GetKeyDown(KeyCode.C))
            KeyboardInput("C");
        if (Input.GetKeyDown(KeyCode.D))
            KeyboardInput("D");
        if (Input.GetKeyDown(KeyCode.E))
            KeyboardInput("E");
        if (Input.GetKeyDown(KeyCode.F))
            KeyboardInput("F");
        if (Input.GetKeyDown(KeyCode.G))
            KeyboardInput("G");
        if (Input.GetKeyDown(KeyCode.H))
            KeyboardInput("H");
        if (Input.GetKeyDown(KeyCode.I))
            KeyboardInput("I");
        if (Input.GetKeyDown(KeyCode.J))
            KeyboardInput("J");
        if (Input.GetKeyDown(KeyCode.K))
            KeyboardInput("K");
        if (Input.GetKeyDown(KeyCode.L))
            KeyboardInput("L");
        if (Input.GetKeyDown(KeyCode.M))
            KeyboardInput("M");
        if (Input.GetKeyDown(KeyCode.N))
            KeyboardInput("N");
        if (Input.GetKeyDown(KeyCode.O))
            KeyboardInput("O");
        if (Input.GetKeyDown(KeyCode.P))
            KeyboardInput("P");
        if (Input.GetKeyDown(KeyCode.Q))
            KeyboardInput("Q");
        if (Input.GetKeyDown(KeyCode.R))
            KeyboardInput("R");
        if (Input.GetKeyDown(KeyCode.S))
            KeyboardInput("S");
        if (Input.GetKeyDown(KeyCode.T))
            KeyboardInput("T");
        if (Input.GetKeyDown(KeyCode.U))
            KeyboardInput("U");
        if (Input.GetKeyDown(KeyCode.V))
            KeyboardInput("V");
        if (Input.GetKeyDown(KeyCode.W))
            KeyboardInput("W");
        if (Input.GetKeyDown(KeyCode.X))
            KeyboardInput("X");
        if (Input.GetKeyDown(KeyCode.Y))
            KeyboardInput("Y");
        if (Input.GetKeyDown(KeyCode.Z))
            KeyboardInput("Z");

        //Check Word
        if (Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.Space))
            CheckWord();

        //Backspace
        if (Input.GetKeyDown(KeyCode.Backspace))
            RemoveLettersFromWord(1);
    }

    /*========================================================
	 * On Screen GUI Functions
	 * ======================================================*/

    //GUI Functions are done at the end of each update to hide it behind all other GUIs
    void OnGUI() {
        // GUI is drawn only while the encounter is Active; On Deck and Ended states draw nothing.
        if (PlatState == PlatStates.Active) {

            // Rebuilt on every OnGUI pass from the buttons drawn in that pass, so the hover sound
            // checker only sees controls on the current screen.
            HoverRectangles.Clear();

            //Draw Main Screen;
            if (GUIState == GUIStates.Start)
                DrawMainGUI();
            else if (GUIState == GUIStates.Game)
                DrawGameGUI();
            else if (GUIState == GUIStates.Finished)
                DrawFinishedGUI();
            else if (GUIState == GUIStates.Rewards)
                DrawRewardsGUI();
            else if (GUIState == GUIStates.HelpScreen)
                DrawHelpScreen();

            HoverChecker.AudioHoverChecker(HoverRectangles);
            hover = GUI.tooltip;
        }
    }

    //Draw the first screen
    void DrawMainGUI() {

        GUI.color = WorldColor;
        GUI.DrawTexture(new Rect(0, (Screen.height / 2) - 32, Screen.width, 50), LightGreyBar);

        GUI.color = WorldColor;
        GUI.DrawTexture(new Rect(0, Screen.height - 32, Screen.width, 1), LightGreyBar);

        GUI.color = GreyColor;
        GUI.skin = Title;
        GUI.Label(new Rect(0, (Screen.height / 2) - 32, Screen.width, 50), "Loot Chest");
        GUI.color = Color.white;

        //Ready Button
        GUI.skin = ReadyButton;
        if (GUI.Button(new Rect((Screen.width/2) - 128, (Screen.height/2) + 125, 256, 48), "Ready") ||
            TestKeyPress(KeyCode.Return) || TestKeyPress(KeyCode.R)) {
            GUIState = GUIStates.Game;
            BlackCurtain.enabled = false;
            // Restarts the keyboard delay each round, so the Return that pressed Ready is not also
            // read by KeyboardWatcher.
            iKeyboardWatcherDelay = 0;

            EventHandler.TriggerPlayMouseDownSound(null, 1.0f, 0.1f);
            GameManager.StartChest();
        }
        HoverRectangles.Add(new Rect((Screen.width / 2) - 128, (Screen.height / 2) + 125, 256, 48));

        //Help Button
        GUI.skin = HelpButton;
        GUI.color = WorldColor;
        // The H key also opens help, in addition to the button.
        if (GUI.Button(new Rect((Screen.width / 2) - 32, Screen.height - 64, 64, 64), string.Empty) || TestKeyPress(KeyCode.H)) {
            GUIState = GUIStates.HelpScreen;
            EventHandler.TriggerPlayMouseDownSound(null, 1.0f, 0.1f);
        }
        HoverRectangles.Add(new Rect((Screen.width / 2) - 32, Screen.height - 64, 64, 64));
    }

    //Draw the help screen
    void DrawHelpScreen() {
        GUI.color = WorldColor;
        GUI.DrawTexture(new Rect((Screen.width / 2) - 212, (Screen.height - 520), 424, 413), HelpScreenColorables);
        GUI.color = Color.white;
        GUI.DrawTexture(new Rect((Screen.width / 2) - 212, (Screen.height - 520), 424, 413), HelpScreenBackground);

        if (!bControlsScreen)
            GUI.DrawTexture(new Rect((Screen.width / 2) - 212, (Screen.height - 520), 424, 413), HelpScreen);
        else
            GUI.DrawTexture(new Rect((Screen.width / 2) - 212, (Screen.height - 520), 424, 413), ControlsScreen);

        //Controls button - just toggles the label displayed.
        GUI.skin = ControlsButton;
        // In touch mode no toggle button is drawn, so the help page cannot switch to the controls
        // page.
        if(!bControlsScreen && !MiscValues.IsTouchMode()) {
            if(GUI.Button(new Rect((Screen.width / 2) - 64, (Screen.height - 80), 128, 30), "Controls") || TestKeyPress(KeyCode.Return) || TestKeyPress(KeyCode.C)) {
                // Return toggles in both directions, so on this screen Return switches pages
                // instead of starting the round.
                bControlsScreen = !bControlsScreen;
                EventHandler.TriggerPlayMouseDownSound(null, 1.0f, 0.1f);
            }
        }
        else if(!MiscValues.IsTouchMode()) {
            if(GUI.Button(new Rect((Screen.width / 2) - 64, (Screen.height - 80), 128, 30), "How to Play") || TestKeyPress(KeyCode.Return) || TestKeyPress(KeyCode.H)) {
                bControlsScreen = !bControlsScreen;
                EventHandler.TriggerPlayMouseDownSound(null, 1.0f, 0.1f);
            }
        }
        HoverRectangles.Add(new Rect((Screen.width / 2) - 64, (Screen.height - 80), 128, 30));

        //Back Button
        GUI.skin = BackButton;
        GUI.color = WorldColor;
        GUI.DrawTexture(new Rect(-40, (Screen.height) - 20, Screen.width / 2, 1), LightGreyBar);
        GUI.DrawTexture(new Rect((Screen.width / 2) + 40, (Screen.height) - 20, Screen.width / 2, 1), LightGreyBar);

        GUI.color = Color.white;
        if (GUI.Button(new Rect((Screen.width / 2) - 56, (Screen.height) - 30, 112, 30), "Back") ||
            TestKeyPress(KeyCode.B) || TestKeyPress(KeyCode.Backspace)) {
            GUIState = GUIStates.Start;
            EventHandler.TriggerPlayMouseDownSound(null, 1.0f, 0.1f);
        }
        HoverRectangles.Add(new Rect((Screen.width / 2) - 56, (Screen.height) - 30, 112, 30));
    }

    //Game State GUI
    void DrawGameGUI() {
        //Timer
        GUI.color = Color.white;
        // In the last five seconds, the alternate timer image shows during the first half of each
        // second, making it blink. For example, at 3.7 s Ceil gives 4, 4 - 3.7 = 0.3, and the
        // alternate image shows.
        if(fSolveTimer > 5 || Mathf.Ceil(fSolveTimer) - fSolveTimer > 0.5f)
            GUI.DrawTexture(new Rect((Screen.width / 2) - 48, (Screen.height / 2) - 35, 96, 96), TimerCircle);
        else
            GUI.DrawTexture(new Rect((Screen.width / 2) - 48, (Screen.height / 2) - 35, 96, 96), TimerCircleAlt);
        GUI.skin = Timer;
        GUI.color = new Color(20, 20, 20, 255) / 255;
        // Shows the remaining time rounded up, so 0.2 s reads as 1.
        GUI.Label(new Rect((Screen.width / 2) - 32, (Screen.height / 2) - 21, 64, 64), "" + Mathf.Ceil(fSolveTimer));

        GUI.color = WorldColor;
        GUI.DrawTexture(new Rect(0, (Screen.height / 2) - 32, Screen.width, 50), LightGreyBar);

        GUI.color = GreyColor;
        GUI.skin = Title;
        GUI.Label(new Rect(0, (Screen.height / 2) - 32, Screen.width, 50), "Loot Chest");

        GUI.color = Color.white;

        //Clear Button
        if (ActiveTiles.Count > 0)
        {
            GUI.skin = ClearButton;
            if (GUI.Button(new Rect((Screen.width / 2) - 175, (Screen.height / 2) + 70, 128, 48), "Clear"))
            {
                ClearWord();
            }
            HoverRectangles.Add(new Rect((Screen.width / 2) - 175, (Screen.height / 2) + 70, 128, 48));
        }
        else
        {
            GUI.skin = ClearButtonLocked;
            // Drawn with the locked skin and its click ignored, so the button stays visible but
            // does nothing.
            GUI.Button(new Rect((Screen.width / 2) - 175, (Screen.height / 2) + 70, 128, 48), "Clear");
        }

        //Submit Button
        if (ActiveTiles.Count == 5)
        {
            GUI.skin = SubmitButton;
            if (GUI.Button(new Rect((Screen.width / 2) + 175 - 128, (Screen.height / 2) + 70, 128, 48), "Submit"))
            {
                CheckWord();
            }
            HoverRectangles.Add(new Rect((Screen.width / 2) + 175 - 128, (Screen.height / 2) + 70, 128, 48));
        }
        else
        {
            GUI.skin = SubmitButtonLocked;
            GUI.Button(new Rect((Screen.width / 2) + 175 - 128, (Screen.height / 2) + 70, 128, 48), "Submit");
        }

        GUI.color = Color.white;
        GUI.DrawTexture(new Rect((Screen.width / 2) - 175, (Screen.height / 2) + 110, 350, 42), RealGreyBar);
        GUI.DrawTexture(new Rect((Screen.width / 2) - 175, (Screen.height / 2) + 160, 350, 4), RealGreyBar);

        GUI.color = WorldColor;
        GUI.skin = WordDisplay;
        GUI.Label(new Rect((Screen.width / 2) - 175, (Screen.height / 2) + 110, 350, 42), sWord.ToUpper());
        GUI.color = Color.white;

        // 74 px per selected letter, centred when two are selected. For example, 0 letters gives
        // -148 px and 4 letters gives +148 px. The frame marks the next slot to fill.
        int Offset = 74 * (ActiveTiles.Count - 2);
        //For "Clear" Display, draw the tile framed behind the characters instead of actually erasing them from the texture.
        if(ActiveTiles.Count < 5)
            GUI.DrawTexture(new Rect((Screen.width / 2) - 32 + Offset, (Screen.height / 2) + 183, 64, 116), TileFrame);
    }

    //Once the game is complete, advance to finished GUI
    void StartPostChestGUI() {
        GUIState = GUIStates.Finished;
        BlackCurtain.enabled = true;
        GameManager.StartPostChest();

        // The submitted word must be saved before ClearWord empties sWord.
        sWordFound = sWord;
        ClearWord(); //Erase the word from the display
        // Hides the connecting lines after the selection is cleared.
        UpdateLine();
    }

    //Display Success or failure screen
    void DrawFinishedGUI() {
        //Dweeb Line
        GUI.color = WorldColor;
        GUI.DrawTexture(new Rect(0, (Screen.height / 2) - 32, Screen.width, 50), LightGreyBar);

        GUI.color = GreyColor;
        GUI.skin = Title;
        GUI.Label(new Rect(0, (Screen.height / 2) - 32, Screen.width, 50), "Loot Chest");

        // Controls stay hidden for 0.2 s, so a key held from the submit cannot press Continue
        // straight away.
        fEnterTimer += Time.deltaTime;
        if (fEnterTimer < 0.2f)
            return;

        //Draw
        if (bWordFound)
            DrawSuccessFinish();
        else
            DrawFailureFinish();
    }

    //Player Found the word
    void DrawSuccessFinish() {
        //Draw Outcome Messages
        Color TempColor = WorldColor;

        //No message, just a line.
        GUI.color = TempColor;
        GUI.DrawTexture(new Rect((Screen.width / 2) - 137, (Screen.height / 2) + 50, 274, 27), BarDetailLong);

        TempColor = WorldColorLight;
        GUI.color = TempColor;

        //If the word the player provided was the same as the word on the chest, write the word, if not
        //Tell the player the right word and that they could have found it.
        if (sWordFound == sWordToFind) {
            GUI.skin = OutcomeDetails;
            // Capitalises the first letter of the solved word. This assumes the word is not empty,
            // which holds after a five-letter success.
            GUI.Label(new Rect(0, (Screen.height / 2) + 118, Screen.width, 76), sWordFound[0].ToString().ToUpper() + sWordFound.Substring(1));
            GUI.skin = DefinitionSkin;
            GUI.Label(new Rect((Screen.width / 2) - 200, (Screen.height / 2) + 140, 400, 76), sDefinition);
        }
        else {
            GUI.skin = OutcomeDetails;
            GUI.Label(new Rect(0, (Screen.height / 2) + 118, Screen.width, 76), "You could have also entered " + sWordToFind);
            GUI.skin = DefinitionSkin;
            GUI.Label(new Rect((Screen.width / 2) - 200, (Screen.height / 2) + 140, 400, 76), sDefinition);
        }

        //Final dweeb line
        TempColor = WorldColor;
        GUI.color = TempColor;
        GUI.DrawTexture(new Rect(-82, (Screen.height) - 26, Screen.width / 2, 1), LightGreyBar);
        GUI.DrawTexture(new Rect((Screen.width / 2) + 82, (Screen.height) - 26, Screen.width / 2, 1), LightGreyBar);

        //Finish Button
        GUI.skin = ContinueButton;
        GUI.color = Color.white;
        if (GUI.Button(new Rect((Screen.width / 2) - 56, (Screen.height) - 42, 112, 32), "Continue") || TestKeyPress(KeyCode.Return) || TestKeyPress(KeyCode.C)) {
            // Only a success leads to rewards. The failure screen's Continue ends the encounter
            // directly.
            StartRewardsScreen();
            EventHandler.TriggerPlayMouseDownSound(null, 1.0f, 0.1f);
        }
        HoverRectangles.Add(new Rect((Screen.width / 2) - 56, (Screen.height) - 42, 112, 32));
    }

    //Yikes.
    void DrawFailureFinish() {

        Color TempColor = WorldColor;
        GUI.color = TempColor;
        GUI.DrawTexture(new Rect((Screen.width / 2) - 137, (Screen.height / 2) + 50, 274, 27), BarDetailLong);

        TempColor = WorldColorLight;
        GUI.color = TempColor;

        //Word Special Notification
        GUI.skin = OutcomeDetails;
        GUI.Label(new Rect(0, (Screen.height / 2) + 118, Screen.width, 76), "The word was " + sWordToFind);
        GUI.skin = DefinitionSkin;
        GUI.Label(new Rect((Screen.width / 2) - 200, (Screen.height / 2) + 140, 400, 76), sDefinition);


        TempColor = WorldColor;
        GUI.color = TempColor;
        GUI.DrawTexture(new Rect(-82, (Screen.height) - 26, Screen.width / 2, 1), LightGreyBar);
        GUI.DrawTexture(new Rect((Screen.width / 2) + 82, (Screen.height) - 26, Screen.width / 2, 1), LightGreyBar);

        GUI.skin = ContinueButton;
        GUI.color = Color.white;
        if (GUI.Button(new Rect((Screen.width / 2) - 56, (Screen.height) - 42, 112, 32), "Continue") || TestKeyPress(KeyCode.Return) || TestKeyPress(KeyCode.C)) {
            StopChestPlatform();
            EventHandler.TriggerPlayMouseDownSound(null, 1.0f, 0.1f);
        }
        HoverRectangles.Add(new Rect((Screen.width / 2) - 56, (Screen.height) - 42, 112, 32));
    }

    //Start Rewards Screen
    void StartRewardsScreen() {
        GUIState = GUIStates.Rewards;
        GetRewards();
    }

    void GetRewards() {
        TreasureToDisplay.Clear();
        // TreasureList is replaced by the library's list on the next line.
        TreasureList.Clear();
        TreasureList = TreasureLibrary.GetTreasure();
        StartCoroutine(ProcessTreasureList());
    }

    //Display Rewards over time
    IEnumerator ProcessTreasureList() {

        bTreasureComplete = false;
        // The rewards screen is shown briefly before the first item appears, then items appear
        // every 0.4 s.
        yield return new WaitForSeconds(0.4f);

        foreach (TreasureTemplate TT in TreasureList) {

            TreasureToDisplay.Add(TT);
            // Each item's effect is applied when it appears, not when Continue is pressed.
            ProcessTreasure(TT);
            PlaySound(SFXGiftPresent, 1, 0.1f);

            yield return new WaitForSeconds(0.4f);
        }

        // The Continue button appears only after every item has been applied and shown.
        bTreasureComplete = true;
    }

    //Process each piece of treasure based on type
    void ProcessTreasure(TreasureTemplate TT) {
        // Types are matched as exact strings. Any other type gives nothing and only logs an error.
        if (TT.sTreasureType == "Loot")
            PartyInventoryManager.GivePartyGold(TT.iTreasureValue, false);

        else if (TT.sTreasureType == "Armor")
            PartyBuffManager.GiveBuff(-1, "BONUSARMOR", "Loot", 0, TT.iTreasureValue);

        else if (TT.sTreasureType == "Weapon")
            PartyBuffManager.GiveBuff(-1, "BONUSDMG", "Loot", 0, TT.iTreasureValue);

        else if (TT.sTreasureType == "Healing")
            PartyManager.HealHero(TT.iTreasureValue, -1, false, true, true);

        else if (TT.sTreasureType == "Strength")
            PartyBuffManager.GiveBuff(-1, "BONUSSTR", "Loot", 0, TT.iTreasureValue);

        else if (TT.sTreasureType == "Agility")
            PartyBuffManager.GiveBuff(-1, "BONUSAGI", "Loot", 0, TT.iTreasureValue);

        else if (TT.sTreasureType == "Wisdom")
            PartyBuffManager.GiveBuff(-1, "BONUSINT", "Loot", 0, TT.iTreasureValue);

        else if (TT.sTreasureType == "Luck")
            PartyBuffManager.GiveBuff(-1, "BONUSLUCK", "Loot", 0, TT.iTreasureValue);
        else
            Debug.Log("ERROR : UNKNOWN TREASURE TYPE");
    }

    //Draw the treasure on display
    void DrawRewardsGUI() {
        //Dweeb Line
        GUI.color = WorldColor;
        GUI.DrawTexture(new Rect(0, (Screen.height / 2) - 32, Screen.width, 50), LightGreyBar);

        GUI.color = GreyColor;
        GUI.skin = Title;
        GUI.Label(new Rect(0, (Screen.height / 2) - 32, Screen.width, 50), "Loot Chest");

        //Draw Outcome Messages
        Color TempColor = WorldColor;

        //No message, just a line.
        GUI.color = TempColor;
        GUI.DrawTexture(new Rect((Screen.width / 2) - 137, (Screen.height / 2) + 50, 274, 27), BarDetailLong);

        TempColor = WorldColorLight;
        GUI.color = TempColor;

        //Draw Treasures
        int index = 0;
        int ver = 35; //row spacing
        // Uses the full list count, not the shown count, so rows keep their places while items
        // appear one by one. For example, 3 items gives offset 2 * 17 = 34 px upward (35 / 2 is
        // integer division, giving 17).
        int offset = TreasureList.Count - 1;
        offset *= (ver / 2);
        float VertPos = ((Screen.height / 2) + 150) - offset;

        GUI.color = Color.white;
        foreach (TreasureTemplate TT in TreasureToDisplay) {
            GUI.skin = TreasureDisplaySkin;
            GUI.Label(new Rect((Screen.width / 2) - 150, VertPos + (index * ver), 300, 30), new GUIContent(TT.sTreasureDescription, TT.TreasureTexture));
            index++;
        }

        //Wait until all the treasure has been shown
        if (!bTreasureComplete)
            return;

        //Final dweeb line
        TempColor = WorldColor;
        GUI.color = TempColor;
        GUI.DrawTexture(new Rect(-82, (Screen.height) - 26, Screen.width / 2, 1), LightGreyBar);
        GUI.DrawTexture(new Rect((Screen.width / 2) + 82, (Screen.height) - 26, Screen.width / 2, 1), LightGreyBar);

        GUI.skin = ContinueButton;
        GUI.color = Color.white;
        if (GUI.Button(new Rect((Screen.width / 2) - 56, (Screen.height) - 42, 112, 32), "Continue") || TestKeyPress(KeyCode.Return) || TestKeyPress(KeyCode.C)) {
            StopChestPlatform();
            EventHandler.TriggerPlayMouseDownSound(null, 1.0f, 0.1f);
        }
        HoverRectangles.Add(new Rect((Screen.width / 2) - 56, (Screen.height) - 42, 112, 32));
    }

    //Sound Function
    void PlaySound(AudioClip Clip, float fVolumeModifier, float fPitch) {
        // Volume scales with the saved setting. Pitch is reset to 1 each call so a previous random
        // pitch does not carry over.
        audio.volume = SaveData.fAudioVolume * fVolumeModifier;
        audio.pitch = 1;
        //If fPitch is zero - don't adjust it
        if (fPitch != 0)
            audio.pitch = Random.Range(1 - fPitch, 1 + fPitch);
        audio.PlayOneShot(Clip);
    }

}
