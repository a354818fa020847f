/*
 * Runs a timed word round in which the player builds a word from seven letter tiles, and then
 * plays out a result that either damages the current monster at the cost of the hero or heals the
 * hero. The StartLastStand event loads the hero, monster and anagram, and after a fade the round
 * moves through Title and HelpScreen, then Playing, Complete and Attacking, and back to Idle when
 * StopLastStand hands control to the battle. TilesArray holds the seven home-row slots, where an
 * empty slot has a null Tile, SelectedTiles holds the picked tiles in word order, and
 * TilesArrayStatic keeps all seven tiles in creation order for resets. Tile clicks arrive through
 * TileSelected and key presses through KeyboardWatcher, and both end by rebuilding sWord and
 * laying the tiles out again. The result screen stores the name of a coroutine, which Continue
 * then starts by name.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LastStandManager : MonoBehaviour
{
    /// <summary>
    /// Home-row slots, indexed left to right; a slot whose Tile is null is empty because its tile
    /// is in SelectedTiles.
    /// </summary>
    private LastStandTileData[] TilesArray = new LastStandTileData[7];
    /// <summary>
    /// The seven tiles as built in SetupTiles, in creation order; StopLastStand restores TilesArray
    /// from it and ActivateTiles walks it, since TilesArray may hold gaps or a shuffled order.
    /// </summary>
    private LastStandTileData[] TilesArrayStatic = new LastStandTileData[7];
    /// <summary>
    /// Picked tiles in the order they were chosen; their letters joined in this order make sWord.
    /// </summary>
    private List<LastStandTileData> SelectedTiles = new List<LastStandTileData>();

    private Transform myTransform;
    public GameObject TilePrefab;

    /// <summary>
    /// Local height of the selected row above the home row.
    /// </summary>
    private float fYShift = 3.85f;
    /// <summary>
    /// Seconds allowed per round; StartLastStand adds 20 more at difficulty 0, giving 50.
    /// </summary>
    private float fSolveTime = 30f;
    private float fSolveTimer;
    /// <summary>
    /// Timer value from the previous Update, compared with the current one to see when a whole
    /// second has been crossed.
    /// </summary>
    private float fLastFrameSolveTimer;

    /// <summary>
    /// Distance between tile centres, so seven tiles span from -5.4 to 5.4 around the manager.
    /// </summary>
    private float fTileSpacing = 1.8f;

    /// <summary>
    /// Idle until a round starts, Title with HelpScreen as a side screen, Playing, Complete for the
    /// result screen, Attacking while the result coroutine runs, then Idle again.
    /// </summary>
    private enum LSStates { Title, HelpScreen, Playing, Complete, Attacking, Idle };
    private LSStates LSState;

    /// <summary>
    /// Filled by WordListManager.GetAnagram: entries 0 to 6 are the tile letters, 7 is the anagram
    /// word and 8 its definition.
    /// </summary>
    private List<string> Anagram = new List<string>();
    private string sTheAnagram;
    /// <summary>
    /// Text for the result screen; CheckWord replaces it when a seven-letter word is accepted.
    /// </summary>
    private string sAnagramDisplay;
    private string sWord = string.Empty;
    private string sTheDefinition;
    
    private GameObject HeroObject;
    private GameObject MonsterObject;

    private Transform HeroTransform;
    private Transform MonsterTransform;

    private HeroTemplate LastStandHero;
    private MonsterTemplate LastStandMonster;
    public GameObject DeadMonster;
    private bool bMonsterIsDead;

    public GameObject DamageNumbersPrefab;
    private Camera GameCameraRef;

    public Texture LightGreyBar;
    public Texture TimerCircle;
    public Texture TimerCircleAlt;
    public Texture DetailBarLong;
    public GUISkin MainText;
    public GUISkin DescriptionText;
    public GUISkin StartButton;
    public GUISkin HelpButton;

    /// <summary>
    /// Dividing by 255 brings the byte values into the 0 to 1 range, giving a dark grey of about
    /// 0.157 with full alpha.
    /// </summary>
    private Color GreyColor = new Color(40, 40, 40, 255) / 255;
    public GUISkin SubmitButton;
    public GUISkin SubmitButtonLocked;
    public GUISkin ShuffleButton;
    public GUISkin ClearButton;
    public GUISkin TimerSkin;

    public GUISkin Results;
    public GUISkin Details;
    public GUISkin ContinueButton;

    Color WorldColor;
    Color WorldColorLight;

    private Renderer BlackCurtain;
    private Renderer GreyBar;

    /// <summary>
    /// Rectangles of the buttons drawn in the current OnGUI pass, rebuilt every pass and handed to
    /// HoverChecker.
    /// </summary>
    private List<Rect> HoverRectangles = new List<Rect>();

    private string LastStandResults;
    private string LastStandResultsDets;
    /// <summary>
    /// Name of the result coroutine chosen by LastStandAction and started by name from CompleteGUI.
    /// </summary>
    private string CoroutineToExecute;

    /// <summary>
    /// Picks which page the help screen shows; Back does not reset it, so the help screen reopens
    /// on the page last shown.
    /// </summary>
    private bool bControlsScreen;
    public GUISkin BackButton;
    public GUISkin ControlsButton;

    public Texture HelpScreenColorables;
    public Texture HelpScreenBackground;
    public Texture HelpScreen;
    public Texture ControlsScreen;
    /// <summary>
    /// Counts Update calls since play began; KeyboardWatcher ignores keys until it reaches 2.
    /// </summary>
    private int iKeyboardWatcherDelay;
    /// <summary>
    /// Frame on which CheckWord last ran; CompleteGUI uses it so the Return press that submitted a
    /// word cannot also press Continue.
    /// </summary>
    int iSubmitFrame;

    public AudioClip SFXTileSelect;
    public AudioClip SFXTimer;
    public AudioClip SFXExplode;
    public AudioClip SFXExplode2;
    public AudioClip SFXAcceptWord;
    public AudioClip SFXRejectWord;

    /// <summary>
    /// The tiles are created once here and reused for every round, and the scene objects found by
    /// name must exist. Event subscriptions made here are removed in OnDestroy.
    /// </summary>
    void Start()
    {
        myTransform = transform;
        SetupTiles();

        HeroTransform = GameObject.Find("LSHeroMarker").transform;
        MonsterTransform = GameObject.Find("LSMonsterMarker").transform;

        GameCameraRef = GameObject.Find("GameCamera").GetComponent<Camera>();

        WorldColor = MiscValues.GetWorldColor();
        // Mixes the world colour with two parts white, e.g. pure red (1,0,0) becomes about (1,
        // 0.67, 0.67).
        WorldColorLight = (WorldColor + Color.white + Color.white) / 3f;

        BlackCurtain = myTransform.FindChild("Black").gameObject.renderer;
        GreyBar = myTransform.FindChild("LightGrey").gameObject.renderer;

        // In Idle nothing is drawn and no round logic runs until StartLastStand arrives.
        LSState = LSStates.Idle;

        EventHandler.StartLastStand += StartLastStand;
        EventHandler.PlayDamageNumbers += PlayDamageNumbers;
        EventHandler.MonsterKilledInLastStand += MonsterKilledInLastStand;
        EventHandler.GamePaused += GamePaused;
        EventHandler.SignalTutorial += SignalTutorial;
    }

    void OnDestroy()
    {
        EventHandler.StartLastStand -= StartLastStand;
        EventHandler.PlayDamageNumbers -= PlayDamageNumbers;
        EventHandler.MonsterKilledInLastStand -= MonsterKilledInLastStand;
        EventHandler.GamePaused -= GamePaused;
        EventHandler.SignalTutorial -= SignalTutorial;
    }

    /// <summary>
    /// Disabling the behaviour stops Update and OnGUI while paused. On resume the curtain is hidden
    /// only in Playing, because in the other states the round leaves it shown.
    /// </summary>
    void GamePaused(bool bPaused)
    {
        if (bPaused)
        {
            this.enabled = false;
            BlackCurtain.enabled = true;
        }
        else
        {
            this.enabled = true;
            if (LSState == LSStates.Playing) BlackCurtain.enabled = false;
        }
    }

    /// <summary>
    /// Suspends round updates and GUI while a tutorial is active; nothing else is touched.
    /// </summary>
    void SignalTutorial(bool bActive)
    {
        if (bActive)
        {
            this.enabled = false;
        }
        else
        {
            this.enabled = true;
        }
    }

    /// <summary>
    /// The timer runs only in Playing; in Title the tiles are laid out every frame, so they stand
    /// in their reset places after StopLastStand.
    /// </summary>
    void Update()
    {
        if (LSState == LSStates.Playing)
        {
            KeyboardWatcher();

            fSolveTimer -= Time.deltaTime;
            // Running out submits whatever word is built, with bOutOfTime set so that a missing or
            // rejected word ends the round as a failure.
            if (fSolveTimer <= 0) CheckWord(true);
            else if (fSolveTimer < 5.5f && Mathf.Floor(fSolveTimer) != Mathf.Floor(fLastFrameSolveTimer)) PlaySound(SFXTimer, 1f, 0.05f);
            fLastFrameSolveTimer = fSolveTimer;
        }
        else if (LSState == LSStates.Title) PositionTiles();
    }

    /// <summary>
    /// Reads Event.current, so it only gives a meaningful answer from within OnGUI, and it matches
    /// only the KeyDown event for the key.
    /// </summary>
    bool TestKeyPress(KeyCode Key)
    {
        if (Event.current.type == EventType.KeyDown && Event.current.keyCode == Key) return true;
        return false;
    }

    /// <summary>
    /// Called through the StartLastStand event. Anagram must hold at least nine entries, as indices
    /// 7 and 8 are read.
    /// </summary>
    void StartLastStand()
    {
        LastStandHero = PartyManager.GetLastStandHero();
        LastStandMonster = MonsterManager.GetCurrentMonster();
        SetupCharacters();

        Anagram = WordListManager.GetAnagram();
        sTheAnagram = Anagram[7];
        sAnagramDisplay = "The anagram was " + sTheAnagram;
        sTheDefinition = Anagram[8];

        // Writes the seven letters to the tiles, so it must run after the anagram is loaded.
        UpdateTiles();

        BlackCurtain.enabled = true;
        GreyBar.enabled = false;

        fSolveTimer = fSolveTime;
        if (SaveData.iDifficultySetting == 0) fSolveTimer += 20f;

        StartCoroutine(StartLastStandCo());   
    }

    /// <summary>
    /// Fades to black over half a second, waits a second, then fades back while switching the
    /// camera, so the change of view happens behind the dark screen. The tutorial starts only if it
    /// has not been completed before.
    /// </summary>
    IEnumerator StartLastStandCo()
    {
        EventHandler.TriggerScreenFade(new Color(0, 0, 0, 1), 0.5f);
        yield return new WaitForSeconds(1f);
        EventHandler.TriggerScreenFade(new Color(0, 0, 0, 0), 0.5f);
        EventHandler.TriggerSetCameraPreset("LastStand");
        LSState = LSStates.Title;

        if (!SaveData.bLastStandTutComp) EventHandler.TriggerStartTutorial("LastStand01");
    }

    /// <summary>
    /// Puts every tile back in its creation slot, unmarked, and empties the selection before the
    /// fade; positions follow from PositionTiles once Title is reached in the next round.
    /// </summary>
    void StopLastStand()
    {
        for (int i = 0; i < 7; i++)
        {
            TilesArray[i] = TilesArrayStatic[i];
            TilesArray[i].bMarked = false;
            TilesArray[i].bPositioned = false;
            TilesArray[i].iHomeSpot = i;         
            TilesArray[i].TileScript.MarkAnaTile(false);
        }
        SelectedTiles.Clear();
        sWord = string.Empty;
        StartCoroutine(StopLastStandCo());
    }

    /// <summary>
    /// The 0.65 second wait lets the half-second fade finish, so the characters vanish and the
    /// camera changes while the screen is black. The state returns to Idle only at the end, so the
    /// Attacking header stays drawn until then.
    /// </summary>
    IEnumerator StopLastStandCo()
    {
        EventHandler.TriggerScreenFade(new Color(0, 0, 0, 1), 0.5f);

        yield return new WaitForSeconds(0.65f);

        RemoveCharacters();
        EventHandler.TriggerScreenFade(new Color(0, 0, 0, 0), 0.5f);
        EventHandler.TriggerSetCameraPreset("BattleCut");
        GameManager.StartBattle();
        LSState = LSStates.Idle;
    }

    /// <summary>
    /// Spawns hero and monster at their markers, reusing any that already exist.
    /// </summary>
    void SetupCharacters()
    {
        if (MonsterObject == null)
        {
            MonsterObject = (GameObject)Instantiate(LastStandMonster.MonsterObject, MonsterTransform.position, Quaternion.identity);
        }

        if (HeroObject == null)
        {
            HeroObject = (GameObject)Instantiate(LastStandHero.HeroObject, HeroTransform.position, Quaternion.identity);
        }
    }

    void RemoveCharacters()
    {
        if (MonsterObject != null) Destroy(MonsterObject);
        if (HeroObject != null) Destroy(HeroObject);
    }

    /// <summary>
    /// During Attacking the monster is only hidden, since the result animation is under way; in any
    /// other state it is replaced with the DeadMonster prefab at the marker.
    /// </summary>
    void MonsterKilledInLastStand()
    {
        Debug.Log("MONSTER KILLED IN LAST STAND\n");

        if (LSState == LSStates.Attacking)
        {
            HideMonster();
        }
        else
        {
            if (MonsterObject != null) Destroy(MonsterObject);
            MonsterObject = (GameObject)Instantiate(DeadMonster, MonsterTransform.position, Quaternion.identity);
        }
    }

    void HideMonster()
    {
        Debug.Log("HIDING LAST STAND MONSTER");
        MonsterObject.renderer.enabled = false;
    }

    void HideHero()
    {
        HeroObject.renderer.enabled = false;
    }

    /// <summary>
    /// Only acts during Attacking. An ID of -1 places the number over the monster; any other ID
    /// shows only HEAL numbers, over the hero, and other types are ignored. The spawn position is
    /// the point 3 units above the marker converted to viewport coordinates, which run from 0 to 1
    /// across the screen.
    /// </summary>
    void PlayDamageNumbers(int iDamage, int ID, string sType, float fRatio)
    {
        if (LSState != LSStates.Attacking) return;
        if (ID == -1)
        {
            GameObject DMG = (GameObject)Instantiate(DamageNumbersPrefab, GameCameraRef.WorldToViewportPoint(MonsterTransform.position + new Vector3(0f, 3f, 0f)), Quaternion.identity);
            DamageNumbers DMGSCR = DMG.GetComponent<DamageNumbers>();
            DMGSCR.TextSettings(iDamage, sType, fRatio);
        }
        else if (sType == "HEAL")
        {
            GameObject DMG = (GameObject)Instantiate(DamageNumbersPrefab, GameCameraRef.WorldToViewportPoint(HeroTransform.position + new Vector3(0f, 3f, 0f)), Quaternion.identity);
            DamageNumbers DMGSCR = DMG.GetComponent<DamageNumbers>();
            DMGSCR.TextSettings(iDamage, sType, fRatio);
        }
    }

    /// <summary>
    /// Lays the seven tiles in a row centred on the manager: for i=0 the x offset is 0*1.8-5.4 =
    /// -5.4, for i=3 it is 0, for i=6 it is 5.4. Tile IDs run from 1 to 7 and are how tiles report
    /// clicks back to TileSelected.
    /// </summary>
    void SetupTiles()
    {
        for (int i = 0; i < 7; i++)
        {
            TilesArray[i].Tile = (GameObject)Instantiate(TilePrefab, new Vector3(myTransform.position.x + (i * fTileSpacing - fTileSpacing * 3f), myTransform.position.y, myTransform.position.z), Quaternion.identity);
            TilesArray[i].TileTransform = TilesArray[i].Tile.transform;
            TilesArray[i].TileTransform.parent = myTransform;
            TilesArray[i].TileScript = TilesArray[i].Tile.GetComponent<LastStandTileBehaviour>();

            TilesArray[i].iTileID = i + 1;
            TilesArray[i].TileScript.SetAnaReferences(this, TilesArray[i].iTileID);

            TilesArray[i].TileTransform.eulerAngles = new Vector3(0f, 90f, 0f);
            TilesArrayStatic[i] = TilesArray[i];
        }
    }

    /// <summary>
    /// Slot i gets letter Anagram[i]; this relies on StopLastStand having put the tiles back in
    /// creation order.
    /// </summary>
    void UpdateTiles()
    {
        for (int i = 0; i < 7; i++)
        {
            TilesArray[i].sTileLetter = Anagram[i];
            TilesArray[i].TileScript.UpdateTileLetterAndType(Anagram[i], "BlankTile");
        }
    }

    /// <summary>
    /// When b is false the clicked tile sits in the home row and is picked; when b is true it sits
    /// in the selected row and is returned. Clicks outside Playing are ignored. Both paths end by
    /// rebuilding sWord and laying out both rows.
    /// </summary>
    public void TileSelected(int iTile, bool b)
    {
        if (LSState == LSStates.Playing)
        {
            PlaySound(SFXTileSelect, 1f, 0.1f);
            if (!b)
            {
                for (int i = 0; i < 7; i++)
                {
                    // Only the slot whose tile has this ID matches; empty slots hold fresh data
                    // and are passed over.
                    if (iTile == TilesArray[i].iTileID)
                    {
                        TilesArray[i].bMarked = true;
                        TilesArray[i].bPositioned = false;
                        // Records the slot so the tile can go back there when returned.
                        TilesArray[i].iHomeSpot = i;
                        TilesArray[i].TileScript.MarkAnaTile(true);
                        SelectedTiles.Add(TilesArray[i]);
                        // Clears the slot, which PositionTiles, ShuffleTiles and the return paths
                        // read as empty through its null Tile.
                        TilesArray[i] = new LastStandTileData();
                    }
                }
            }
            else
            {
                for (int j = 0; j < SelectedTiles.Count; j++)
                {
                    if (iTile == SelectedTiles[j].iTileID)
                    {
                        // Returning a tile also returns every tile picked after it, since the loop
                        // keeps removing index j until the list is that short; e.g. with c, a, t
                        // picked, clicking a returns a and t and leaves c.
                        while (SelectedTiles.Count > j)
                        {
                            int i = SelectedTiles[j].iHomeSpot;
                            // A home spot of -1 means the row was shuffled after this tile was
                            // picked, so its old slot may now hold another tile. The tile goes to
                            // the first empty slot instead, as does a tile whose home an earlier
                            // returned tile has just filled. Shuffling packs the row into slots 0
                            // up to its count, so the free slots are at the end.
                            if (i == -1 || TilesArray[i].Tile != null)
                            {
                                for (int x = 0; x < 7; x++)
                                {
                                    if (TilesArray[x].Tile == null)
                                    {
                                        i = x;
                                        break;
                                    }
                                }
                            }
                            TilesArray[i] = SelectedTiles[j];
                            TilesArray[i].bPositioned = false;
                            TilesArray[i].bMarked = false;
                            TilesArray[i].TileScript.MarkAnaTile(false);
                            // Removing index j moves the next later tile into j for the next pass.
                            SelectedTiles.RemoveAt(j);
                        }
                        break;
                    }
                }
            }

            UpdateWord();
            PositionTiles();
        } 
    }

    /// <summary>
    /// Gathers the tiles still in the home row, draws them out in random order and packs them into
    /// slots 0 upward, so with three tiles picked the four left fill slots 0 to 3 and slots 4 to 6
    /// stay empty. Selected tiles keep their word order but lose their home slot.
    /// </summary>
    void ShuffleTiles()
    {
        PlaySound(SFXTileSelect, 1f, 0.1f);
        List<LastStandTileData> TDD = new List<LastStandTileData>();

        for (int i = 0; i < 7; i++)
        {
            if (TilesArray[i].Tile == null) continue;
            TDD.Add(TilesArray[i]);
            TilesArray[i] = new LastStandTileData();
        }

        List<LastStandTileData> ShuffledTilesData = new List<LastStandTileData>();

        while (TDD.Count > 0)
        {
            // The integer form of Random.Range excludes its upper bound, so the index is always
            // inside the list.
            int i = Random.Range(0, TDD.Count);
            ShuffledTilesData.Add(TDD[i]);
            TDD.RemoveAt(i);
        }

        for (int i = 0; i < ShuffledTilesData.Count; i++)
        {
            TilesArray[i] = ShuffledTilesData[i];
            TilesArray[i].iHomeSpot = i;
            TilesArray[i].bPositioned = false;
        }

        for (int j = 0; j < SelectedTiles.Count; j++)
        {
            LastStandTileData LTD = SelectedTiles[j];
            // Packing renumbered the slots, so each picked tile is marked homeless and a later
            // return places it in the first empty slot.
            LTD.iHomeSpot = -1;
            SelectedTiles[j] = LTD;
        }

        PositionTiles();
    }

    void UpdateWord()
    {
        string s = string.Empty;
        for (int i = 0; i < SelectedTiles.Count; i++)
        {
            s = s + SelectedTiles[i].sTileLetter;
        }
        sWord = s;
    }

    /// <summary>
    /// Selected tiles are centred as a group at height fYShift: with three picked, x is -1.8, 0 and
    /// 1.8. Home-row tiles take the same slot positions as in SetupTiles, and empty slots are
    /// skipped. Each tile keeps its z coordinate.
    /// </summary>
    void PositionTiles()
    {
        for (int i = 0; i < SelectedTiles.Count; i++ )
            {
            SelectedTiles[i].TileTransform.localPosition = new Vector3(i * fTileSpacing - fTileSpacing * 0.5f * (SelectedTiles.Count -1), fYShift, SelectedTiles[i].TileTransform.localPosition.z);
        }

        for (int i = 0; i < 7; i++)
        {
            if (TilesArray[i].Tile == null) continue;
            TilesArray[i].TileTransform.localPosition = new Vector3(i * fTileSpacing - fTileSpacing * 3f, 0f, TilesArray[i].TileTransform.localPosition.z);
        }
    }

    /// <summary>
    /// Picks the first home-row tile showing the typed letter, compared in lower case; picked tiles
    /// have left the row, so repeated presses take later copies of the same letter.
    /// </summary>
    void KeyboardInput(string s)
    {
        bool bFound = false;
        for (int i = 0; i < 7; i++)
        {
            if (TilesArray[i].sTileLetter == s.ToLower())
            {
                TileSelected(TilesArray[i].iTileID, false);
                bFound = true;
                break;
            }
        }

        if (!bFound) Debug.Log("BAD KEY ENTERED!\n");
    }

    /// <summary>
    /// Returns the last picked tile to its home slot, or to the first empty slot when a shuffle
    /// cleared its home. With nothing picked it only refreshes the word and layout.
    /// </summary>
    void RemoveACharacter()
    {
        if (SelectedTiles.Count > 0)
        {
            int i = SelectedTiles[SelectedTiles.Count - 1].iHomeSpot;
            if (i == -1)
            {
                for (int x = 0; x < 7; x++)
                {
                    if (TilesArray[x].Tile == null)
                    {
                        i = x;
                        break;
                    }
                }
            }
            TilesArray[i] = SelectedTiles[SelectedTiles.Count - 1];
            TilesArray[i].bPositioned = false;
            TilesArray[i].bMarked = false;
            TilesArray[i].TileScript.MarkAnaTile(false);

            SelectedTiles.RemoveAt(SelectedTiles.Count - 1);
        }

        UpdateWord();
        PositionTiles();
    }

    /// <summary>
    /// Words of three letters or more are looked up in the word list after "QU" is replaced with
    /// "&amp;". An accepted word ends the round with its length as the result; a rejected word ends
    /// it as a failure only when time ran out, and otherwise the round goes on. Every path then
    /// clears the selection.
    /// </summary>
    void CheckWord(bool bOutOfTime)
    {
        iSubmitFrame = Time.frameCount;
        if (sWord.Length > 2 && WordListManager.CheckWord(sWord.Replace("QU", "&")))
        {
            LastStandAction(sWord.Length);
            LSState = LSStates.Complete;
            BlackCurtain.enabled = true;
            ActivateTiles(false);
            PlaySound(SFXAcceptWord, 1f, 0f);

            // A seven-letter word other than the stored anagram is still accepted, and the result
            // screen names the stored one as an alternative.
            if (sWord.Length == 7 && sWord == sTheAnagram.ToLower()) sAnagramDisplay = sTheAnagram;
            else if (sWord.Length == 7) sAnagramDisplay = "You could have also entered " + sTheAnagram;
        }
        else if (bOutOfTime)
        {
            PlaySound(SFXRejectWord, 2f, 0f);
            LastStandAction(0);
            LSState = LSStates.Complete;
            BlackCurtain.enabled = true;
            ActivateTiles(false);
        }
        else PlaySound(SFXRejectWord, 2f, 0f);

        // Returns all picked tiles to the row, whether or not the round ended.
        ClearWord();
    }

    /// <summary>
    /// Sets the result text and the coroutine name from the word length: 0 means no word, 3 to 5
    /// make the hero die while damaging the monster, 6 and 7 heal the hero. Other lengths only log.
    /// </summary>
    public void LastStandAction(int iWordLength)
    {
        switch (iWordLength)
        {
            case 0:
                LastStandResults = "No word found";
                LastStandResultsDets = LastStandHero.HeroName + " dies, and inflicts no damage";
                CoroutineToExecute = "Failure";
                break;
            case 3:
                LastStandResults = "You found a three letter word";
                LastStandResultsDets = LastStandHero.HeroName + " dies, but inflicts small damage";
                CoroutineToExecute = "Attack3";
                break;
            case 4:
                LastStandResults = "You found a four letter word";
                LastStandResultsDets = LastStandHero.HeroName + " dies, but inflicts medium damage";
                CoroutineToExecute = "Attack4";
                break;
            case 5:
                LastStandResults = "You found a five letter word";
                LastStandResultsDets = LastStandHero.HeroName + " dies, but inflicts massive damage";
                CoroutineToExecute = "Attack5";
                break;
            case 6:
                LastStandResults = "You found a six letter word";
                LastStandResultsDets = LastStandHero.HeroName + " is healed to 50%";
                CoroutineToExecute = "Attack6";
                break;
            case 7:
                LastStandResults = "You found the anagram";
                LastStandResultsDets = LastStandHero.HeroName + " is healed to 100%";
                CoroutineToExecute = "Attack7";
                break;
            default:
                Debug.Log("Error: Unknown Attack Type");
                break;
        }
    }

    /// <summary>
    /// The hero explodes without harming the monster, is taken out of the party and counted as
    /// lost; a second later the round closes.
    /// </summary>
    IEnumerator Failure()
    {
        Debug.Log("FAILURE ATTACK!\n");
        yield return new WaitForSeconds(.5f);
        EventHandler.TriggerPlayEffect("LastStandExplode", 3);
        PlaySound(SFXExplode, 1f, 0f);
        EventHandler.TriggerCameraShake(2f, 2, 0.2f);
        HideHero();
        PartyManager.RemoveHeroFromParty(LastStandHero.iPartyID);
        SaveData.HeroLost();
        yield return new WaitForSeconds(1f);
        StopLastStand();
    }

    /// <summary>
    /// Deals half the hero's damage rounded up, e.g. 7 gives 3.5 and so 4, then the hero dies as in
    /// Failure.
    /// </summary>
    IEnumerator Attack3()
    {
        Debug.Log("THREE LETTER ATTACK!\n");
        yield return new WaitForSeconds(.5f);
        MonsterManager.DamageMonster((int)Mathf.Ceil(LastStandHero.iDamage * 0.5f), true, true, true);
        EventHandler.TriggerPlayEffect("LastStandExplode", 3);
        PlaySound(SFXExplode, 1f, 0f);
        PlaySound(SFXExplode2, 1f, 0f);
        EventHandler.TriggerCameraShake(2f, 2, 0.2f);
        HideHero();
        PartyManager.RemoveHeroFromParty(LastStandHero.iPartyID);
        SaveData.HeroLost();
        yield return new WaitForSeconds(1f);
        StopLastStand();
    }

    /// <summary>
    /// Deals the hero's full damage, then the hero dies as in Failure.
    /// </summary>
    IEnumerator Attack4()
    {
        Debug.Log("FOUR LETTER ATTACK!\n");
        yield return new WaitForSeconds(.5f);
        MonsterManager.DamageMonster((int)Mathf.Ceil(LastStandHero.iDamage * 1f), true, true, true);
        EventHandler.TriggerPlayEffect("LastStandExplode", 3);
        PlaySound(SFXExplode, 1f, 0f);
        PlaySound(SFXExplode2, 1f, 0f);
        EventHandler.TriggerCameraShake(2f, 2, 0.2f);
        HideHero();
        PartyManager.RemoveHeroFromParty(LastStandHero.iPartyID);
        SaveData.HeroLost();
        yield return new WaitForSeconds(1f);
        StopLastStand();
    }

    /// <summary>
    /// Deals one and a half times the hero's damage rounded up, e.g. 7 gives 10.5 and so 11, then
    /// the hero dies.
    /// </summary>
    IEnumerator Attack5()
    {
        Debug.Log("FIVE LETTER ATTACK!\n");
        yield return new WaitForSeconds(.5f);
        MonsterManager.DamageMonster((int)Mathf.Ceil(LastStandHero.iDamage * 1.5f), true, true, true);
        EventHandler.TriggerPlayEffect("LastStandExplode", 3);
        PlaySound(SFXExplode, 1f, 0f);
        PlaySound(SFXExplode2, 1f, 0f);
        EventHandler.TriggerCameraShake(2f, 2, 0.2f);
        HideHero();
        PartyManager.RemoveHeroFromParty(LastStandHero.iPartyID);
        SaveData.HeroLost();
        yield return new WaitForSeconds(1f);
        StopLastStand();
    }

    /// <summary>
    /// Calls PartyManager.HealHero with 50; the hero stays in the party and the round closes a
    /// second later.
    /// </summary>
    IEnumerator Attack6()
    {
        Debug.Log("SIX LETTER ATTACK!\n");
        yield return new WaitForSeconds(.5f);
        PartyManager.HealHero(50, LastStandHero.iPartyID, true, true, true);
        yield return new WaitForSeconds(1f);
        StopLastStand();
    }

    /// <summary>
    /// Calls PartyManager.HealHero with 100; the hero stays in the party and the round closes a
    /// second later.
    /// </summary>
    IEnumerator Attack7()
    {
        Debug.Log("SEVEN LETTER ATTACK!\n");
        yield return new WaitForSeconds(.5f);
        PartyManager.HealHero(100, LastStandHero.iPartyID, true, true, true);
        yield return new WaitForSeconds(1f);
        StopLastStand();
    }

    /// <summary>
    /// Called from Update only while Playing. After the counter is reset on entering play, the
    /// first call returns at once and keys are read from the second call on. Each letter key makes
    /// its own KeyboardInput call, so letters pressed on the same frame are applied in alphabetical
    /// order.
    /// </summary>
    void KeyboardWatcher()
    {
        iKeyboardWatcherDelay++;

        if (iKeyboardWatcherDelay < 2) return;

        if (Input.GetKeyDown(KeyCode.A)) KeyboardInput("A");
        if (Input.GetKeyDown(KeyCode.B)) KeyboardInput("B");
        if (Input.GetKeyDown(KeyCode.C)) KeyboardInput("C");
        if (Input.GetKeyDown(KeyCode.D)) KeyboardInput("D");
        if (Input.GetKeyDown(KeyCode.E)) KeyboardInput("E");
        if (Input.GetKeyDown(KeyCode.F)) KeyboardInput("F");
        if (Input.GetKeyDown(KeyCode.G)) KeyboardInput("G");
        if (Input.GetKeyDown(KeyCode.H)) KeyboardInput("H");
        if (Input.GetKeyDown(KeyCode.I)) KeyboardInput("I");
        if (Input.GetKeyDown(KeyCode.J)) KeyboardInput("J");
        if (Input.GetKeyDown(KeyCode.K)) KeyboardInput("K");
        if (Input.GetKeyDown(KeyCode.L)) KeyboardInput("L");
        if (Input.GetKeyDown(KeyCode.M)) KeyboardInput("M");
        if (Input.GetKeyDown(KeyCode.N)) KeyboardInput("N");
        if (Input.GetKeyDown(KeyCode.O)) KeyboardInput("O");
        if (Input.GetKeyDown(KeyCode.P)) KeyboardInput("P");
        if (Input.GetKeyDown(KeyCode.Q)) KeyboardInput("Q");
        if (Input.GetKeyDown(KeyCode.R)) KeyboardInput("R");
        if (Input.GetKeyDown(KeyCode.S)) KeyboardInput("S");
        if (Input.GetKeyDown(KeyCode.T)) KeyboardInput("T");
        if (Input.GetKeyDown(KeyCode.U)) KeyboardInput("U");
        if (Input.GetKeyDown(KeyCode.V)) KeyboardInput("V");
        if (Input.GetKeyDown(KeyCode.W)) KeyboardInput("W");
        if (Input.GetKeyDown(KeyCode.X)) KeyboardInput("X");
        if (Input.GetKeyDown(KeyCode.Y)) KeyboardInput("Y");
        if (Input.GetKeyDown(KeyCode.Z)) KeyboardInput("Z");


        // Return or Space submit, either Shift shuffles, and Backspace returns the last picked
        // letter.
        if (Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.Space)) CheckWord(false);
        if (Input.GetKeyDown(KeyCode.LeftShift) || Input.GetKeyDown(KeyCode.RightShift)) ShuffleTiles();
        if (Input.GetKeyDown(KeyCode.Backspace)) 
        { 
            RemoveACharacter();
            PlaySound(SFXTileSelect, 1f, 0.1f);
        }
    }

    /// <summary>
    /// Seven calls cover the most tiles that can be picked; calls beyond that find the list empty
    /// and only refresh the word.
    /// </summary>
    void ClearWord()
    {
        PlaySound(SFXTileSelect, 1f, 0.1f);
        RemoveACharacter();
        RemoveACharacter();
        RemoveACharacter();
        RemoveACharacter();
        RemoveACharacter();
        RemoveACharacter();
        RemoveACharacter();
    }

    /// <summary>
    /// Walks TilesArrayStatic so every tile is reached even while some TilesArray slots are empty.
    /// </summary>
    void ActivateTiles(bool b)
    {
        foreach (LastStandTileData LTD in TilesArrayStatic) LTD.TileScript.ToggleActivation(b);
    }

    /// <summary>
    /// OnGUI can run several times a frame, so the hover list is emptied on each pass before the
    /// current screen adds its buttons.
    /// </summary>
    void OnGUI()
    {
        if (LSState == LSStates.Idle) return;

        HoverRectangles.Clear();

        if (LSState == LSStates.Title) TitleGUI();
        else if (LSState == LSStates.Playing) PlayingGUI();
        else if (LSState == LSStates.Complete) CompleteGUI();
        else if (LSState == LSStates.Attacking) AttackingGUI();
        else if (LSState == LSStates.HelpScreen) DrawHelpScreen();

        HoverChecker.AudioHoverChecker(HoverRectangles);
    }

    void TitleGUI()
    {
        GUI.color = WorldColor;
        GUI.DrawTexture(new Rect(0f, Screen.height / 2 - 124, Screen.width, 78f), LightGreyBar);
        GUI.DrawTexture(new Rect(0f, Screen.height - 32, Screen.width, 1f), LightGreyBar);
        GUI.color = GreyColor;
        GUI.skin = MainText;
        GUI.Label(new Rect(0f, Screen.height / 2 - 120, Screen.width, 76), "Last Stand");
        GUI.color = Color.white;

        GUI.skin = StartButton;
        if (GUI.Button(new Rect(Screen.width / 2 - 128, Screen.height / 2 + 90, 256f, 48f), "I'm Ready") || TestKeyPress(KeyCode.Return) || TestKeyPress(KeyCode.I) || TestKeyPress(KeyCode.R))
        {
            LSState = LSStates.Playing;
            BlackCurtain.enabled = false;
            GreyBar.enabled = true;
            iKeyboardWatcherDelay = 0;
            EventHandler.TriggerPlayMouseDownSound(null, 1f, 0.1f);
            ActivateTiles(true);
        }
        HoverRectangles.Add(new Rect(Screen.width / 2 - 128, Screen.height / 2 + 90, 256f, 48f));

        GUI.skin = HelpButton;
        GUI.color = WorldColor;
        if (GUI.Button(new Rect(Screen.width / 2 - 32, Screen.height - 64, 64, 64), string.Empty) || TestKeyPress(KeyCode.H))
        {
            LSState = LSStates.HelpScreen;
            EventHandler.TriggerPlayMouseDownSound(null, 1f, 0.1f);
        }
        HoverRectangles.Add(new Rect(Screen.width / 2 - 32, Screen.height - 64, 64, 64));

    }

    /// <summary>
    /// The colourable layer is tinted with the world colour and drawn first, with the plain
    /// background and the page on top. In touch mode the page switch button is not drawn.
    /// </summary>
    void DrawHelpScreen()
    {
        GUI.color = WorldColor;
        GUI.DrawTexture(new Rect(Screen.width / 2 - 212, Screen.height - 520, 424, 413), HelpScreenColorables);
        
        GUI.color = Color.white;
        GUI.DrawTexture(new Rect(Screen.width / 2 - 212, Screen.height - 520, 424, 413), HelpScreenBackground);

        if (!bControlsScreen)
        {
            GUI.DrawTexture(new Rect(Screen.width / 2 - 212, Screen.height - 520, 424, 413), HelpScreen);
        }
        else
        {
            GUI.DrawTexture(new Rect(Screen.width / 2 - 212, Screen.height - 520, 424, 413), ControlsScreen);
        }

        GUI.skin = ControlsButton;
        if (!bControlsScreen && !MiscValues.IsTouchMode())
        {
            // Return toggles the page from either side, C opens the controls and H goes back to
            // the rules.
            if (GUI.Button(new Rect(Screen.width / 2 - 64, Screen.height - 80, 128, 30), "Controls") || TestKeyPress(KeyCode.Return) || TestKeyPress(KeyCode.C))
            {
                EventHandler.TriggerPlayMouseDownSound(null, 1f, 0.1f);
                bControlsScreen = !bControlsScreen;
            }
        }
        else if (!MiscValues.IsTouchMode())
        {
            if (GUI.Button(new Rect(Screen.width / 2 - 64, Screen.height - 80, 128, 30), "How to Play") || TestKeyPress(KeyCode.Return) || TestKeyPress(KeyCode.H))
            {
                EventHandler.TriggerPlayMouseDownSound(null, 1f, 0.1f);
                bControlsScreen = !bControlsScreen;
            }
        }
        HoverRectangles.Add(new Rect(Screen.width / 2 - 64, Screen.height - 80, 128, 30));

        GUI.skin = BackButton;
        GUI.color = WorldColor;
        GUI.DrawTexture(new Rect(-40f, Screen.height - 20, Screen.width / 2, 1f), LightGreyBar);
        GUI.DrawTexture(new Rect(Screen.width / 2 + 40, Screen.height - 20, Screen.width / 2, 1f), LightGreyBar);
        GUI.color = Color.white;
        // The button, B or Backspace go back to the title.
        if (GUI.Button(new Rect(Screen.width / 2 - 56, Screen.height - 30, 112, 30), "Back") || TestKeyPress(KeyCode.B) || TestKeyPress(KeyCode.Backspace))
        {
            LSState = LSStates.Title;
            EventHandler.TriggerPlayMouseDownSound(null, 1f, 0.1f);
        }
        HoverRectangles.Add(new Rect(Screen.width / 2 - 56, Screen.height - 30, 112, 30));
    }

    void PlayingGUI()
    {
        GUI.color = WorldColorLight;
        GUI.DrawTexture(new Rect(Screen.width / 2 - 137, Screen.height - 180, 274, 27), DetailBarLong);

        GUI.color = WorldColorLight;
        GUI.DrawTexture(new Rect(Screen.width / 2 - 175, Screen.height - 55, 115, 1), LightGreyBar);
        GUI.DrawTexture(new Rect(Screen.width / 2 + 60, Screen.height - 55, 115, 1), LightGreyBar);

        // Above 5 seconds the normal circle shows. Below that the alternate circle shows in the
        // first half of each second: at 4.8, ceil minus time is 0.2, so the alternate shows; at
        // 4.3 it is 0.7, so the normal one shows. The label shows the time rounded up, so 4.3
        // reads 5.
        if (fSolveTimer > 5f || Mathf.Ceil(fSolveTimer) - fSolveTimer > .5f) GUI.DrawTexture(new Rect((Screen.width / 2) - 48, (Screen.height / 2) - 48 - 47, 96, 96), TimerCircle);
        else GUI.DrawTexture(new Rect((Screen.width / 2) - 48, (Screen.height / 2) - 48 - 47, 96, 96), TimerCircleAlt);
        GUI.skin = TimerSkin;
        GUI.color = new Color(20, 20, 20, 255) / 255;
        GUI.Label(new Rect((Screen.width / 2) - 48, (Screen.height / 2) - 36 - 47, 96, 96), string.Empty + Mathf.Ceil(fSolveTimer));

        GUI.color = WorldColor;
        GUI.DrawTexture(new Rect(0f, Screen.height / 2 - 124, Screen.width, 78f), LightGreyBar);
        GUI.color = GreyColor;
        GUI.skin = MainText;
        GUI.Label(new Rect(0f, Screen.height / 2 - 120, Screen.width, 76), "Last Stand");
        GUI.color = Color.white;

        // Submit works only once three tiles are picked, matching the length check in CheckWord;
        // with fewer, a locked button is drawn whose click is ignored and which gets no hover
        // sound.
        if (SelectedTiles.Count > 2)
        {
            GUI.skin = SubmitButton;
            if (GUI.Button(new Rect((Screen.width) / 2 + 175 - 128, (Screen.height / 2) + 16, 128f, 48f), "Submit"))
            {
                CheckWord(false);
            }
            HoverRectangles.Add(new Rect((Screen.width) / 2 + 175 - 128, (Screen.height / 2) + 16, 128f, 48f));
        }
        else
        {
            GUI.skin = SubmitButtonLocked;
            GUI.Button(new Rect((Screen.width) / 2 + 175 - 128, (Screen.height / 2) + 16, 128f, 48f), "Submit");
        }

        GUI.skin = ClearButton;
        if (GUI.Button(new Rect((Screen.width) / 2 - 175, (Screen.height / 2) + 16, 128f, 48f), "Clear"))
        {
            ClearWord();
        }
        HoverRectangles.Add(new Rect((Screen.width) / 2 - 175, (Screen.height / 2) + 16, 128f, 48f));

        GUI.skin = ShuffleButton;
        if (GUI.Button(new Rect((Screen.width) / 2 - 64, Screen.height - 80, 128, 52), "Shuffle"))
        {
            ShuffleTiles();
        }
        HoverRectangles.Add(new Rect((Screen.width) / 2 - 64, Screen.height - 80, 128, 52));
    }

    /// <summary>
    /// Shows the result, then the anagram and its definition below a divider.
    /// </summary>
    void CompleteGUI()
    {
        GUI.color = WorldColor;
        GUI.DrawTexture(new Rect(0f, Screen.height / 2 - 124, Screen.width, 78f), LightGreyBar);
        GUI.color = GreyColor;
        GUI.skin = MainText;
        GUI.Label(new Rect(0f, Screen.height / 2 - 120, Screen.width, 76), "Last Stand");
   
        GUI.skin = Results;
        GUI.color = Color.white;
        GUI.Label(new Rect(0f, Screen.height / 2, Screen.width, 76), LastStandResults);
        GUI.skin = Details;
        GUI.Label(new Rect(0f, Screen.height / 2 + 10, Screen.width, 76), LastStandResultsDets);

        GUI.color = WorldColorLight;
        GUI.DrawTexture(new Rect((Screen.width / 2) -150, (Screen.height / 2 + 100), 300, 1), LightGreyBar);

        GUI.skin = Results;
        GUI.color = Color.white;
        GUI.Label(new Rect(0f, Screen.height / 2 + 140, Screen.width, 76), sAnagramDisplay);
        GUI.skin = Details;
        GUI.Label(new Rect((Screen.width / 2) - 200, Screen.height / 2 + 150, 400, 76), sTheDefinition);

        GUI.color = WorldColorLight;
        GUI.DrawTexture(new Rect(-82, Screen.height - 30, Screen.width / 2, 1), LightGreyBar);
        GUI.DrawTexture(new Rect((Screen.width / 2) + 82, Screen.height - 30, Screen.width / 2, 1), LightGreyBar);

        GUI.skin = ContinueButton;
        GUI.color = Color.white;
        // The frame check stops the Return press that submitted the word, handled by CheckWord in
        // Update this same frame, from also pressing Continue here. Continue starts the chosen
        // result coroutine by name.
        if (GUI.Button(new Rect((Screen.width / 2) - 56, Screen.height - 46, 112, 32), "Continue") || (Time.frameCount > iSubmitFrame && TestKeyPress(KeyCode.Return)) || TestKeyPress(KeyCode.C))
        {
            LSState = LSStates.Attacking;
            StartCoroutine(CoroutineToExecute);
            EventHandler.TriggerPlayMouseDownSound(null, 1f, 0.1f);
        }
        HoverRectangles.Add(new Rect((Screen.width / 2) - 56, Screen.height - 46, 112, 32));
    }

    /// <summary>
    /// While the result coroutine runs, only the header is drawn.
    /// </summary>
    void AttackingGUI()
    {
        GUI.color = WorldColor;
        GUI.DrawTexture(new Rect(0f, Screen.height / 2 - 124, Screen.width, 78f), LightGreyBar);
        GUI.color = GreyColor;
        GUI.skin = MainText;
        GUI.Label(new Rect(0f, Screen.height / 2 - 120, Screen.width, 76), "Last Stand");
        
    }

    /// <summary>
    /// Sets volume and pitch on the shared AudioSource before each one-shot. Volume is the saved
    /// volume times the modifier, e.g. 0.5 times 2 gives 1; a non-zero fPitch picks a pitch between
    /// 1 minus and 1 plus it, e.g. 0.1 gives 0.9 to 1.1, and zero keeps 1.
    /// </summary>
    void PlaySound(AudioClip Clip, float fVolumeModifier, float fPitch)
    {
        audio.volume = SaveData.fAudioVolume * fVolumeModifier;
        audio.pitch = 1f;
        if (fPitch != 0f) audio.pitch = Random.Range(1f - fPitch, 1f + fPitch);
        audio.PlayOneShot(Clip);
    }
}
