/*
 * Runs the title menu and its sub-screens with Unity's immediate-mode GUI. Each OnGUI pass draws
 * only the screen named by the ActiveScreen field, and buttons or hotkeys on that screen change
 * the field to move between screens. Start reads save data once into cached hero and monster
 * lists, counters and option values, then subscribes to party and mouse events that OnDestroy
 * unsubscribes again. OnGUI and Update hand state to each other through fields: OnGUI records the
 * hovered control's tooltip for Update to react to, and Update turns arrow keys into a control
 * name that OnGUI focuses. Party changes go through PartyManager and come back through
 * PartyUpdated, and StartGame loads the chosen level's scene.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Every screen's state lives in fields because immediate-mode GUI keeps nothing between calls;
/// each draw method reads these fields and writes back whatever the user changed in that pass.
/// </summary>
public class MainMenu : MonoBehaviour
{
    // Variables
    private List<HeroTemplate> HeroList = new List<HeroTemplate>();
    /// <summary>
    /// Sorted by MonsterName after loading and shown twelve per page, so a monster's index here
    /// follows name order, not its monster ID.
    /// </summary>
    private List<MonsterTemplate> MonsterList = new List<MonsterTemplate>();
    /// <summary>
    /// Local copy of the three party slots, refreshed only in PartyUpdated; an empty slot keeps its
    /// place with iHeroID set to -1.
    /// </summary>
    private HeroTemplate[] PartyMembers = new HeroTemplate[3];
    /// <summary>
    /// Horizontal pixel step between the four monster columns.
    /// </summary>
    int iMonsterSpacing = 100;
    bool bPartySelected = false;
    /// <summary>
    /// Tooltip of the control under the mouse, captured at the end of each OnGUI pass and consumed
    /// by HoverWatcher in Update; empty when no control with a tooltip is hovered.
    /// </summary>
    string hover = String.Empty;
    /// <summary>
    /// Last hover value HoverWatcher acted on, so each change of hover triggers its effects once
    /// rather than every frame.
    /// </summary>
    string lasthover = String.Empty;
    /// <summary>
    /// Counts Update calls in which the tooltip has stayed empty after a hover; the hero card hides
    /// only once this passes 2.
    /// </summary>
    int ilasthovercount = 0;
    /// <summary>
    /// Set only when the continue file loaded properly and reported a valid game; switches the main
    /// menu to its Resume/New Game layout.
    /// </summary>
    bool bContinueFound = false;
    float fAudioVolume;
    float fMusicVolume;
    /// <summary>
    /// Last volume values written to SaveData; the options screen saves only when a slider moves
    /// away from these.
    /// </summary>
    float fOldAudioVolume;
    float fOldMusicVolume;
    /// <summary>
    /// 0 and 1 match the left "Zen" and right "Pro" buttons on the options screen; the value is
    /// handed to PartyManager when a game starts.
    /// </summary>
    int iDifficulty = 0;
    /// <summary>
    /// Both Update and the options screen apply it as a 480x640 window for 0 and a 1024x640 window
    /// for 1.
    /// </summary>
    int iResolution = 0; // 0 = Tall, 1 = Wide
    /// <summary>
    /// One-based page number; the texture drawn is HelpScreens[iHelpPage - 1].
    /// </summary>
    int iHelpPage = 1;
    /// <summary>
    /// Averages a warm tint with white per channel, e.g. red becomes (209/255 + 1) / 2, about 0.91,
    /// while alpha stays (1 + 1) / 2 = 1.
    /// </summary>
    Color YellowColor = ((new Color(209f, 196f, 181f, 255f)) / 255f + Color.white) / 2f;
    Color GreyColor = new Color(187f, 182f, 176f, 255f) / 255f;
    /// <summary>
    /// Same averaging with white as YellowColor, lightening GreyColor's red from about 0.73 to
    /// about 0.87.
    /// </summary>
    Color GreyColorLight = (new Color(187f, 182f, 176f, 255f) / 255f + Color.white) / 2f;
    /// <summary>
    /// Assigned in the inspector. In touch mode Start removes the entries at indices 3 and 4, so
    /// the list then needs at least five entries and the guide shows two fewer pages.
    /// </summary>
    public List<Texture> HelpScreens = new List<Texture>();
    bool bColorBlind = false;
    bool bResetGame = false;
    /// <summary>
    /// Page count is the monster total divided by 12 and rounded up; the current page runs from 1
    /// to this count and wraps at both ends.
    /// </summary>
    int iMonsterPages = 0;
    int iCurrentMonsterPage = 0;
    /// <summary>
    /// Seconds of play, shown as hours:minutes:seconds on the stats screen.
    /// </summary>
    int iPlayTime = 0;
    int iHeroesUnlocked = 0;
    int iHeroesFullyLevelled = 0;
    int iMonstersUnlocked = 0;
    /// <summary>
    /// Dungeons unlocked minus one, clamped to 0..6, and shown as completed stages.
    /// </summary>
    int iWorldsUnlocked = 0;
    int iMonstersKilled = 0;
    int iChestsOpened = 0;
    int iHeroesLost = 0;
    int iPotionsChugged = 0;
    int iGoldEarned = 0;
    int iUltraCast = 0;
    int iBasicCast = 0;
    int iStrongCast = 0;
    /// <summary>
    /// Stored in metres and shown divided by 1000 as kilometres.
    /// </summary>
    int iDistanceRun = 0;
    int iWordsCreated = 0;
    int iUniqueWordsCreated = 0;
    /// <summary>
    /// Unique words as a whole percentage of all words created, clamped to 0..100.
    /// </summary>
    int iPercentageUnique = 0;
    int iTilesCleared = 0;
    /// <summary>
    /// 1, 2 or 3, set from how many dungeons are unlocked; the Start button appears only when the
    /// party holds exactly this many heroes.
    /// </summary>
    int MaxPartySize = 0;
    /// <summary>
    /// How far the first party slot is shifted left so the slots in use sit centred;
    /// UpdateRectangles sets it from MaxPartySize.
    /// </summary>
    int HeroDisplayRectOffset = 0;
    /// <summary>
    /// Scene name passed to Application.LoadLevel, set by a level button or by the continue save's
    /// world.
    /// </summary>
    string sLevelToLoad = string.Empty;
    public int x;
    public int y;

    // Textures
    public GUISkin TitleMain;
    public GUISkin TitleRed;
    public GUISkin GameButton;
    public GUISkin GameButtonSmall;
    public GUISkin GameButtonExtraSmall;
    public GUISkin MenuButtons;
    public GUISkin OptionsItems;
    public GUISkin OptionsSmallDisplay;
    public GUISkin ResetButton;
    public Texture YellowBand;
    public Texture DifficultyButtonSelected;
    public Texture BarDetail;
    public GUISkin StatsLarge;
    public GUISkin StatsSmall;
    public GUISkin BestiaryButton;
    /// <summary>
    /// Index 0 is the portrait shown when no level button is hovered; indices 1 to 6 match the
    /// level IDs registered in DrawLevelSelectScreen.
    /// </summary>
    public Texture[] LevelPortraits = new Texture[7];
    public GUISkin HeaderMain;
    public GUISkin LevelSelectFarm;
    public GUISkin LevelSelectRuins;
    public GUISkin LevelSelectCastle;
    public GUISkin LevelSelectPass;
    public GUISkin LevelSelectOutlands;
    public GUISkin LevelSelectForge;
    public GUISkin BackButton;
    /// <summary>
    /// Starts null and is assigned only when the hover result differs from iLastLevelHover, so it
    /// stays null until a level button has been hovered.
    /// </summary>
    Texture LevelPortrait = null;
    int iLevelHover = 0;
    int iLastLevelHover = 0;
    /// <summary>
    /// iHeroSpacing is the gap between party slots and iHeroTavernSpacing the gap between grid
    /// columns. iHeroesPerPage of 10 is laid out as two rows of five, which KeyboardHeroMatrix
    /// mirrors.
    /// </summary>
    int iHeroSpacing = 80;
    int iHeroTavernSpacing = 80;
    int iHeroesPerPage = 10;
    int iHeroPages = 0;
    int iCurrentHeroPage = 0;
    public GUISkin PageDisplay;
    public GUISkin RemoveButton;
    public GUISkin StartButton;
    public GUISkin HeroPortrait;
    public GUISkin NewHero;
    public Texture GoldGlow;
    public MusicController MC;
    /// <summary>
    /// Selects which screen OnGUI draws. Only one value is active at a time, so the same hotkey can
    /// mean different things on different screens without conflict.
    /// </summary>
    enum ActiveScreen {  MainMenu, LevelSelect, PartySelect, Monsters, Stats, HowToPlay, Options, Reset, Credits, Loading }
    ActiveScreen AS = ActiveScreen.MainMenu;
    /// <summary>
    /// In touch mode, tapping a hero sets this flag and ActiveTouchHero, and the party screen is
    /// then replaced by a single hero card with Add and Cancel buttons.
    /// </summary>
    bool bDrawingHeroCardScreen = false;
    HeroTemplate ActiveTouchHero;
    public GUISkin TouchAcceptSkin;
    public GUISkin TouchDenySkin;
    /// <summary>
    /// Rectangles of the clickable controls drawn in the current OnGUI pass, rebuilt every pass and
    /// handed to HoverChecker.AudioHoverChecker.
    /// </summary>
    List<Rect> HoverRectangles = new List<Rect>();

    // Keyboard Navigation
    int iKeyboardHeroIndexX = 0;
    /// <summary>
    /// Keyboard grid position. X is 0 when nothing is selected and 1..5 for heroes or 1..4 for
    /// monsters when on the grid; Y is the row.
    /// </summary>
    int iKeyboardHeroIndexY = 0;
    int iKeyboardMonIndexX = 0;
    int iKeyboardMonIndexY = 0;
    /// <summary>
    /// Column 0 holds "!", the name of the hidden off-screen button. The other cells name the hero
    /// buttons Hero0..Hero9 exactly as DrawPartySelect names them with SetNextControlName.
    /// </summary>
    string[,] KeyboardHeroMatrix = { { "!", "Hero0", "Hero1", "Hero2", "Hero3", "Hero4" },
                                         { "!", "Hero5", "Hero6", "Hero7", "Hero8", "Hero9" }};
    /// <summary>
    /// Three rows of four control names matching the "Mon" + (i % 12) names set in
    /// DrawMonsterScreen.
    /// </summary>
    string[,] KeyboardMonMatrix = { { "!", "Mon0", "Mon1", "Mon2", "Mon3" },
                                        { "!", "Mon4", "Mon5", "Mon6", "Mon7" },
                                        { "!", "Mon8", "Mon9", "Mon10", "Mon11" },};
    /// <summary>
    /// Control name OnGUI passes to GUI.FocusControl on every pass; "!" parks focus on the hidden
    /// button so no visible control looks selected.
    /// </summary>
    string sObjectToHighlight = "!";
    string sLastObjectHighlighted = "!";

    // Start
    void Start()
    {
        // The lists are loaded before the party is cleared so that MaxPartySize is already known
        // when PartyUpdated(-1) calls UpdateRectangles. In touch mode the guide pages are also
        // trimmed first.
        if (MiscValues.IsTouchMode())
        {
            HelpScreens.RemoveRange(3, 2);
        }
        
        UpdateListsAndStatsAndSettings();
        PartyManager.ClearParty();

        // bContinueFound stays false unless the continue file loaded properly, whatever bValidGame
        // holds.
        ContinueSaveLoad.Load();
        if (ContinueSaveData.bLoadedProperly == true)
            bContinueFound = ContinueSaveData.bValidGame;

        // Called directly with a dummy ID to fill PartyMembers and the slot offset before any
        // event has fired.
        PartyUpdated(-1);

        // These are events reached through the EventHandler type, so they hold references to this
        // component until OnDestroy removes the handlers.
        EventHandler.PartyUpdated += PartyUpdated;
        EventHandler.MouseUnlocked += MouseUnlocked;
    }

    /// <summary>
    /// Mirrors the two subscriptions made at the end of Start.
    /// </summary>
    void OnDestroy()
    {
        EventHandler.PartyUpdated -= PartyUpdated;
        EventHandler.MouseUnlocked -= MouseUnlocked;
    }

    /// <summary>
    /// The ID argument is ignored; all three slots are re-read from PartyManager on every party
    /// change.
    /// </summary>
    void PartyUpdated(int iPartyID)
    {
        PartyMembers[0] = PartyManager.GetPartyMemberData(0);
        PartyMembers[1] = PartyManager.GetPartyMemberData(1);
        PartyMembers[2] = PartyManager.GetPartyMemberData(2);

        for (int i = 0; i < 3; i++)
        {
            // A slot without a texture counts as empty. Because -1 never equals a hero index,
            // DrawPartySelect never greys out a hero because of an empty slot.
            if (PartyMembers[i].HeroTexture == null)
            {
                PartyMembers[i].iHeroID = -1;
            }
        }

        UpdateRectangles();
    }

    /// <summary>
    /// Shifts slot 0 left by one spacing per extra slot. With iHeroSpacing 80, size 2 gives 80,
    /// placing the slots at -80 and +80 from centre; size 3 gives 160, placing them at -160, 0 and
    /// +160. Any other size leaves the offset unchanged.
    /// </summary>
    void UpdateRectangles()
    {
        if (MaxPartySize == 1)
        {
            HeroDisplayRectOffset = 0;
        }
        else if (MaxPartySize == 2)
        {
            HeroDisplayRectOffset = iHeroSpacing;
        }
        else if (MaxPartySize == 3)
        {
            HeroDisplayRectOffset = iHeroSpacing * 2;
        }
    }

    /// <summary>
    /// Reads Event.current, so it only returns true while OnGUI is handling a KeyDown for that key.
    /// Several draw methods can test the same key because only one screen is drawn per pass.
    /// </summary>
    bool TestKeyPress(KeyCode Key)
    {
        if ((Event.current.type == EventType.KeyDown) && Event.current.keyCode == Key)
            return true;

        return false;
    }

    /// <summary>
    /// Runs from Update using Input.GetKeyDown, so each arrow press moves the selection once per
    /// frame no matter how many OnGUI passes follow.
    /// </summary>
    void KeyboardWatcher()
    {
        if (Input.GetKeyDown(KeyCode.LeftArrow))
        {
            CycleSelection("left");
        }
        if (Input.GetKeyDown(KeyCode.RightArrow))
        {
            CycleSelection("right");
        }
        if (Input.GetKeyDown(KeyCode.UpArrow))
        {
            CycleSelection("up");
        }
        if (Input.GetKeyDown(KeyCode.DownArrow))
        {
            CycleSelection("down");
        }
    }

    /// <summary>
    /// Every arrow press locks the cursor. Only the monster and party screens also move a
    /// selection, and the MouseUnlocked handler clears that selection again.
    /// </summary>
    void CycleSelection(string sDirection)
    {
        Screen.lockCursor = true;
        if (AS == ActiveScreen.Monsters)
        {
            CycleMonSelection(sDirection);
        }
        else if (AS == ActiveScreen.PartySelect)
        {
            CycleHeroSelection(sDirection);
        }
    }

    /// <summary>
    /// Moving past column 4 wraps to column 1 of the next page, and moving before column 1 wraps to
    /// column 4 of the previous page; pages wrap between 1 and iMonsterPages. Example: column 4 on
    /// page 2 of 3, press right, X becomes 5, then 1, on page 3. From the reset X of 0, up or down
    /// also takes the leftward branch and lands on column 4 of the previous page.
    /// </summary>
    void CycleMonSelection(string sDirection)
    {
        EventHandler.TriggerPlayMouseDownSound(null, 1f, 0.1f);
        if (sDirection == "left")
        {
            iKeyboardMonIndexX--;
        }
        if (sDirection == "right")
        {
            iKeyboardMonIndexX++;
        }
        if (sDirection == "up")
        {
            iKeyboardMonIndexY--;
        }
        if (sDirection == "down")
        {
            iKeyboardMonIndexY++;
        }

        if (iKeyboardMonIndexX < 1)
        {
            iKeyboardMonIndexX = 4;
            iCurrentMonsterPage--;
            if (iCurrentMonsterPage < 1)
            {
                iCurrentMonsterPage = iMonsterPages;
            }
        }
        else if (iKeyboardMonIndexX >= 5)
        {
            iKeyboardMonIndexX = 1;
            iCurrentMonsterPage++;
            if (iCurrentMonsterPage > iMonsterPages)
            {
                iCurrentMonsterPage = 1;
            }
        }


        // Rows wrap within 0..2 without changing the page.
        if (iKeyboardMonIndexY < 0)
        {
            iKeyboardMonIndexY = 2;
        }
        else if (iKeyboardMonIndexY > 2)
        {
            iKeyboardMonIndexY = 0;
        }

        // Only the name changes here; OnGUI applies the focus on its next pass.
        sObjectToHighlight = KeyboardMonMatrix[iKeyboardMonIndexY, iKeyboardMonIndexX];
    }

    /// <summary>
    /// Uses the same wrapping as CycleMonSelection, with iHeroesPerPage / 2 columns (5 for 10 per
    /// page) and two rows. Example: column 1 on page 1 of 3, press left, X becomes 0, then 5, and
    /// the page wraps to 3.
    /// </summary>
    void CycleHeroSelection(string sDirection)
    {
        EventHandler.TriggerPlayMouseDownSound(null, 1f, 0.1f);
        if (sDirection == "left")
        {
            iKeyboardHeroIndexX--;
        }
        if (sDirection == "right")
        {
            iKeyboardHeroIndexX++;
        }
        if (sDirection == "up")
        {
            iKeyboardHeroIndexY--;
        }
        if (sDirection == "down")
        {
            iKeyboardHeroIndexY++;
        }

        if (iKeyboardHeroIndexX < 1)
        {
            iKeyboardHeroIndexX = iHeroesPerPage / 2;
            iCurrentHeroPage--;
            if (iCurrentHeroPage < 1)
            {
                iCurrentHeroPage = iHeroPages;
            }
        }
        else if (iKeyboardHeroIndexX >= (iHeroesPerPage / 2 + 1))
        {
            iKeyboardHeroIndexX = 1;
            iCurrentHeroPage++;
            if (iCurrentHeroPage > iHeroPages)
            {
                iCurrentHeroPage = 1;
            }
        }


        // There are two rows, so up from row 0 and down from row 1 both wrap to the other row.
        if (iKeyboardHeroIndexY < 0)
        {
            iKeyboardHeroIndexY = 1;
        }
        else if (iKeyboardHeroIndexY > 1)
        {
            iKeyboardHeroIndexY = 0;
        }

        sObjectToHighlight = KeyboardHeroMatrix[iKeyboardHeroIndexY, iKeyboardHeroIndexX];
    }

    /// <summary>
    /// Fired through EventHandler; returns focus to the hidden "!" button so no grid cell stays
    /// highlighted.
    /// </summary>
    void MouseUnlocked()
    {
        sObjectToHighlight = "!";
    }

    /// <summary>
    /// Rebuilds every cached list, counter and option from freshly loaded save data; SaveLoad.Load
    /// runs first so HeroLibrary, MonsterLibrary and SaveData reflect the stored game.
    /// </summary>
    void UpdateListsAndStatsAndSettings()
    {
        // Update Save Data
        SaveLoad.Load();
        // Heroes
        HeroList.Clear();
        // Counters are zeroed here because this method can call itself again.
        iHeroesUnlocked = 0;
        iHeroesFullyLevelled = 0;
        foreach (HeroTemplate HT in HeroLibrary.GetAllHeroes())
        {
            HeroList.Add(HT);
        }
        // Rounded up: 23 heroes at 10 per page gives 2.3, so 3 pages.
        iHeroPages = (int)Mathf.Ceil((float)HeroList.Count / (float)iHeroesPerPage);
        iCurrentHeroPage = 1;

        foreach (HeroTemplate HT in HeroList)
        {
            if (HT.bUnlocked == true)
                iHeroesUnlocked++;
            // Level 9 counts as fully levelled here and also earns the gold glow in the party
            // grid.
            if (HT.iLevel == 9)
                iHeroesFullyLevelled++;
        }

        // Monsters
        MonsterList.Clear();
        iCurrentMonsterPage = 1;
        iMonstersUnlocked = 0;
        MonsterList.AddRange(MonsterLibrary.GetAllMonsters());
        // Sorting by name fixes the order that page numbers, grid cells and "Monster" tooltips all
        // index into.
        MonsterList.Sort(delegate (MonsterTemplate s1, MonsterTemplate s2) { return s1.MonsterName.CompareTo(s2.MonsterName); });

        // e.g. 30 monsters / 12 = 2.5, rounded up to 3 pages.
        iMonsterPages = (int)Mathf.Ceil(((float)MonsterList.Count) / 12f);

        foreach (MonsterTemplate MT in MonsterList)
        {
            if (MT.bUnlocked == true)
                iMonstersUnlocked++;
        }

        // Stats
        iWorldsUnlocked = Mathf.Clamp(SaveData.iSaveDataDungeonsUnlocked - 1, 0, 6);
        iPlayTime = SaveData.SaveDataPlayTime;
        iMonstersKilled = SaveData.SaveDataMonstersKilled;
        iChestsOpened = SaveData.SaveDataChestsOpened;
        iHeroesLost = SaveData.SaveDataHeroesLost;
        iPotionsChugged = SaveData.SaveDataPotionsChugged;
        iGoldEarned = SaveData.SaveDataGoldEarned;
        iBasicCast = SaveData.SaveDataBasicCast;
        iStrongCast = SaveData.SaveDataStrongCast;
        iUltraCast = SaveData.SaveDataUltraCast;
        iDistanceRun = SaveData.SaveDataDistanceRun;
        iWordsCreated = SaveData.SaveDataWordsCreated;
        iUniqueWordsCreated = SaveData.WordsCreatedList.Count;
        // e.g. 150 unique out of 600 created gives 25; the clamp below keeps the result in 0..100.
        iPercentageUnique = (int)((float)iUniqueWordsCreated * 100f / (float)iWordsCreated);
        iPercentageUnique = Mathf.Clamp(iPercentageUnique, 0, 100);

        // Options
        iResolution = SaveData.iResolutionSetting;
        iDifficulty = SaveData.iDifficultySetting;
        bColorBlind = SaveData.bColorBlindMode;
        fAudioVolume = SaveData.fAudioVolume;
        fMusicVolume = SaveData.fMusicVolume;

        // Max Party
        if (SaveData.iSaveDataDungeonsUnlocked > 3)
        {
            // More than 3 dungeons unlocked allows 3 heroes, 2 or 3 allow 2, and 0 or 1 allow 1.
            MaxPartySize = 3;
        }
        else if (SaveData.iSaveDataDungeonsUnlocked > 1)
        {
            MaxPartySize = 2;
        }
        else
        {
            MaxPartySize = 1;
        }

        // When fewer heroes are unlocked than a party needs, hero 2 is unlocked through
        // HeroLibrary and the whole refresh reruns so the lists and counters include it.
        if (iHeroesUnlocked < MaxPartySize)
        {
            HeroLibrary.UnlockHero(2);
            UpdateListsAndStatsAndSettings();
        }
    }

    /// <summary>
    /// HoverWatcher runs before KeyboardWatcher, and both act on state left by the previous OnGUI
    /// passes.
    /// </summary>
    void Update()
    {
        HoverWatcher();
        KeyboardWatcher();

        // Outside touch mode, fullscreen is turned back into a window every frame at the size
        // iResolution selects, so the menu stays windowed.
        if (!MiscValues.IsTouchMode())
        {
            if (Screen.fullScreen)
            {
                if (iResolution == 0)
                    Screen.SetResolution(480, 640, false);
                else
                    Screen.SetResolution(1024, 640, false);
            }
        }
    }

    /// <summary>
    /// Turns changes of the hover tooltip into hero-card and "new"-flag effects; nothing happens
    /// while the tooltip still equals lasthover.
    /// </summary>
    void HoverWatcher()
    {
        if (lasthover != hover)
        {
            // An empty tooltip must last through three Update calls (counter 1, 2, 3) before the
            // card hides and the change is recorded, so one empty read does not hide the card.
            if (hover.Length == 0)
            {
                ilasthovercount++;
                if (ilasthovercount > 2)
                {
                    EventHandler.TriggerHideHeroCard();
                    lasthover = hover;
                }
            }
            else
            {
                // A non-empty value is recorded at once and resets the empty counter.
                lasthover = hover;
                ilasthovercount = 0;
                if (hover == "PartyA" && MiscValues.IsTouchMode() == false)
                {
                    EventHandler.TriggerShowHeroCard(PartyManager.GetPartyMemberData(0), 35, false, false);
                }
                else if (hover == "PartyB" && MiscValues.IsTouchMode() == false)
                {
                    EventHandler.TriggerShowHeroCard(PartyManager.GetPartyMemberData(1), 35, false, false);
                }
                else if (hover == "PartyC" && MiscValues.IsTouchMode() == false)
                {
                    EventHandler.TriggerShowHeroCard(PartyManager.GetPartyMemberData(2), 35, false, false);
                }
                else if (hover.Contains("Monster"))
                {
                    // Monster tooltips carry the monster's MonsterList index after the
                    // seven-letter prefix, e.g. "Monster14" gives 14.
                    int iMonHover = int.Parse(hover.Remove(0, 7));

                    // Clears the "new" flag both in the library, by monster ID, and in the cached
                    // copy written back here, so the "New!" label disappears on the next pass.
                    if (MonsterList[iMonHover].bRecentlyUnlocked == true)
                    {
                        MonsterLibrary.MonsterNoLongerNew(MonsterList[iMonHover].iMonsterID);
                        MonsterTemplate MT = MonsterList[iMonHover];
                        MT.bRecentlyUnlocked = false;
                        MonsterList[iMonHover] = MT;
                    }
                }
                else
                {
                    // Any other tooltip is a hero ID string set by DrawPartySelect, parsed as both
                    // the HeroLibrary ID and the HeroList index. Touch mode skips this because
                    // touch uses DrawTouchHeroScreen instead.
                    if (MiscValues.IsTouchMode() == false)
                    {
                        EventHandler.TriggerShowHeroCard(HeroLibrary.GetHero(int.Parse(hover)), Screen.height / 2 + 5, false, false);
                        HeroLibrary.HeroNoLongerNew(int.Parse(hover));
                        HeroTemplate HT = HeroList[int.Parse(hover)];
                        HT.bRecentlyUnlocked = false;
                        HeroList[int.Parse(hover)] = HT;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Rebuilds the saved run's state before loading its scene. HeroIDs and PartyHPs are parallel
    /// lists, so slot i gets hero HeroIDs[i] with PartyHPs[i].
    /// </summary>
    void StartContinueGame()
    {
        PartyManager.ClearParty();
        for (int i = 0; i < ContinueSaveData.HeroIDs.Count; i++)
        {
            PartyManager.AddHeroToParty(ContinueSaveData.HeroIDs[i]);
            PartyManager.SetHeroHP(ContinueSaveData.PartyHPs[i], i);
        }

        PartyManager.SetStartingPartyFromContinue(ContinueSaveData.StartingParty);

        // ClearBuffList(-1) runs before the three per-slot buff lists are assigned to slots 0, 1
        // and 2.
        PartyBuffManager.ClearBuffList(-1);
        PartyBuffManager.AssignBuffs(ContinueSaveData.HeroABuffs, 0);
        PartyBuffManager.AssignBuffs(ContinueSaveData.HeroBBuffs, 1);
        PartyBuffManager.AssignBuffs(ContinueSaveData.HeroCBuffs, 2);

        PartyInventoryManager.SetPartyGold(ContinueSaveData.SaveDataiPartyGold);
        // Potions are stored serialized and rebuilt through PotionLibrary, one per party slot.
        PartyInventoryManager.SetPotion(PotionLibrary.UnSerializePotion(ContinueSaveData.PartyPotions[0]), 0);
        PartyInventoryManager.SetPotion(PotionLibrary.UnSerializePotion(ContinueSaveData.PartyPotions[1]), 1);
        PartyInventoryManager.SetPotion(PotionLibrary.UnSerializePotion(ContinueSaveData.PartyPotions[2]), 2);

        MiscValues.SetDungeonStatsFromContinue(ContinueSaveData.iWordsCreated, ContinueSaveData.UniqueWords, ContinueSaveData.iDamageDone, ContinueSaveData.iGoldEarned, ContinueSaveData.iXPEarned, ContinueSaveData.iMonstersKilledInDungeon);

        // The saved world name replaces any level chosen in the menu. Switching to Loading makes
        // further OnGUI passes show only the loading text.
        sLevelToLoad = ContinueSaveData.World;
        AS = ActiveScreen.Loading;
        // Passing true skips SetStartingParty in StartGame, so the starting party restored above
        // is kept.
        StartGame(true);
    }

    /// <summary>
    /// Runs once per GUI event, several times a frame, so HoverRectangles is cleared and refilled
    /// by the active draw method on every pass.
    /// </summary>
    void OnGUI()
    {
        HoverRectangles.Clear();
        switch (AS)
        {
            case ActiveScreen.MainMenu:
                DrawMainMenu();
                break;
            case ActiveScreen.LevelSelect:
                DrawLevelSelectScreen();
                break;
            case ActiveScreen.PartySelect:
                DrawPartySelect();
                break;
            case ActiveScreen.Monsters:
                DrawMonsterScreen();
                break;
            case ActiveScreen.Stats:
                DrawStatsScreen();
                break;
            case ActiveScreen.HowToPlay:
                DrawHowToPlayScreen();
                break;
            case ActiveScreen.Options:
                DrawOptionsScreen();
                break;
            case ActiveScreen.Reset:
                DrawResetScreen();
                break;
            case ActiveScreen.Loading:
                DrawLoadingScreen();
                break;
        }

        // After the screen is drawn, GUI.tooltip holds the tooltip of the control under the mouse
        // from this pass.
        HoverChecker.AudioHoverChecker(HoverRectangles);
        hover = GUI.tooltip;
        // The hidden "!" button is drawn on every pass whatever the screen, so the name "!" always
        // has a control to take focus; its 1x1 rectangle at -10,-10 lies off screen.
        GUI.FocusControl(sObjectToHighlight);
        GUI.SetNextControlName("!");
        GUI.Button(new Rect(-10, -10, 1, 1),
        " ");
    }

    void DrawMainMenu()
    {
        // Update Keyboard Navigation
        sObjectToHighlight = "!";
        // Resetting here makes arrow navigation on the hero and monster grids start fresh from the
        // hidden button after each return to the main menu.
        iKeyboardHeroIndexX = 0;
        iKeyboardHeroIndexY = 0;
        iKeyboardMonIndexX = 0;
        iKeyboardMonIndexY = 0;

        // Draw Band
        GUI.DrawTexture(new Rect(0, 14, Screen.width, 1), YellowBand);
        // Thin bands 14 px from the top and bottom edges, each with a 35x15 ornament centred on
        // it.
        GUI.DrawTexture(new Rect(0, Screen.height - 15, Screen.width, 1), YellowBand);

        GUI.DrawTexture(new Rect(Screen.width / 2 - 17, 7, 35, 15), BarDetail);
        GUI.DrawTexture(new Rect(Screen.width / 2 - 17, Screen.height - 22, 35, 15), BarDetail);

        // Draw Title
        GUI.skin = TitleMain;
        GUI.color = GreyColor;
        GUI.Label(new Rect(Screen.width / 2 - 200, 56, 400, 40), "Words");
        GUI.skin = TitleRed;
        // The same red as the "New!" labels, 226, 90, 90 scaled into 0..1.
        GUI.color = new Color(226f, 90f, 90f, 255f) / 255f;
        GUI.Label(new Rect(Screen.width / 2 - 100, 120, 200, 40), "for");
        GUI.skin = TitleMain;
        GUI.color = GreyColor;
        GUI.Label(new Rect(Screen.width / 2 - 200, 175, 400, 40), "Evil");

        // Draw Menu
        GUI.color = Color.white;
        GUI.skin = GameButton;
        // With a continue save, Resume (R) and New Game (N) share a 104 px band; otherwise a
        // single New Game button sits in a 72 px band.
        if (bContinueFound == true)
        {
            GUI.DrawTexture(new Rect(0, (Screen.height / 2) - 56, Screen.width, 104), YellowBand);
            GUI.skin = GameButtonSmall;
            if (GUI.Button(new Rect(Screen.width / 2 - 128, (Screen.height / 2) - 43, 256, 40), "Resume Game")
                || TestKeyPress(KeyCode.R))
            {
                EventHandler.TriggerPlayMouseDownSound(null, 1f, 0.1f);
                StartContinueGame();
            }
            HoverRectangles.Add(new Rect(Screen.width / 2 - 128, (Screen.height / 2) - 43, 256, 40));
            GUI.skin = GameButtonExtraSmall;
            if (GUI.Button(new Rect(Screen.width / 2 - 128, (Screen.height / 2) + 4, 256, 40), "New Game")
                || TestKeyPress(KeyCode.N))
            {
                AS = ActiveScreen.LevelSelect;
                EventHandler.TriggerPlayMouseDownSound(null, 1f, 0.1f);
            }
            HoverRectangles.Add(new Rect(Screen.width / 2 - 128, (Screen.height / 2) + 4, 256, 40));
        }
        else
        {
            GUI.DrawTexture(new Rect(0, (Screen.height / 2) - 40, Screen.width, 72), YellowBand);
            if (GUI.Button(new Rect(Screen.width / 2 - 128, (Screen.height / 2) - 20, 256, 40), "New Game")
                || TestKeyPress(KeyCode.N))
            {
                AS = ActiveScreen.LevelSelect;
                EventHandler.TriggerPlayMouseDownSound(null, 1f, 0.1f);
            }
            HoverRectangles.Add(new Rect(Screen.width / 2 - 128, (Screen.height / 2) - 20, 256, 40));
        }
        GUI.skin = MenuButtons;
        // Subtracted from every lower button's y. -5 pushes them 5 px down to clear the taller
        // band and +5 pulls them 5 px up; e.g. Monster Library sits at centre+65 with a continue
        // save and at centre+55 without one.
        int iMainMenuOffset = -5;
        if (bContinueFound == false)
            iMainMenuOffset = 5;
        if (GUI.Button(new Rect(Screen.width / 2 - 128, (Screen.height / 2) + 60 - iMainMenuOffset, 256, 40), "Monster Library")
            || TestKeyPress(KeyCode.M) || TestKeyPress(KeyCode.L))
        {
            AS = ActiveScreen.Monsters;
            EventHandler.TriggerPlayMouseDownSound(null, 1f, 0.1f);
        }
        HoverRectangles.Add(new Rect(Screen.width / 2 - 128, (Screen.height / 2) + 60 - iMainMenuOffset, 256, 40));
        if (GUI.Button(new Rect(Screen.width / 2 - 128, (Screen.height / 2) + 105 - iMainMenuOffset, 256, 40), "Statistics")
            || TestKeyPress(KeyCode.S))
        {
            AS = ActiveScreen.Stats;
            EventHandler.TriggerPlayMouseDownSound(null, 1f, 0.1f);
        }
        HoverRectangles.Add(new Rect(Screen.width / 2 - 128, (Screen.height / 2) + 105 - iMainMenuOffset, 256, 40));
        // Guide is drawn before Options but sits lower (+195 against +150), so the on-screen order
        // is Monster Library, Statistics, Options, Guide, Quit.
        if (GUI.Button(new Rect(Screen.width / 2 - 128, (Screen.height / 2) + 195 - iMainMenuOffset, 256, 40), "Guide")
            || TestKeyPress(KeyCode.G))
        {
            AS = ActiveScreen.HowToPlay;
            EventHandler.TriggerPlayMouseDownSound(null, 1f, 0.1f);
        }
        HoverRectangles.Add(new Rect(Screen.width / 2 - 128, (Screen.height / 2) + 195 - iMainMenuOffset, 256, 40));
        if (GUI.Button(new Rect(Screen.width / 2 - 128, (Screen.height / 2) + 150 - iMainMenuOffset, 256, 40), "Options")
            || TestKeyPress(KeyCode.O))
        {
            AS = ActiveScreen.Options;
            EventHandler.TriggerPlayMouseDownSound(null, 1f, 0.1f);
        }
        HoverRectangles.Add(new Rect(Screen.width / 2 - 128, (Screen.height / 2) + 150 - iMainMenuOffset, 256, 40));
        if (GUI.Button(new Rect(Screen.width / 2 - 130, (Screen.height / 2) + 240 - iMainMenuOffset, 256, 40), "Quit")
                || TestKeyPress(KeyCode.Q))
        {
            Application.Quit();
        }
        HoverRectangles.Add(new Rect(Screen.width / 2 - 130, (Screen.height / 2) + 240 - iMainMenuOffset, 256, 40));
    }

    void DrawMonsterScreen()
    {
        // Draw Band
        GUI.DrawTexture(new Rect(0, 30, Screen.width, 70), YellowBand);

        // Draw Header
        GUI.skin = HeaderMain;
        GUI.color = new Color(40f, 40f, 40f, 255f) / 255f;
        GUI.Label(new Rect(0, 30, Screen.width, 40), "Monster Library");

        // Monster Stats
        GUI.color = Color.white;
        GUI.skin = StatsLarge;
        GUI.Label(new Rect(0, 120, Screen.width, 40), "Monsters Unlocked : " + iMonstersUnlocked + "/" + MonsterList.Count);

        // Draw Band
        GUI.color = Color.white;
        // Two half-width lines offset by 103 px leave a gap around the page counter.
        GUI.DrawTexture(new Rect(-103, 192, Screen.width / 2, 2), YellowBand);
        GUI.DrawTexture(new Rect((Screen.width / 2) + 103, 192, Screen.width / 2, 2), YellowBand);

        // Draw Count
        GUI.skin = PageDisplay;
        GUI.color = GreyColorLight;
        GUI.Label(new Rect(Screen.width / 2 - 200, 175, 400, 40), "Page " + iCurrentMonsterPage + " of " + iMonsterPages);
        // The page buttons wrap, so previous from page 1 goes to the last page and next from the
        // last page goes to page 1.
        if (GUI.Button(new Rect(Screen.width / 2 - 16 - 90, 175, 32, 32), "<<"))
        {
            EventHandler.TriggerPlayMouseDownSound(null, 1f, 0.1f);
            iCurrentMonsterPage--;
            if (iCurrentMonsterPage < 1)
            {
                iCurrentMonsterPage = iMonsterPages;
            }
        }
        HoverRectangles.Add(new Rect(Screen.width / 2 - 16 - 90, 175, 32, 32));
        if (GUI.Button(new Rect(Screen.width / 2 - 16 + 90, 175, 32, 32), ">>"))
        {
            EventHandler.TriggerPlayMouseDownSound(null, 1f, 0.1f);
            iCurrentMonsterPage++;
            if (iCurrentMonsterPage > iMonsterPages)
            {
                iCurrentMonsterPage = 1;
            }
        }
        HoverRectangles.Add(new Rect(Screen.width / 2 - 16 + 90, 175, 32, 32));

        // Draw Monsters
        for (int i = ((iCurrentMonsterPage - 1) * 12); i < (iCurrentMonsterPage * 12); i++)
        {
            // Walks global indices from (page-1)*12 up to page*12 and stops at the list's end on a
            // short last page.
            if (i >= MonsterList.Count)
            {
                break;
            }

            // Column is i % 4 and row is (i % 12) / 4, which is already integer division, so Ceil
            // changes nothing. With spacing 100, i = 18 gives column 2 and row 1: x = centre - 150
            // + 200 - 64 = centre - 14, and y = 190 + 120 = 310.
            Rect MonsterRect = new Rect((Screen.width / 2 - (1.5f * iMonsterSpacing)) + ((i % 4) * iMonsterSpacing) - 64f, 190 + Mathf.Ceil((i % 12) / 4) * 120f, 128f, 128f);
            GUI.color = Color.white;
            GUI.skin = BestiaryButton;
            // Named by the cell within the page, 0..11, to match KeyboardMonMatrix.
            GUI.SetNextControlName("Mon" + (i % 12));
            // A locked monster gets an inert button with no tooltip and no hover rectangle, and
            // its art is drawn through black at 0.3 alpha as a faint silhouette.
            if (MonsterList[i].bUnlocked == false)
            {
                if (GUI.Button(new Rect(MonsterRect.x + 20f, MonsterRect.y + 50f, MonsterRect.width - 40f, MonsterRect.height - 30f), String.Empty))
                {
                }
                GUI.color = Color.black * 0.3f;
                GUI.DrawTexture(MonsterRect, MonsterList[i].MonsterTexture, ScaleMode.ScaleToFit);
            }
            else
            {
                // The tooltip uses the global index i, which HoverWatcher strips of its prefix to
                // look the monster up.
                if (GUI.Button(new Rect(MonsterRect.x + 20f, MonsterRect.y + 50f, MonsterRect.width - 40f, MonsterRect.height - 30f), new GUIContent(MonsterList[i].MonsterName, "Monster" + i)))
                {
                }
                HoverRectangles.Add(new Rect(MonsterRect.x + 20f, MonsterRect.y + 50f, MonsterRect.width - 40f, MonsterRect.height - 30f));

                GUI.DrawTexture(MonsterRect, MonsterList[i].MonsterTexture, ScaleMode.ScaleToFit);
                if (MonsterList[i].bRecentlyUnlocked == true)
                {
                    GUI.color = new Color(226f, 90f, 90f, 255f) / 255f;
                    GUI.skin = NewHero;
                    GUI.Label(new Rect(MonsterRect.x + 20f, MonsterRect.y + 133f, MonsterRect.width - 40f, 20f), "New!");

                }
            }
        }

        // Draw Back
        GUI.skin = BackButton;
        GUI.color = Color.white;
        GUI.DrawTexture(new Rect(-60, Screen.height - 20, (Screen.width / 2), 1), YellowBand);
        GUI.DrawTexture(new Rect((Screen.width / 2) + 60, Screen.height - 20, (Screen.width / 2), 1), YellowBand);
        // B, Backspace and Escape also return to the main menu.
        if (GUI.Button(new Rect(Screen.width / 2 - 56, Screen.height - 30, 112, 30), "Back")
            || TestKeyPress(KeyCode.B) || TestKeyPress(KeyCode.Backspace) || TestKeyPress(KeyCode.Escape))
        {
            AS = ActiveScreen.MainMenu;
            EventHandler.TriggerPlayMouseDownSound(null, 1f, 0.1f);
        }
        HoverRectangles.Add(new Rect(Screen.width / 2 - 56, Screen.height - 30, 112, 30));
    }

    void DrawStatsScreen()
    {
        // Draw Band
        GUI.DrawTexture(new Rect(0, 30, Screen.width, 70), YellowBand);

        // Draw Header
        GUI.skin = HeaderMain;
        GUI.color = new Color(40f, 40f, 40f, 255f) / 255f;
        GUI.Label(new Rect(0, 30, Screen.width, 40), "Game Stats");

        // Draw Stats
        GUI.color = Color.white;
        // All rows are placed from 130 px above screen centre, with 40 px gaps between groups.
        int iStatsOffset = (Screen.height / 2) - 130;
        GUI.skin = StatsLarge;
        GUI.color = GreyColorLight;
        TimeSpan time = TimeSpan.FromSeconds(iPlayTime);
        // e.g. 3725 seconds becomes "1:02:05". TotalHours is used so play time past a day keeps
        // counting hours instead of wrapping.
        string hhmmss = string.Format("{0}:{1:D2}:{2:D2}", (int)time.TotalHours, time.Minutes, time.Seconds);
        GUI.Label(new Rect(0, iStatsOffset - 50, Screen.width, 2), "Play Time : " + hhmmss);
        GUI.skin = StatsSmall;
        GUI.Label(new Rect(Screen.width / 2 - 100, iStatsOffset + 20, 200, 2), "Heroes Unlocked : " + iHeroesUnlocked + "/" + HeroList.Count);
        GUI.Label(new Rect(Screen.width / 2 - 100, iStatsOffset + 40, 200, 2), "Heroes Fully Levelled : " + iHeroesFullyLevelled + "/" + HeroList.Count);
        GUI.Label(new Rect(Screen.width / 2 - 100, iStatsOffset + 60, 200, 2), "Monsters Unlocked : " + iMonstersUnlocked + "/" + MonsterList.Count);
        GUI.Label(new Rect(Screen.width / 2 - 100, iStatsOffset + 80, 200, 2), "Stages Completed : " + iWorldsUnlocked + "/" + 6);
        GUI.Label(new Rect(Screen.width / 2 - 100, iStatsOffset + 120, 200, 2), "Monsters Killed : " + iMonstersKilled);
        GUI.Label(new Rect(Screen.width / 2 - 100, iStatsOffset + 140, 200, 2), "Heroes Lost : " + iHeroesLost);
        GUI.Label(new Rect(Screen.width / 2 - 100, iStatsOffset + 160, 200, 2), "Basic Attacks : " + iBasicCast);
        GUI.Label(new Rect(Screen.width / 2 - 100, iStatsOffset + 180, 200, 2), "Strong Attacks : " + iStrongCast);
        GUI.Label(new Rect(Screen.width / 2 - 100, iStatsOffset + 200, 200, 2), "Ultra Attacks : " + iUltraCast);
        GUI.Label(new Rect(Screen.width / 2 - 100, iStatsOffset + 240, 200, 2), "Chests Opened : " + iChestsOpened);
        GUI.Label(new Rect(Screen.width / 2 - 100, iStatsOffset + 260, 200, 2), "Potions Consumed : " + iPotionsChugged);
        GUI.Label(new Rect(Screen.width / 2 - 100, iStatsOffset + 280, 200, 2), "Gold Earned : " + iGoldEarned);
        // Converts metres to kilometres with one decimal, e.g. 12345 becomes "12.3km"; the "n1"
        // format also adds group separators.
        GUI.Label(new Rect(Screen.width / 2 - 100, iStatsOffset + 300, 200, 2), "Distance Run : " + ((float)iDistanceRun / 1000f).ToString("n1") + "km");
        GUI.Label(new Rect(Screen.width / 2 - 100, iStatsOffset + 340, 200, 2), "Words Created : " + iWordsCreated);
        GUI.Label(new Rect(Screen.width / 2 - 100, iStatsOffset + 360, 200, 2), "Unique Words : " + iUniqueWordsCreated + " (" + iPercentageUnique + "%)");

        // Draw Back
        GUI.skin = BackButton;
        GUI.DrawTexture(new Rect(-60, Screen.height - 20, (Screen.width / 2), 1), YellowBand);
        GUI.DrawTexture(new Rect((Screen.width / 2) + 60, Screen.height - 20, (Screen.width / 2), 1), YellowBand);
        if (GUI.Button(new Rect(Screen.width / 2 - 56, Screen.height - 30, 112, 30), "Back")
            || TestKeyPress(KeyCode.B) || TestKeyPress(KeyCode.Backspace) || TestKeyPress(KeyCode.Escape))
        {
            AS = ActiveScreen.MainMenu;
            EventHandler.TriggerPlayMouseDownSound(null, 1f, 0.1f);
        }
        HoverRectangles.Add(new Rect(Screen.width / 2 - 56, Screen.height - 30, 112, 30));
    }

    void DrawHowToPlayScreen()
    {
        // Draw Band
        GUI.DrawTexture(new Rect(0, 30, Screen.width, 70), YellowBand);

        // Draw Header
        GUI.skin = HeaderMain;
        GUI.color = new Color(40f, 40f, 40f, 255f) / 255f;
        GUI.Label(new Rect(0, 30, Screen.width, 40), "How to Play");

        // Draw Band
        GUI.color = Color.white;
        GUI.color = Color.white;
        GUI.DrawTexture(new Rect(-103, 142, Screen.width / 2, 2), YellowBand);
        GUI.DrawTexture(new Rect((Screen.width / 2) + 103, 142, Screen.width / 2, 2), YellowBand);

        // Draw Count
        GUI.skin = PageDisplay;
        GUI.color = GreyColorLight;
        GUI.Label(new Rect(Screen.width / 2 - 200, 125, 400, 40), "Page " + iHelpPage + " of " + HelpScreens.Count);
        // The arrow keys page through the guide here via TestKeyPress; the arrow handling in
        // Update moves nothing on this screen.
        if (GUI.Button(new Rect(Screen.width / 2 - 16 - 90, 125, 32, 32), "<<") || TestKeyPress(KeyCode.LeftArrow))
        {
            EventHandler.TriggerPlayMouseDownSound(null, 1f, 0.1f);
            iHelpPage--;
            if (iHelpPage < 1)
            {
                iHelpPage = HelpScreens.Count;
            }
        }
        HoverRectangles.Add(new Rect(Screen.width / 2 - 16 - 90, 125, 32, 32));
        if (GUI.Button(new Rect(Screen.width / 2 - 16 + 90, 125, 32, 32), ">>") || TestKeyPress(KeyCode.RightArrow))
        {
            EventHandler.TriggerPlayMouseDownSound(null, 1f, 0.1f);
            iHelpPage++;
            if (iHelpPage > HelpScreens.Count)
            {
                iHelpPage = 1;
            }
        }
        HoverRectangles.Add(new Rect(Screen.width / 2 - 16 + 90, 125, 32, 32));

        // Pages are one-based, so page 1 draws HelpScreens[0].
        GUI.DrawTexture(new Rect(Screen.width / 2 - 212, 175, 424, 413), HelpScreens[iHelpPage - 1]);

        // Draw Back
        GUI.skin = BackButton;
        GUI.DrawTexture(new Rect(-60, Screen.height - 20, (Screen.width / 2), 1), YellowBand);
        GUI.DrawTexture(new Rect((Screen.width / 2) + 60, Screen.height - 20, (Screen.width / 2), 1), YellowBand);
        if (GUI.Button(new Rect(Screen.width / 2 - 56, Screen.height - 30, 112, 30), "Back")
            || TestKeyPress(KeyCode.B) || TestKeyPress(KeyCode.Backspace) || TestKeyPress(KeyCode.Escape))
        {
            AS = ActiveScreen.MainMenu;
            EventHandler.TriggerPlayMouseDownSound(null, 1f, 0.1f);
        }
        HoverRectangles.Add(new Rect(Screen.width / 2 - 56, Screen.height - 30, 112, 30));
    }

    void DrawOptionsScreen()
    {
        // Draw Band
        GUI.DrawTexture(new Rect(0, 30, Screen.width, 70), YellowBand);

        // Draw Header
        GUI.skin = HeaderMain;
        GUI.color = new Color(40f, 40f, 40f, 255f) / 255f;
        GUI.Label(new Rect(Screen.width / 2 - 200, 30, 400, 40), "Game Options");

        // Draw Sound
        GUI.color = YellowColor;
        // Vertical anchors for each options row, relative to screen centre.
        int iSoundOffset = (Screen.height / 2) - 200;
        int iMusicOffset = (Screen.height / 2) - 120;
        int iDifficultyOffset = (Screen.height / 2) - 40;
        int iResolutionOffset = (Screen.height / 2) + 70;
        int iColorBlindOffset = (Screen.height / 2) + 180;

        // Touch mode spaces the remaining rows differently and never draws the resolution row, so
        // iResolutionOffset is left unchanged.
        if (MiscValues.IsTouchMode())
        {
            iSoundOffset = (Screen.height / 2) - 160;
            iMusicOffset = (Screen.height / 2) - 60;
            iDifficultyOffset = (Screen.height / 2) + 50;
            iColorBlindOffset = (Screen.height / 2) + 160;
        }

        GUI.skin = OptionsItems;
        GUI.Label(new Rect(Screen.width / 2 - 200, iSoundOffset, 400, 40), "Sound Volume");
        fAudioVolume = GUI.HorizontalSlider(new Rect(Screen.width / 2 - 60, iSoundOffset + 35, 120, 24), fAudioVolume, 0f, 1f);

        GUI.Label(new Rect(Screen.width / 2 - 200, iMusicOffset, 400, 40), "Music Volume");
        fMusicVolume = GUI.HorizontalSlider(new Rect(Screen.width / 2 - 60, iMusicOffset + 35, 120, 24), fMusicVolume, 0f, 1f);

        // Saving only on change avoids writing settings on every GUI pass while the sliders sit
        // still. The old values start at 0, so the first pass also saves unless both volumes are
        // 0.
        if (fOldAudioVolume != fAudioVolume || fOldMusicVolume != fMusicVolume)
        {
            fOldAudioVolume = fAudioVolume;
            fOldMusicVolume = fMusicVolume;
            SaveData.SetGameOptions(iDifficulty, iResolution, bColorBlind, fAudioVolume, fMusicVolume, true);
        }

        // Difficulty
        GUI.skin = OptionsItems;
        GUI.Label(new Rect(Screen.width / 2 - 200, iDifficultyOffset, 400, 40), "Difficulty");
        // The left button sets 0 (labelled Zen) and the right sets 1 (Pro); the selected marker
        // texture is drawn over whichever one matches iDifficulty.
        if (GUI.Button(new Rect(Screen.width / 2 - 12 - 40, iDifficultyOffset + 40, 24, 24), String.Empty))
        {
            iDifficulty = 0;
            SaveData.SetGameOptions(iDifficulty, iResolution, bColorBlind, fAudioVolume, fMusicVolume, true);
            EventHandler.TriggerPlayMouseDownSound(null, 1f, 0.1f);
        }
        HoverRectangles.Add(new Rect(Screen.width / 2 - 12 - 40, iDifficultyOffset + 40, 24, 24));
        if (iDifficulty == 0)
        {
            GUI.DrawTexture(new Rect(Screen.width / 2 - 12 - 40, iDifficultyOffset + 40, 24, 24), DifficultyButtonSelected);
        }

        if (GUI.Button(new Rect(Screen.width / 2 - 12 + 40, iDifficultyOffset + 40, 24, 24), String.Empty))
        {
            iDifficulty = 1;
            SaveData.SetGameOptions(iDifficulty, iResolution, bColorBlind, fAudioVolume, fMusicVolume, true);
            EventHandler.TriggerPlayMouseDownSound(null, 1f, 0.1f);
        }
        HoverRectangles.Add(new Rect(Screen.width / 2 - 12 + 40, iDifficultyOffset + 40, 24, 24));
        if (iDifficulty == 1)
        {
            GUI.DrawTexture(new Rect(Screen.width / 2 - 12 + 40, iDifficultyOffset + 40, 24, 24), DifficultyButtonSelected);
        }

        GUI.skin = OptionsSmallDisplay;
        GUI.Label(new Rect(Screen.width / 2 - 50 + 40, iDifficultyOffset + 62, 100, 40), "Pro");
        GUI.Label(new Rect(Screen.width / 2 - 50 - 40, iDifficultyOffset + 62, 100, 40), "Zen");

        if (MiscValues.IsTouchMode() == false)
        {
            GUI.skin = OptionsItems;
            GUI.color = YellowColor;
            GUI.Label(new Rect(Screen.width / 2 - 200, iResolutionOffset, 400, 40), "Resolution");

            // Left (Thin) applies 480x640 and right (Wide) applies 1024x640 immediately, as well
            // as saving the choice.
            if (GUI.Button(new Rect(Screen.width / 2 - 12 - 40, iResolutionOffset + 40, 24, 24), String.Empty))
            {
                iResolution = 0;
                SaveData.SetGameOptions(iDifficulty, iResolution, bColorBlind, fAudioVolume, fMusicVolume, true);
                EventHandler.TriggerPlayMouseDownSound(null, 1f, 0.1f);
                Screen.SetResolution(480, 640, false);
            }
            HoverRectangles.Add(new Rect(Screen.width / 2 - 12 - 40, iResolutionOffset + 40, 24, 24));
            if (iResolution == 0)
            {
                GUI.DrawTexture(new Rect(Screen.width / 2 - 12 - 40, iResolutionOffset + 40, 24, 24), DifficultyButtonSelected);
            }

            if (GUI.Button(new Rect(Screen.width / 2 - 12 + 40, iResolutionOffset + 40, 24, 24), String.Empty))
            {
                iResolution = 1;
                SaveData.SetGameOptions(iDifficulty, iResolution, bColorBlind, fAudioVolume, fMusicVolume, true);
                EventHandler.TriggerPlayMouseDownSound(null, 1f, 0.1f);
                Screen.SetResolution(1024, 640, false);
            }
            HoverRectangles.Add(new Rect(Screen.width / 2 - 12 + 40, iResolutionOffset + 40, 24, 24));
            if (iResolution == 1)
            {
                GUI.DrawTexture(new Rect(Screen.width / 2 - 12 + 40, iResolutionOffset + 40, 24, 24), DifficultyButtonSelected);
            }

            GUI.skin = OptionsSmallDisplay;
            GUI.Label(new Rect(Screen.width / 2 - 50 - 40, iResolutionOffset + 62, 100, 40), "Thin");
            GUI.Label(new Rect(Screen.width / 2 - 50 + 40, iResolutionOffset + 62, 100, 40), "Wide");
        }

        GUI.skin = OptionsItems;
        GUI.Label(new Rect(Screen.width / 2 - 200, iColorBlindOffset, 400, 40), "Color Blind");

        if (GUI.Button(new Rect(Screen.width / 2 - 12, iColorBlindOffset + 40, 24, 24), String.Empty))
        {
            // A single button toggles the flag; the marker is drawn while it is on.
            bColorBlind = !bColorBlind;
            SaveData.SetGameOptions(iDifficulty, iResolution, bColorBlind, fAudioVolume, fMusicVolume, true);
            EventHandler.TriggerPlayMouseDownSound(null, 1f, 0.1f);
        }
        HoverRectangles.Add(new Rect(Screen.width / 2 - 12, iColorBlindOffset + 40, 24, 24));
        if (bColorBlind == true)
        {
            GUI.DrawTexture(new Rect(Screen.width / 2 - 12, iColorBlindOffset + 40, 24, 24), DifficultyButtonSelected);
        }

        // Draw Back
        GUI.skin = BackButton;
        GUI.DrawTexture(new Rect(-60, Screen.height - 20, (Screen.width / 2), 1), YellowBand);
        GUI.DrawTexture(new Rect((Screen.width / 2) + 60, Screen.height - 20, (Screen.width / 2), 1), YellowBand);
        if (GUI.Button(new Rect(Screen.width / 2 - 56, Screen.height - 30, 112, 30), "Back")
            || TestKeyPress(KeyCode.B) || TestKeyPress(KeyCode.Backspace) || TestKeyPress(KeyCode.Escape))
        {
            EventHandler.TriggerPlayMouseDownSound(null, 1f, 0.1f);
            // Leaving the screen saves all options once more before returning to the main menu.
            SaveData.SetGameOptions(iDifficulty, iResolution, bColorBlind, fAudioVolume, fMusicVolume, true);
            AS = ActiveScreen.MainMenu;
        }
        HoverRectangles.Add(new Rect(Screen.width / 2 - 56, Screen.height - 30, 112, 30));

        // Draw Reset
        GUI.skin = ResetButton;
        // Reset opens a confirmation screen instead of resetting directly.
        if (GUI.Button(new Rect(Screen.width - 100, Screen.height - 30, 90, 30), "Reset"))
        {
            AS = ActiveScreen.Reset;
            EventHandler.TriggerPlayMouseDownSound(null, 1f, 0.1f);
        }
        HoverRectangles.Add(new Rect(Screen.width - 100, Screen.height - 30, 90, 30));
    }

    void DrawResetScreen()
    {
        // Draw Band
        GUI.DrawTexture(new Rect(0, 30, Screen.width, 70), YellowBand);

        // Draw Header
        GUI.skin = HeaderMain;
        GUI.color = new Color(40f, 40f, 40f, 255f) / 255f;
        GUI.Label(new Rect(Screen.width / 2 - 200, 30, 400, 40), "Warning");

        // Draw Sound
        GUI.color = Color.white;
        GUI.skin = OptionsItems;
        GUI.Label(new Rect(Screen.width / 2 - 200, (Screen.height / 2) - 180, 400, 40), "Resetting will delete all progress...");

        // Draw Reset
        GUI.skin = ResetButton;
        GUI.Label(new Rect(Screen.width / 2 - 200, (Screen.height / 2), 400, 40), "Reset Game");

        // Pressing the unlabelled button deletes both the progress save and the continue save,
        // then quits the application.
        if (GUI.Button(new Rect(Screen.width / 2 - 16, (Screen.height / 2) + 50, 32, 32), String.Empty))
        {
            EventHandler.TriggerPlayMouseDownSound(null, 1f, 0.1f);
            SaveLoad.DeleteFile();
            ContinueSaveLoad.DeleteFile();
            Application.Quit();
        }

        // Draw Back
        GUI.skin = BackButton;
        GUI.DrawTexture(new Rect(-60, Screen.height - 20, (Screen.width / 2), 1), YellowBand);
        GUI.DrawTexture(new Rect((Screen.width / 2) + 60, Screen.height - 20, (Screen.width / 2), 1), YellowBand);
        // Cancel (C, Backspace or Escape) goes back to Options, the screen that opened this one.
        if (GUI.Button(new Rect(Screen.width / 2 - 56, Screen.height - 30, 112, 30), "Cancel")
            || TestKeyPress(KeyCode.C) || TestKeyPress(KeyCode.Backspace) || TestKeyPress(KeyCode.Escape))
        {
            AS = ActiveScreen.Options;
            EventHandler.TriggerPlayMouseDownSound(null, 1f, 0.1f);
        }
        HoverRectangles.Add(new Rect(Screen.width / 2 - 56, Screen.height - 30, 112, 30));
    }

    void DrawLevelSelectScreen()
    {
        // Create a Rectangle for the MouseDetection
        List<int[]> MouseDetectionRect = new List<int[]>();

        // Draw Band
        GUI.DrawTexture(new Rect(0, 30, Screen.width, 72), YellowBand);

        // Draw Header
        GUI.skin = HeaderMain;
        GUI.color = new Color(40f, 40f, 40f, 255f) / 255f;
        GUI.Label(new Rect(Screen.width / 2 - 200, 30, 400, 40), "Select a Level");

        // Draw Buttons
        GUI.color = Color.white;
        GUI.skin = LevelSelectFarm;
        Rect btn4 = new Rect(Screen.width / 2 - 128, (Screen.height / 2) - 45, 256, 40);
        // Each entry holds x, y, width, height and a level ID from 1 to 6. Only unlocked levels
        // are added, so hovering a locked row never changes the portrait.
        MouseDetectionRect.Add(new int[] { (int)btn4.x, (int)btn4.y, (int)btn4.width, (int)btn4.height, 1 });
        if (GUI.Button(btn4, "The Farmlands")
            || TestKeyPress(KeyCode.F))
        {
            EventHandler.TriggerPlayMouseDownSound(null, 1f, 0.1f);
            AS = ActiveScreen.PartySelect;
            sLevelToLoad = "Farmlands";
        }
        HoverRectangles.Add(btn4);
        GUI.skin = LevelSelectRuins;

        Rect btn1 = new Rect(Screen.width / 2 - 128, (Screen.height / 2) + 5, 256, 40);
        // Level n needs at least n dungeons unlocked; below that only a "?" label is drawn, with
        // no button and no hotkey.
        if (SaveData.iSaveDataDungeonsUnlocked < 2)
        {
            GUI.color = YellowColor;
            GUI.Label(btn1, "?");
        }
        else
        {
            MouseDetectionRect.Add(new int[] { (int)btn1.x, (int)btn1.y, (int)btn1.width, (int)btn1.height, 2 });
            GUI.color = Color.white;
            if (GUI.Button(btn1, "The Ruins")
            || TestKeyPress(KeyCode.R))
            {
                EventHandler.TriggerPlayMouseDownSound(null, 1f, 0.1f);
                AS = ActiveScreen.PartySelect;
                sLevelToLoad = "Ruins";
            }
            HoverRectangles.Add(btn1);
        }
        GUI.skin = LevelSelectCastle;

        Rect btn2 = new Rect(Screen.width / 2 - 128, (Screen.height / 2) + 55, 256, 40);
        if (SaveData.iSaveDataDungeonsUnlocked < 3)
        {
            GUI.color = YellowColor;
            GUI.Label(btn2, "?");
        }
        else
        {
            MouseDetectionRect.Add(new int[] { (int)btn2.x, (int)btn2.y, (int)btn2.width, (int)btn2.height, 3 });
            GUI.color = Color.white;
            if (GUI.Button(btn2, "The Castle")
                || TestKeyPress(KeyCode.C))
            {
                EventHandler.TriggerPlayMouseDownSound(null, 1f, 0.1f);
                AS = ActiveScreen.PartySelect;
                sLevelToLoad = "Castle";
            }
            HoverRectangles.Add(btn2);
        }
        GUI.skin = LevelSelectOutlands;

        Rect btn5 = new Rect(Screen.width / 2 - 128, (Screen.height / 2) + 105, 256, 40);
        if (SaveData.iSaveDataDungeonsUnlocked < 4)
        {
            GUI.color = YellowColor;
            GUI.Label(btn5, "?");
        }
        else
        {
            MouseDetectionRect.Add(new int[] { (int)btn5.x, (int)btn5.y, (int)btn5.width, (int)btn5.height, 4 });
            GUI.color = Color.white;
            if (GUI.Button(btn5, "The Outlands") || TestKeyPress(KeyCode.O))
            {
                EventHandler.TriggerPlayMouseDownSound(null, 1f, 0.1f);
                AS = ActiveScreen.PartySelect;
                sLevelToLoad = "Outlands";
            }
            HoverRectangles.Add(btn5);
        }
        GUI.skin = LevelSelectPass;

        Rect btn3 = new Rect(Screen.width / 2 - 128, (Screen.height / 2) + 155, 256, 40);
        if (SaveData.iSaveDataDungeonsUnlocked < 5)
        {
            GUI.color = YellowColor;
            GUI.Label(btn3, "?");
        }
        else
        {
            MouseDetectionRect.Add(new int[] { (int)btn3.x, (int)btn3.y, (int)btn3.width, (int)btn3.height, 5 });
            GUI.color = Color.white;
            if (GUI.Button(btn3, "The Pass")
                || TestKeyPress(KeyCode.P))
            {
                EventHandler.TriggerPlayMouseDownSound(null, 1f, 0.1f);
                AS = ActiveScreen.PartySelect;
                sLevelToLoad = "Pass";
            }
            HoverRectangles.Add(btn3);
        }
        GUI.skin = LevelSelectForge;

        Rect btn6 = new Rect(Screen.width / 2 - 128, (Screen.height / 2) + 205, 256, 40);
        if (SaveData.iSaveDataDungeonsUnlocked < 6)
        {
            GUI.color = YellowColor;
            GUI.Label(btn6, "?");
        }
        else
        {
            MouseDetectionRect.Add(new int[] { (int)btn6.x, (int)btn6.y, (int)btn6.width, (int)btn6.height, 6 });
            GUI.color = Color.white;
            if (GUI.Button(btn6, "The Depths")
                || TestKeyPress(KeyCode.D))
            {
                EventHandler.TriggerPlayMouseDownSound(null, 1f, 0.1f);
                AS = ActiveScreen.PartySelect;
                // The button reads "The Depths" but loads the scene named "Forge".
                sLevelToLoad = "Forge";
            }
            HoverRectangles.Add(btn6);
        }

        // The portrait switches only when this result changes. Any value outside 1..6 falls to the
        // default portrait at index 0.
        iLevelHover = HoverChecker.CheckForHover(MouseDetectionRect);

        if (iLevelHover != iLastLevelHover)
        {
            iLastLevelHover = iLevelHover;
            switch (HoverChecker.CheckForHover(MouseDetectionRect))
            {
                case 1:
                    LevelPortrait = LevelPortraits[1];
                    break;
                case 2:
                    LevelPortrait = LevelPortraits[2];
                    break;
                case 3:
                    LevelPortrait = LevelPortraits[3];
                    break;
                case 4:
                    LevelPortrait = LevelPortraits[4];
                    break;
                case 5:
                    LevelPortrait = LevelPortraits[5];
                    break;
                case 6:
                    LevelPortrait = LevelPortraits[6];
                    break;
                default:
                    LevelPortrait = LevelPortraits[0];
                    break;
            }
        }

        // 86x86 portrait centred above the level buttons.
        GUI.DrawTexture(new Rect(Screen.width / 2 - 43, (Screen.height / 2) - 170, 86, 86), LevelPortrait);

        // Draw Back
        GUI.skin = BackButton;
        GUI.DrawTexture(new Rect(-60, Screen.height - 20, (Screen.width / 2), 1), YellowBand);
        GUI.DrawTexture(new Rect((Screen.width / 2) + 60, Screen.height - 20, (Screen.width / 2), 1), YellowBand);
        if (GUI.Button(new Rect(Screen.width / 2 - 56, Screen.height - 30, 112, 30), "Back")
            || TestKeyPress(KeyCode.B) || TestKeyPress(KeyCode.Backspace) || TestKeyPress(KeyCode.Escape))
        {
            AS = ActiveScreen.MainMenu;
            EventHandler.TriggerPlayMouseDownSound(null, 1f, 0.1f);
        }
        HoverRectangles.Add(new Rect(Screen.width / 2 - 56, Screen.height - 30, 112, 30));
    }

    void DrawPartySelect()
    {
        // In touch mode a tapped hero's card replaces the whole screen until Add or Cancel is
        // pressed.
        if (bDrawingHeroCardScreen == true)
        {
            DrawTouchHeroScreen(ActiveTouchHero);
            return;
        }

        // Draw Band
        GUI.DrawTexture(new Rect(0, 30, Screen.width, 72), YellowBand);

        // Draw Header
        GUI.skin = HeaderMain;
        GUI.color = new Color(40f, 40f, 40f, 255f) / 255f;
        GUI.Label(new Rect(Screen.width / 2 - 200, 30, 400, 40), "Select your Party");

        // Draw Party
        GUI.color = Color.white;
        DrawParty();

        // Draw Back
        GUI.skin = BackButton;
        GUI.DrawTexture(new Rect(-60, Screen.height - 20, (Screen.width / 2), 1), YellowBand);
        GUI.DrawTexture(new Rect((Screen.width / 2) + 60, Screen.height - 20, (Screen.width / 2), 1), YellowBand);
        // Leaving clears the party so a later visit starts empty.
        if (GUI.Button(new Rect(Screen.width / 2 - 56, Screen.height - 30, 112, 30), "Back")
            || TestKeyPress(KeyCode.B) || TestKeyPress(KeyCode.Backspace) || TestKeyPress(KeyCode.Escape))
        {
            EventHandler.TriggerPlayMouseDownSound(null, 1f, 0.1f);
            AS = ActiveScreen.MainMenu;
            PartyManager.ClearParty();
        }
        HoverRectangles.Add(new Rect(Screen.width / 2 - 56, Screen.height - 30, 112, 30));

        // Draw Start Button
        if (PartyManager.GetPartySize() == MaxPartySize)
        {
            // Once the party is full, the grid gives way to the Start button (Return or S), which
            // starts a new game.
            GUI.DrawTexture(new Rect(0, (Screen.height / 2) + 27, Screen.width, 1), YellowBand);
            GUI.DrawTexture(new Rect(Screen.width / 2 - 17, (Screen.height / 2) + 20, 35, 15), BarDetail);
            GUI.skin = StartButton;
            if (GUI.Button(new Rect(Screen.width / 2 - 100, 180, 200, 60), "Start")
            || TestKeyPress(KeyCode.Return) || TestKeyPress(KeyCode.S))
            {
                EventHandler.TriggerPlayMouseDownSound(null, 1f, 0.1f);
                AS = ActiveScreen.Loading;
                StartGame(false);
            }
            HoverRectangles.Add(new Rect(Screen.width / 2 - 100, 180, 200, 60));
        }

        // Draw Hero Selection
        else
        {
            // Walks global indices for the current page and stops early on a short last page.
            for (int i = ((iCurrentHeroPage - 1) * iHeroesPerPage); i < (iCurrentHeroPage * iHeroesPerPage); i++)
            {
                GUI.skin = HeroPortrait;
                if (i >= HeroList.Count)
                {
                    break;
                }

                bool bInParty = false;
                // A hero counts as in the party when any slot's iHeroID equals its list index;
                // empty slots hold -1 and match nothing.
                foreach (HeroTemplate HT in PartyMembers)
                {
                    if (HT.iHeroID == i)
                    {
                        bInParty = true;
                    }
                }
                // Column is i % 5 and row is the position within the page. With 10 per page and
                // spacing 80, i = 7 on page 1 gives column 2, so (2 - 2.5) * 80 + 40 = 0 and x =
                // centre - 38, the middle of five; row floor(7 / 5) = 1 gives y = 220.
                Rect HeroRect = new Rect((Screen.width / 2) - 38 + ((i % (iHeroesPerPage / 2) - (iHeroesPerPage * 0.25f)) * iHeroTavernSpacing) + (iHeroTavernSpacing * 0.5f), 120f + (Mathf.Floor((float)(i - ((iCurrentHeroPage - 1) * iHeroesPerPage)) / (iHeroesPerPage * 0.5f)) * 100f), 76, 76);
                GUI.color = Color.white;

                int iHeroButtonIndex = i;

                // Reduces i to its slot on the page, 0..9, by subtracting 10 until it fits; e.g.
                // 23 gives 13, then 3. This matches the names in KeyboardHeroMatrix.
                while (iHeroButtonIndex > iHeroesPerPage - 1)
                {
                    iHeroButtonIndex = iHeroButtonIndex - iHeroesPerPage;
                }
                GUI.SetNextControlName("Hero" + iHeroButtonIndex);

                // Locked heroes and heroes already in the party get an inert, faded button that
                // cannot add them.
                if (HeroList[i].bUnlocked == false || bInParty == true)
                {
                    if (GUI.Button(new Rect(HeroRect.x + 7, HeroRect.y, HeroRect.width - 14, HeroRect.height + 20), String.Empty))
                    {
                    }
                    GUI.color = Color.black * 0.3f;
                    GUI.DrawTexture(HeroRect, HeroList[i].HeroTexture, ScaleMode.ScaleToFit);
                }
                else
                {
                    // The tooltip carries the hero ID for HoverWatcher. The button also fires on
                    // Return while keyboard focus is on this cell, since && binds tighter than ||.
                    if (GUI.Button(new Rect(HeroRect.x + 7, HeroRect.y, HeroRect.width - 14, HeroRect.height + 20), new GUIContent(String.Empty, HeroList[i].iHeroID.ToString())) ||
                        sObjectToHighlight == "Hero" + iHeroButtonIndex && TestKeyPress(KeyCode.Return))
                    {
                        EventHandler.TriggerPlayMouseDownSound(null, 1f, 0.1f);
                        // Touch mode shows the hero card first; otherwise the hero joins at once
                        // if there is room.
                        if (MiscValues.IsTouchMode() == true)
                        {
                            bDrawingHeroCardScreen = true;
                            ActiveTouchHero = HeroList[i];
                        }
                        else
                        {
                            AddNewPartyMember(i);
                        }
                        // Clears the "new" flag in the library and in the cached copy so the label
                        // stops showing.
                        HeroLibrary.HeroNoLongerNew(i);
                        HeroTemplate HT = HeroList[i];
                        HT.bRecentlyUnlocked = false;
                        HeroList[i] = HT;
                    }
                    HoverRectangles.Add(new Rect(HeroRect.x + 7, HeroRect.y, HeroRect.width - 14, HeroRect.height + 20));
                    
                    // The glow is drawn before the portrait so it sits behind it.
                    if (HeroList[i].iLevel == 9)
                    {
                        GUI.DrawTexture(HeroRect, GoldGlow, ScaleMode.ScaleToFit);
                    }

                    GUI.color = Color.white;
                    GUI.DrawTexture(HeroRect, HeroList[i].HeroTexture, ScaleMode.ScaleToFit);
                    if (HeroList[i].bRecentlyUnlocked == true)
                    {
                        GUI.color = new Color(226f, 90f, 90f, 255f) / 255f;
                        GUI.skin = NewHero;
                        GUI.Label(new Rect(HeroRect.x, HeroRect.y + 82f, HeroRect.width, HeroRect.height), "New!");
                    }
                }
            }
            GUI.color = Color.white;
            GUI.DrawTexture(new Rect(-104, (Screen.height / 2) + 27, Screen.width / 2, 2), YellowBand);
            GUI.DrawTexture(new Rect((Screen.width / 2) + 104, (Screen.height / 2) + 27, Screen.width / 2, 2), YellowBand);

            // Draw Count
            GUI.skin = PageDisplay;
            GUI.color = GreyColorLight;
            // The page buttons wrap like the monster screen's.
            GUI.Label(new Rect(Screen.width / 2 - 200, (Screen.height / 2) + 10, 400, 40), "Page " + iCurrentHeroPage + " of " + iHeroPages);
            if (GUI.Button(new Rect(Screen.width / 2 - 16 - 90, (Screen.height / 2) + 10, 32, 32), "<<"))
            {
                EventHandler.TriggerPlayMouseDownSound(null, 1f, 0.1f);
                iCurrentHeroPage--;
                if (iCurrentHeroPage < 1)
                {
                    iCurrentHeroPage = iHeroPages;
                }
            }
            HoverRectangles.Add(new Rect(Screen.width / 2 - 16 - 90, (Screen.height / 2) + 10, 32, 32));
            if (GUI.Button(new Rect(Screen.width / 2 - 16 + 90, (Screen.height / 2) + 10, 32, 32), ">>"))
            {
                EventHandler.TriggerPlayMouseDownSound(null, 1f, 0.1f);
                iCurrentHeroPage++;
                if (iCurrentHeroPage > iHeroPages)
                {
                    iCurrentHeroPage = 1;
                }
            }
            HoverRectangles.Add(new Rect(Screen.width / 2 - 16 + 90, (Screen.height / 2) + 10, 32, 32));
        }
    }

    void DrawParty()
    {
        // Slots are 128 px squares; each "X" remove button sits 50 px in from a slot's left edge
        // and 158 px below its top.
        Rect HeroRect = new Rect((Screen.width / 2) - 64, Screen.height / 2 + 60, 128f, 128f);
        if (PartyMembers[0].HeroTexture != null)
        {
            GUI.skin = RemoveButton;
            GUI.color = Color.white;
            // Slot 0 is pulled left by the full offset, slot 1 sits at 2 * spacing minus the
            // offset, and slot 2 always sits at 2 * spacing.
            if (GUI.Button(new Rect(HeroRect.x - HeroDisplayRectOffset + 50f, HeroRect.y + 158, 28, 28), "X"))
            {
                EventHandler.TriggerPlayMouseDownSound(null, 1f, 0.1f);
                // Removal goes through PartyManager; PartyMembers itself is refreshed only through
                // PartyUpdated.
                RemoveHeroFromParty(0);
            }
            HoverRectangles.Add(new Rect(HeroRect.x - HeroDisplayRectOffset + 50f, HeroRect.y + 158, 28, 28));
            GUI.color = Color.white;
            GUI.DrawTexture(new Rect(HeroRect.x - HeroDisplayRectOffset, HeroRect.y, HeroRect.width, HeroRect.height), PartyMembers[0].HeroTexture);
        }
        if (PartyMembers[1].HeroTexture != null)
        {
            GUI.skin = RemoveButton;
            GUI.color = Color.white;
            if (GUI.Button(new Rect(HeroRect.x + (iHeroSpacing * 2 - HeroDisplayRectOffset) + 50f, HeroRect.y + 158, 28, 28), "X"))
            {
                EventHandler.TriggerPlayMouseDownSound(null, 1f, 0.1f);
                RemoveHeroFromParty(1);
            }
            HoverRectangles.Add(new Rect(HeroRect.x + (iHeroSpacing * 2 - HeroDisplayRectOffset) + 50f, HeroRect.y + 158, 28, 28));
            GUI.color = Color.white;
            GUI.DrawTexture(new Rect(HeroRect.x + (iHeroSpacing * 2 - HeroDisplayRectOffset), HeroRect.y, HeroRect.width, HeroRect.height), PartyMembers[1].HeroTexture);
        }
        if (PartyMembers[2].HeroTexture != null)
        {
            GUI.skin = RemoveButton;
            GUI.color = Color.white;
            if (GUI.Button(new Rect(HeroRect.x + iHeroSpacing * 2 + 50f, HeroRect.y + 158, 28, 28), "X"))
            {
                EventHandler.TriggerPlayMouseDownSound(null, 1f, 0.1f);
                RemoveHeroFromParty(2);
            }
            HoverRectangles.Add(new Rect(HeroRect.x + iHeroSpacing * 2 + 50f, HeroRect.y + 158, 28, 28));
            GUI.color = Color.white;
            GUI.DrawTexture(new Rect(HeroRect.x + iHeroSpacing * 2, HeroRect.y, HeroRect.width, HeroRect.height), PartyMembers[2].HeroTexture);
        }
    }

    void AddNewPartyMember(int i)
    {
        // Adds nothing once the party already holds MaxPartySize heroes.
        if (PartyManager.GetPartySize() == MaxPartySize)
        {
            return;
        }
        else
        {
            // i is a HeroList index here, or iHeroID when called from the touch card; this class
            // treats the two as the same number.
            PartyManager.AddHeroToParty(i);
        }
    }

    /// <summary>
    /// i is a slot index from 0 to 2, not a hero ID.
    /// </summary>
    void RemoveHeroFromParty(int i)
    {
        PartyManager.RemoveHeroFromParty(i);
    }

    void DrawTouchHeroScreen(HeroTemplate Hero)
    {
        // The card is shown again on every pass while this screen is open.
        EventHandler.TriggerShowHeroCard(Hero, 125, false, false);

        GUI.skin = TouchAcceptSkin;
        if (GUI.Button(new Rect(Screen.width / 2 - 100, Screen.height / 2 + 115, 200, 40), "Add to Party"))
        {
            EventHandler.TriggerPlayMouseDownSound(null, 1f, 0.1f);
            // Accepting adds the hero if there is room, then closes the card either way.
            AddNewPartyMember(Hero.iHeroID);
            bDrawingHeroCardScreen = false;
            EventHandler.TriggerHideHeroCard();
        }

        GUI.color = YellowColor;
        GUI.skin = TouchDenySkin;
        GUI.color = Color.white;
        if (GUI.Button(new Rect(Screen.width / 2 - 56, Screen.height / 2 + 180, 112, 30), "Cancel")
               || TestKeyPress(KeyCode.B) || TestKeyPress(KeyCode.Backspace) || TestKeyPress(KeyCode.Escape))
        {
            EventHandler.TriggerPlayMouseDownSound(null, 1f, 0.1f);
            bDrawingHeroCardScreen = false;
            EventHandler.TriggerHideHeroCard();
        }

        // Draw Band
        GUI.DrawTexture(new Rect(0, 14, Screen.width, 1), YellowBand);
        GUI.DrawTexture(new Rect(0, Screen.height - 15, Screen.width, 1), YellowBand);

        GUI.DrawTexture(new Rect(Screen.width / 2 - 17, 7, 35, 15), BarDetail);
        GUI.DrawTexture(new Rect(Screen.width / 2 - 17, Screen.height - 22, 35, 15), BarDetail);
    }

    void DrawLoadingScreen()
    {
        GUI.skin = OptionsItems;
        // Shown while the level loads; nothing on it responds to input.
        GUI.Label(new Rect(Screen.width / 2 - 200, (Screen.height / 2) - 50, 400, 40), "Loading...");
    }

    void StartGame(bool bContinue)
    {
        // For a new game the starting party is taken from the party just chosen; a continued game
        // has already restored it from the save.
        if (!bContinue) PartyManager.SetStartingParty();
        GameManager.SetContinueGame(bContinue);
        PartyManager.SetGameDifficulty(iDifficulty);
        // Loads the scene named by a level button or by the continue save.
        Application.LoadLevel(sLevelToLoad);
    }
}
