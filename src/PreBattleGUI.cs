/*
 * Runs the screen shown before each fight: it names the monster, lets the player start the battle,
 * opens a help page, or picks one of three stashed potions and gives it to a hero. EventHandler
 * events drive it. StartPreBattle loads the monster, party and potion data and sets the state to
 * Main, and the Idle state stops all drawing and input. OnGUI draws the screen for the current
 * GUIStates value. While drawing it records the mouse tooltip and the button rectangles, and
 * Update passes the tooltip to HoverWatcher, which shows or hides hero cards. Arrow keys move a
 * string selection (sObjectToHighlight) that OnGUI turns into GUI focus. UsePotion removes the
 * chosen potion, applies a heal or a buff, then reloads the stash.
 */
using UnityEngine;
using System.Collections.Generic;

public class PreBattleGUI : MonoBehaviour 
{
    /// <summary>
    /// Idle draws nothing and skips input; each other value chooses one draw method in OnGUI.
    /// </summary>
    private enum GUIStates { Idle, Main, Potions, UsePotion, HelpScreen };

    /* Private Variables */
    private Renderer myRenderer;
    private List<HeroTemplate> PartyMembers = new List<HeroTemplate>();
    /// <summary>
    /// Three fixed slots, one per stash button and one per "Party0".."Party2" entry of
    /// KeyboardMatrix.
    /// </summary>
    private PotionTemplate[] PartyPotions = new PotionTemplate[3];

    private string ActiveMonsterName;
    private string ActiveMonsterLevel;

    private PotionTemplate ActivePotion;
    private int ActiveID;
    private string ActiveCategory;
    private string ActivePotionSizeDescription;
    private string ActivePotionDescription;
    /// <summary>
    /// lasthover holds the tooltip HoverWatcher last acted on, so it reacts only when hover
    /// changes.
    /// </summary>
    private string lasthover = string.Empty;
    private string hover = string.Empty;
    private int iPotionCount;
    /// <summary>
    /// Set while the mouse rests on a tooltip-bearing hero button; UsePotionScreen then skips the
    /// potion title and image.
    /// </summary>
    private bool bHideGUIText;

    private GUIStates GUIState;

    /* Colors */
    private Color GreyColor = new Color(40, 40, 40, 255) / 255;
    private Color WorldColor;
    private Color WorldColorLight;

    /* Skins */
    public GUISkin MainText;
    public GUISkin DescriptionText;
    public GUISkin FightButton;
    public GUISkin PotionButton;
    public GUISkin PotionButtonLocked;
    public GUISkin HelpButton;
    public GUISkin PotionsButton;
    public GUISkin PotionTitle;
    public GUISkin CancelButton;
    public GUISkin PotionDetails;
    public GUISkin UseButton;
    public GUISkin HeroPortrait;
    public Texture PotionBackground;
    public Texture PotionHighlight;
    public Texture LightGreyBar;
    public Texture DetailBarLong;

    private bool bControlsScreen;
    public GUISkin BackButton;
    public GUISkin ControlsButton;
    public Texture HelpScreenColorables;
    public Texture HelpScreenBackground;
    public Texture HelpScreen;
    public Texture ControlsScreen;

    /* Keyboard Variables */
    string[] KeyboardMatrix = new string[] { "!", "Party0", "Party1", "Party2" };
    /// <summary>
    /// Rebuilt in StartPreBattle as "!" followed by "Hero0".."HeroN-1", one entry per party member,
    /// so its length is party size plus one.
    /// </summary>
    List<string> KeyboardPartyMatrix = new List<string>();
    int iKeyboardIndex = 0;
    int iKeyboardPartyIndex = 0;
    /// <summary>
    /// Names the GUI control to focus; "!" is the off-screen dummy button drawn at the end of
    /// OnGUI, meaning no keyboard selection.
    /// </summary>
    string sObjectToHighlight = "!";
    string sLastObjectHighlighted = "!";
    /// <summary>
    /// Cleared at the start of every OnGUI call, filled by the draw methods and handed to
    /// HoverChecker for hover sounds.
    /// </summary>
    List<Rect> HoverRectangles = new List<Rect>();

    /* Sounds */
    public AudioClip PotionSFX;

    /* Misc */
    bool bDrawingHeroCardScreen = false;
    int iActiveTouchHero = 0;
    public GUISkin TouchAcceptSkin;
    public GUISkin TouchDenySkin;

    /* Private Methods */
    void Start()
    {
        myRenderer = renderer;

        WorldColor = MiscValues.GetWorldColor();
        // Blends one part world colour with two parts white, e.g. world (0.3, 0.6, 0.9, 1) gives
        // about (0.77, 0.87, 0.97, 1).
        WorldColorLight = (WorldColor + Color.white + Color.white) / 3;

        /* Subscribe to Events */
        EventHandler.StartPreBattle += new EventHandler.GameEvent(StartPreBattle);
        EventHandler.StartPostBattle += new EventHandler.GameEvent(StartPostBattle);
        EventHandler.GamePaused += new EventHandler.PauseEvent(GamePaused);
        EventHandler.SignalTutorial += new EventHandler.TutorialBroadcastEvent(SignalTutorial);
        EventHandler.MouseUnlocked += new EventHandler.InputEvent(MouseUnlocked);
    }

    private void OnDestroy()
    {
        // Removing a new delegate works because C# delegates compare equal when target and method
        // match, so each handler subscribed in Start is detached here.
        EventHandler.StartPreBattle -= new EventHandler.GameEvent(StartPreBattle);
        EventHandler.StartPostBattle -= new EventHandler.GameEvent(StartPostBattle);
        EventHandler.GamePaused -= new EventHandler.PauseEvent(GamePaused);
        EventHandler.SignalTutorial -= new EventHandler.TutorialBroadcastEvent(SignalTutorial);
        EventHandler.MouseUnlocked -= new EventHandler.InputEvent(MouseUnlocked);
    }

    /// <summary>
    /// Disabling the behaviour stops Unity calling Update and OnGUI, so the screen freezes while
    /// paused; the event handlers stay subscribed and can turn it back on.
    /// </summary>
    void GamePaused(bool bPaused)
    {
        if (bPaused)
            enabled = false;
        else
            enabled = true;
    }

    /// <summary>
    /// Same toggle as GamePaused, so a running tutorial hides this GUI and blocks its input.
    /// </summary>
    void SignalTutorial(bool bActive)
    {
        if (bActive)
            enabled = false;
        else
            enabled = true;
    }

    /// <summary>
    /// Resets all per-fight state: the monster text, the party list, the stash, a fresh keyboard
    /// matrix sized to the party, and both keyboard indices.
    /// </summary>
    void StartPreBattle()
    {
        renderer.enabled = true;
        GUIState = GUIStates.Main;

        ActiveMonsterName = MonsterManager.GetCurrentMonster().MonsterName;
        ActiveMonsterLevel = "Level " + MonsterManager.GetCurrentMonster().iMonsterLevel;

        PartyMembers.Clear();
        // The list now comes from PartyManager; PartyMembers and KeyboardPartyMatrix must keep the
        // same hero order for the "Hero"+i names to match.
        PartyMembers = PartyManager.GetPartyList();

        UpdateThePotions();

        KeyboardPartyMatrix.Clear();
        KeyboardPartyMatrix.Add("!");
        for (int i = 0; i < PartyMembers.Count; i++)
            KeyboardPartyMatrix.Add("Hero" + i);
        iKeyboardPartyIndex = 0;

        iKeyboardIndex = 0;
        sObjectToHighlight = "!";
        // An ActiveID of -1 marks that no stash slot is selected, so no highlight is drawn, and an
        // empty ActivePotion hides the details and Use button of a potion picked last time.
        ActivePotion = new PotionTemplate();
        ActiveID = -1;

        EventHandler.TriggerPartyUpdated(0);

        /* Trigger TUTORIAL */
        if (SaveData.iBattleTutorialProgress == 2 && MiscValues.GetMonstersKilled() == 2)
            EventHandler.TriggerStartTutorial("Battle03");

        // At most one tutorial fires per call: progress 2 can only meet the Battle03 test, since
        // Battle05 needs 4 and Controls01 needs more than 2. Progress 4 with a one-hero party
        // falls through to the Controls01 check.
        if (SaveData.iBattleTutorialProgress == 4 && PartyManager.GetPartySize() > 1)
            EventHandler.TriggerStartTutorial("Battle05");
        else if (SaveData.iBattleTutorialProgress > 2 && MiscValues.GetMonstersKilled() > 5 && !SaveData.bControlsTutComp)
            EventHandler.TriggerStartTutorial("Controls01");
    }

    /// <summary>
    /// Indexes 0 to 2 directly, so the inventory array must hold at least three entries.
    /// </summary>
    void UpdateThePotions()
    {
        PartyPotions[0] = PartyInventoryManager.GetPartyPotions()[0];
        PartyPotions[1] = PartyInventoryManager.GetPartyPotions()[1];
        PartyPotions[2] = PartyInventoryManager.GetPartyPotions()[2];

        iPotionCount = PartyInventoryManager.GetPartyPotionCount();
    }

    /// <summary>
    /// Idle stops OnGUI drawing and Update input until the next StartPreBattle; a progress of 0
    /// starts the first battle tutorial.
    /// </summary>
    void DismissPreBattle()
    {
        GameManager.StartBattle();
        GUIState = GUIStates.Idle;
        renderer.enabled = false;

        if (SaveData.iBattleTutorialProgress == 0)
            EventHandler.TriggerStartTutorial("Battle01");
    }

    /// <summary>
    /// The renderer is shown, but Idle keeps OnGUI and Update doing nothing.
    /// </summary>
    void StartPostBattle()
    {
        GUIState = GUIStates.Idle;
        renderer.enabled = true;
    }

    void Update()
    {
        // Keyboard and hover handling run only outside touch mode, and never in Idle.
        if (GUIState != GUIStates.Idle && MiscValues.IsTouchMode() == false)
        {
            HoverWatcher();
            KeyboardWatcher();
        }
    }

    /// <summary>
    /// Reads Event.current, so it is only meaningful inside OnGUI. Unity calls OnGUI several times
    /// per frame with different event types, and only a keyDown event matches.
    /// </summary>
    bool TestKeyPress(KeyCode Key)
    {
        if (Event.current.type == EventType.keyDown && Event.current.keyCode == Key)
            return true;

        return false;
    }

    void KeyboardWatcher()
    {
        if (Input.GetKeyDown(KeyCode.LeftArrow))
            CycleSelection("left");

        if (Input.GetKeyDown(KeyCode.RightArrow))
            CycleSelection("right");
    }

    /// <summary>
    /// Locks the cursor so the mouse stops driving hover; arrows change the selection only on the
    /// Potions and UsePotion screens, though the sound still plays on others.
    /// </summary>
    void CycleSelection(string sDirection)
    {
        Screen.lockCursor = true;
        EventHandler.TriggerPlayMouseDownSound(null, 1.0f, 0.1f);

        if (GUIState == GUIStates.Potions)
            CycleShopSelection(sDirection);
        else if (GUIState == GUIStates.UsePotion)
            CyclePartySelection(sDirection);
    }

    void CycleShopSelection(string sDirection)
    {
        if (sDirection == "left")
            iKeyboardIndex--;
        if (sDirection == "right")
            iKeyboardIndex++;

        // Index 0 ("!") is skipped on purpose. From the start value 0, left gives -1, which wraps
        // to 3 ("Party2"); right gives 1 ("Party0"); right from 3 gives 4, which wraps to 1.
        if (iKeyboardIndex < 1)
            iKeyboardIndex = KeyboardMatrix.Length - 1;
        else if (iKeyboardIndex >= KeyboardMatrix.Length)
            iKeyboardIndex = 1;

        sObjectToHighlight = KeyboardMatrix[iKeyboardIndex];

        // The matrix is offset by one for "!", so index 1 selects slot 0.
        UpdateActivePotion(iKeyboardIndex - 1);
    }

    void CyclePartySelection(string sDirection)
    {
        if (sDirection == "left")
            iKeyboardPartyIndex--;
        if (sDirection == "right")
            iKeyboardPartyIndex++;

        // Same wrap as the shop, over 1..Count-1; with two heroes Count is 3, so the selection
        // cycles between "Hero0" and "Hero1".
        if (iKeyboardPartyIndex >= KeyboardPartyMatrix.Count)
            iKeyboardPartyIndex = 1;
        else if (iKeyboardPartyIndex < 1)
            iKeyboardPartyIndex = KeyboardPartyMatrix.Count - 1;

        sObjectToHighlight = KeyboardPartyMatrix[iKeyboardPartyIndex];
    }

    /// <summary>
    /// Same selection as clicking a StashButton, without the sound and without changing
    /// iKeyboardIndex.
    /// </summary>
    void UpdateActivePotion(int ID)
    {
        ActivePotion = PartyPotions[ID];
        ActiveID = ID;
        ActiveCategory = "Party";
        ActivePotionDescription = PotionLibrary.GetPotionDescription(ActivePotion);
        ActivePotionSizeDescription = PotionLibrary.GetPotionSizeDescription(ActivePotion);
    }

    /// <summary>
    /// Dropping the keyboard selection hands control back to mouse hover in HoverWatcher.
    /// </summary>
    void MouseUnlocked()
    {
        sObjectToHighlight = "!";
    }

    /// <summary>
    /// Two paths: a keyboard selection shows a hero card once per change of selection; otherwise
    /// the mouse tooltip gathered in OnGUI shows or hides cards.
    /// </summary>
    void HoverWatcher()
    {
        if (sObjectToHighlight != "!")
        {
            if (sLastObjectHighlighted != sObjectToHighlight)
            {
                if (sObjectToHighlight == "Hero0")
                    EventHandler.TriggerShowHeroCard(PartyManager.GetPartyMemberData(PartyMembers[0].iPartyID), 78, false, true);
                else if (sObjectToHighlight == "Hero1")
                    EventHandler.TriggerShowHeroCard(PartyManager.GetPartyMemberData(PartyMembers[1].iPartyID), 78, false, true);
                else if (sObjectToHighlight == "Hero2")
                    EventHandler.TriggerShowHeroCard(PartyManager.GetPartyMemberData(PartyMembers[2].iPartyID), 78, false, true);

                sLastObjectHighlighted = sObjectToHighlight;
            }
        }
        else
        {
            // With no keyboard target, the next keyboard pick of the same hero shows its card again.
            sLastObjectHighlighted = "!";

            // Runs only when the tooltip changes, so a card is not re-triggered every frame while
            // the mouse rests.
            if (lasthover == hover)
                return;

            // An empty tooltip means the mouse left every hero button: hide the card and draw the
            // potion text again.
            if (hover.Length == 0)
            {
                lasthover = hover;
                EventHandler.TriggerHideHeroCard();
                bHideGUIText = false;
            }
            else
            {
                lasthover = hover;
                // Tooltips other than the three listed still hide the text but show no card.
                bHideGUIText = true;

                switch (hover)
                {
                    case ("SHOWHEROCARD0"):
                        EventHandler.TriggerShowHeroCard(PartyManager.GetPartyMemberData(0), 78, false, true);
                        break;
                    case ("SHOWHEROCARD1"):
                        EventHandler.TriggerShowHeroCard(PartyManager.GetPartyMemberData(1), 78, false, true);
                        break;
                    case ("SHOWHEROCARD2"):
                        EventHandler.TriggerShowHeroCard(PartyManager.GetPartyMemberData(2), 78, false, true);
                        break;
                }
            }
        }
    }

    void OnGUI()
    {
        // Idle skips drawing, so hover and HoverRectangles keep their last values.
        if (GUIState != GUIStates.Idle)
        {
            HoverRectangles.Clear();

            if (GUIState == GUIStates.Main)
                DrawMainScreen();
            else if (GUIState == GUIStates.Potions)
                DrawPotionScreen();
            else if (GUIState == GUIStates.UsePotion)
                UsePotionScreen();
            else if (GUIState == GUIStates.HelpScreen)
                DrawHelpScreen();

            /* Feed Information to HoverWatcher */
            hover = GUI.tooltip;
            // FocusControl with "!" targets the dummy button below, which parks focus off screen
            // when nothing is selected.
            GUI.FocusControl(sObjectToHighlight);

            // The 1×1 button at (-10, -10) is off screen and exists only to be the "!" focus
            // target.
            GUI.SetNextControlName("!");
            GUI.Button(new Rect(-10, -10, 1, 1), " ");

            // Gets the rectangles of the controls drawn in this call, since the list was cleared
            // at the top.
            HoverChecker.AudioHoverChecker(HoverRectangles);
        }
    }

    void DrawMainScreen()
    {
        /* Misc Screen Gubbins */
        GUI.color = WorldColor;
        GUI.DrawTexture(new Rect(0, Screen.height / 2 - 32, Screen.width, 70), LightGreyBar);
        GUI.DrawTexture(new Rect(0, Screen.height - 32, Screen.width, 1), LightGreyBar);

        GUI.color = GreyColor;
        GUI.skin = MainText;

        GUI.Label(new Rect(0, Screen.height / 2 - 32, Screen.width, 76), ActiveMonsterName);

        GUI.skin = FightButton;
        // Return, S and F also start the fight, and DismissPreBattle moves to Idle, so only one
        // start happens.
        GUI.color = Color.white;

        /* Begin Button */
        if (GUI.Button(new Rect(Screen.width / 2 - 128, Screen.height / 2 + 100, 256, 48), "Start the Fight") || TestKeyPress(KeyCode.Return) || TestKeyPress(KeyCode.S) || TestKeyPress(KeyCode.F))
        {
            DismissPreBattle();
            EventHandler.TriggerPlayMouseDownSound(null, 1.0f, 0.1f);
        }
        HoverRectangles.Add(new Rect(Screen.width / 2 - 128, Screen.height / 2 + 100, 256, 48));


        GUI.skin = PotionButton;
        /* Potions Button */
        if (iPotionCount == 0)
        {
            // With no potions the locked skin shows a button with no effect; its rectangle is not
            // added for hover sounds.
            GUI.skin = PotionButtonLocked;
            GUI.Button(new Rect(Screen.width / 2 - 128, Screen.height / 2 + 180, 256, 64), "No Potions");
        }
        else
        {
            if (GUI.Button(new Rect(Screen.width / 2 - 128, Screen.height / 2 + 180, 256, 48), "Use Potions") || TestKeyPress(KeyCode.U) || TestKeyPress(KeyCode.P))
            {
                GUIState = GUIStates.Potions;
                EventHandler.TriggerPlayMouseDownSound(null, 1.0f, 0.1f);
            }
            HoverRectangles.Add(new Rect(Screen.width / 2 - 128, Screen.height / 2 + 180, 256, 48));
        }



        /* Help Button */
        GUI.skin = HelpButton;
        GUI.color = WorldColor;
        // H also opens the help page.
        if (GUI.Button(new Rect(Screen.width / 2 - 32, Screen.height - 64, 64, 64), string.Empty) || TestKeyPress(KeyCode.H))
        {
            GUIState = GUIStates.HelpScreen;
            EventHandler.TriggerPlayMouseDownSound(null, 1.0f, 0.1f);
        }
        HoverRectangles.Add(new Rect(Screen.width / 2 - 32, Screen.height - 64, 64, 64));
    }

    void DrawHelpScreen()
    {
        GUI.color = WorldColor;
        // The world-tinted layer is drawn first and the white background over it, then either the
        // help or the controls page on top.
        GUI.DrawTexture(new Rect (Screen.width / 2 - 212, Screen.height - 520, 424, 413), HelpScreenColorables);
        GUI.color = Color.white;
        GUI.DrawTexture(new Rect(Screen.width / 2 - 212, Screen.height - 520, 424, 413), HelpScreenBackground);
        
        if (bControlsScreen == false)
            GUI.DrawTexture(new Rect(Screen.width / 2 - 212, Screen.height - 520, 424, 413), HelpScreen);
        else
            GUI.DrawTexture(new Rect(Screen.width / 2 - 212, Screen.height - 520, 424, 413), ControlsScreen);

        GUI.skin = ControlsButton;

        // Each branch draws one toggle with its own label and keys; touch mode shows no toggle, so
        // only the Back button works there.
        if (bControlsScreen == false && MiscValues.IsTouchMode() == false)
        {
            if (GUI.Button(new Rect(Screen.width / 2 - 64, Screen.height - 80, 128, 30), "Controls") || TestKeyPress(KeyCode.Return) || TestKeyPress(KeyCode.C))
            {
                bControlsScreen = !bControlsScreen;
                EventHandler.TriggerPlayMouseDownSound(null, 1.0f, 0.1f);
            }
        }
        else if (MiscValues.IsTouchMode() == false)
        {
            if (GUI.Button(new Rect(Screen.width / 2 - 64, Screen.height - 80, 128, 30), "How to Play") || TestKeyPress(KeyCode.Return) || TestKeyPress(KeyCode.H))
            {
                bControlsScreen = !bControlsScreen;
                EventHandler.TriggerPlayMouseDownSound(null, 1.0f, 0.1f);
            }
        }
        HoverRectangles.Add(new Rect(Screen.width / 2 - 64, Screen.height - 80, 128, 30));


        GUI.skin = BackButton;
        GUI.color = WorldColor;
        GUI.DrawTexture(new Rect(-40, Screen.height - 20, Screen.width / 2, 1), LightGreyBar);
        GUI.DrawTexture(new Rect(Screen.width / 2 + 40, Screen.height - 20, Screen.width / 2, 1), LightGreyBar);
        GUI.color = Color.white;

        // B or Backspace returns to the main screen without resetting bControlsScreen, so help
        // reopens on the last page viewed.
        if (GUI.Button(new Rect(Screen.width / 2 - 56, Screen.height - 30, 112, 30), "Back") || TestKeyPress(KeyCode.B) || TestKeyPress(KeyCode.Backspace))
        { 
            GUIState = GUIStates.Main;
            EventHandler.TriggerPlayMouseDownSound(null, 1.0f, 0.1f);
        }
        HoverRectangles.Add(new Rect(Screen.width / 2 - 56, Screen.height - 30, 112, 30));
    }

    void DrawPotionScreen()
    {
        GUI.color = WorldColor;
        // The two thin bars start off screen or past centre, leaving a gap around the Ready
        // button.
        GUI.DrawTexture(new Rect(0, Screen.height / 2 - 32, Screen.width, 64), LightGreyBar);
        GUI.DrawTexture(new Rect(-64, Screen.height - 30, Screen.width / 2, 1), LightGreyBar);
        GUI.DrawTexture(new Rect(Screen.width / 2 + 64, Screen.height - 30, Screen.width / 2, 1), LightGreyBar);

        GUI.color = GreyColor;
        GUI.skin = MainText;

        GUI.Label(new Rect(0, Screen.height / 2 - 38, Screen.width, 76), "Inventory");

        GUI.color = Color.white;
        // Slots are 64 px apart and centred: slot 1 sits at width/2-16, so its 32 px icon is
        // centred.
        StashButton(new Rect(Screen.width / 2 - 16 - 64, Screen.height / 2 + 74, 32, 32), 0, "Party0");
        StashButton(new Rect(Screen.width / 2 - 16, Screen.height / 2 + 74, 32, 32), 1, "Party1");
        StashButton(new Rect(Screen.width / 2 - 16 + 64, Screen.height / 2 + 74, 32, 32), 2, "Party2");

        /* Information Gubbins */
        GUI.color = new Color(60, 60, 60, 255) / 255;
        GUI.DrawTexture(new Rect(Screen.width / 2 - 196, Screen.height / 2 + 135, 392, 80), LightGreyBar);

        // Details and the Use button appear only once a slot holding a potion with a texture is
        // selected.
        if (ActivePotion.PotionTexture != null)
            DrawPurchaseScreen();

        GUI.color = Color.white;
        GUI.skin = CancelButton;

        // Ready skips the potions and starts the fight straight from this screen.
        if (GUI.Button(new Rect(Screen.width / 2 - 128, Screen.height - 58, 256, 64), "Ready") || TestKeyPress(KeyCode.R))
        {
            DismissPreBattle();
            EventHandler.TriggerPlayMouseDownSound(null, 1.0f, 0.1f);
        }
        HoverRectangles.Add(new Rect(Screen.width / 2 - 128, Screen.height - 58, 256, 64));
    }

    /// <summary>
    /// Draws one stash slot and makes it selectable: backdrop, a highlight when it is the active
    /// slot, a named invisible button for clicks and keyboard focus, then the potion icon.
    /// </summary>
    void StashButton(Rect Rectangle, int ID, string sLabel)
    {
        /* Backdrop */
        GUI.DrawTexture(Rectangle, PotionBackground);
        HoverRectangles.Add(new Rect(Rectangle.x, Rectangle.y, Rectangle.width, Rectangle.height));

        /* Selection */
        GUI.color = (WorldColorLight + Color.white) / 2;
        // ActiveID -1 matches no slot, so no highlight is drawn after a reset.
        if (ActiveID == ID && ActiveCategory == "Party")
            GUI.DrawTexture(Rectangle, PotionHighlight);
        GUI.color = Color.white;

        /* Button */
        GUI.skin = PotionsButton;
        // The name must equal the KeyboardMatrix entry so GUI.FocusControl can focus this button.
        GUI.SetNextControlName(sLabel);
        if (GUI.Button(Rectangle, string.Empty))
        {
            ActivePotion = PartyPotions[ID];
            ActiveID = ID;
            ActiveCategory = "Party";
            ActivePotionDescription = PotionLibrary.GetPotionDescription(ActivePotion);
            ActivePotionSizeDescription = PotionLibrary.GetPotionSizeDescription(ActivePotion);

            EventHandler.TriggerPlayMouseDownSound(null, 1.0f, 0.1f);

            // Syncs the keyboard index with the click, so the next arrow press moves from this
            // slot.
            iKeyboardIndex = ID + 1;
        }
        
        /* Texture */
        if (PartyPotions[ID].PotionTexture == null)
            return;

        // An empty slot returned early above; a filled one draws the bottle, then the fluid tinted
        // by PotionColor.
        GUI.DrawTexture(Rectangle, PartyPotions[ID].PotionTexture);
        GUI.color = PartyPotions[ID].PotionColor;
        GUI.DrawTexture(Rectangle, PartyPotions[ID].PotionFluidTexture);
        GUI.color = Color.white;
    }

    /// <summary>
    /// Shows the selected potion's name and text inside the information bar, plus the Use button.
    /// </summary>
    void DrawPurchaseScreen()
    {
        GUI.color = Color.white;
        GUI.skin = PotionTitle;
        GUI.Label(new Rect(Screen.width / 2 - 196, Screen.height / 2 + 140, 392, 100), ActivePotion.PotionSizeName + " " + ActivePotion.PotionName);
        
        GUI.color = WorldColor;
        GUI.skin = PotionDetails;

        // With a size description, two lines sit at +163 and +183; without one, the single line
        // goes to +173, halfway between.
        if (ActivePotionSizeDescription.Length > 0)
        {
            GUI.Label(new Rect(Screen.width / 2 - 196, Screen.height / 2 + 163, 392, 100), ActivePotionDescription);
            GUI.Label(new Rect(Screen.width / 2 - 196, Screen.height / 2 + 183, 392, 100), ActivePotionSizeDescription);
        }
        else
        {
            GUI.Label(new Rect(Screen.width / 2 - 196, Screen.height / 2 + 173, 392, 100), ActivePotionDescription);
        }

        GUI.skin = UseButton;
        GUI.color = Color.white;
        /* Use Button */
        if (GUI.Button(new Rect(Screen.width / 2 - 48, Screen.height - 96, 96, 32), "Use") || TestKeyPress(KeyCode.Return) || TestKeyPress(KeyCode.U))
        {
            // Entering UsePotion with "!" clears any leftover keyboard focus, so a hero must be
            // chosen anew.
            GUIState = GUIStates.UsePotion;

            sObjectToHighlight = "!";

            EventHandler.TriggerPlayMouseDownSound(null, 1.0f, 0.1f);
        }
        HoverRectangles.Add(new Rect(Screen.width / 2 - 48, Screen.height - 96, 96, 32));
    }

    /// <summary>
    /// Draws the screen for choosing which hero drinks ActivePotion; in touch mode a tapped hero
    /// replaces it with a confirm screen.
    /// </summary>
    void UsePotionScreen()
    {
        // Set by tapping a hero in touch mode; the Drink or Cancel button clears it.
        if (bDrawingHeroCardScreen == true)
        {
            DrawTouchHeroScreen(iActiveTouchHero);
            return;
        }

        GUI.color = WorldColor;
        GUI.DrawTexture(new Rect(-75, Screen.height / 2 - 20, Screen.width + 150, 45), LightGreyBar);
        GUI.DrawTexture(new Rect(-32, Screen.height / 2 + 52, Screen.width / 2, 1), LightGreyBar);
        GUI.DrawTexture(new Rect(Screen.width / 2 + 32, Screen.height / 2 + 52, Screen.width / 2, 1), LightGreyBar);
        GUI.DrawTexture(new Rect(-64, Screen.height - 32, Screen.width / 2, 1), LightGreyBar);
        GUI.DrawTexture(new Rect(Screen.width / 2 + 64, Screen.height - 32, Screen.width / 2, 1), LightGreyBar);
        GUI.DrawTexture(new Rect(Screen.width / 2 - 137, Screen.height / 2 + 120, 274, 27), DetailBarLong);

        GUI.color = Color.white;

        if (bHideGUIText == false)
        {
            GUI.skin = PotionTitle;
            GUI.color = GreyColor;
            GUI.Label(new Rect(Screen.width / 2 - 196, Screen.height / 2 - 10, 392, 100), ActivePotion.PotionSizeName + " " + ActivePotion.PotionName);

            GUI.color = Color.white;
            /* Textures */
            GUI.DrawTexture(new Rect(Screen.width / 2 - 16, Screen.height / 2 + 38, 32, 32), ActivePotion.PotionTexture);
            GUI.color = ActivePotion.PotionColor;
            GUI.DrawTexture(new Rect(Screen.width / 2 - 16, Screen.height / 2 + 38, 32, 32), ActivePotion.PotionFluidTexture);
        }

        GUI.color = Color.white;
        GUI.skin = PotionDetails;

        // Same one-line or two-line layout as DrawPurchaseScreen, moved up to sit under the potion
        // icon.
        if (ActivePotionSizeDescription.Length > 0)
        {
            GUI.Label(new Rect(Screen.width / 2 - 196, Screen.height / 2 + 68, 392, 100), ActivePotionDescription);
            GUI.Label(new Rect(Screen.width / 2 - 196, Screen.height / 2 + 88, 392, 100), ActivePotionSizeDescription);
        }
        else
        {
            GUI.Label(new Rect(Screen.width / 2 - 196, Screen.height / 2 + 78, 392, 100), ActivePotionDescription);
        }

        GUI.skin = HeroPortrait;



        for (int i = 0; i < PartyMembers.Count; i++)
        {
            // Centres the row. With three heroes i = 0, 1, 2 gives -96, 0 and 96; with two it
            // gives -48 and 48. Centring holds when GetPartySize equals PartyMembers.Count.
            int iXOffset = 48 + 96 * i - (48 * PartyManager.GetPartySize());

            // The tint sits one step closer to white than WorldColorLight.
            GUI.color = (WorldColorLight + Color.white + Color.white) / 3;
            Rect ButtonRect = new Rect(Screen.width / 2 - 48 + iXOffset, Screen.height / 2 + 154, 96, 96);

            GUI.SetNextControlName("Hero" + i);
            // && binds tighter than ||, so Return counts only for the hero whose name is selected;
            // the tooltip feeds HoverWatcher.
            if (GUI.Button(new Rect(ButtonRect.x + 12, ButtonRect.y + 5, 72, 112), new GUIContent(" ", "SHOWHEROCARD" + PartyMembers[i].iPartyID)) || sObjectToHighlight == "Hero" + i && TestKeyPress(KeyCode.Return))
            {
                // Touch mode asks for confirmation on a card screen; otherwise the potion is drunk
                // at once and the view returns to the stash.
                if (MiscValues.IsTouchMode() == true)
                {
                    bDrawingHeroCardScreen = true;
                    iActiveTouchHero = i;
                }
                else
                {
                    UsePotion(i);
                    GUIState = GUIStates.Potions;
                    EventHandler.TriggerHideHeroCard();
                    EventHandler.TriggerPlayMouseDownSound(null, 1.0f, 0.1f);
                }
            }

            GUI.color = Color.white;
            GUI.DrawTexture(ButtonRect, PartyMembers[i].HeroTexture, ScaleMode.ScaleToFit);
            HoverRectangles.Add(new Rect(ButtonRect.x + 12, ButtonRect.y + 5, 72, 112));
        }

        GUI.skin = CancelButton;

        /* Cancel Button */
        if (GUI.Button(new Rect(Screen.width / 2 - 64, Screen.height - 58, 128, 64), "Cancel") || TestKeyPress(KeyCode.C))
        {
            GUIState = GUIStates.Potions;
            EventHandler.TriggerHideHeroCard();

            sObjectToHighlight = "!";
            EventHandler.TriggerPlayMouseDownSound(null, 1.0f, 0.1f);
        }
        HoverRectangles.Add(new Rect(Screen.width / 2 - 64, Screen.height - 58, 128, 64));
    }

    /// <summary>
    /// Confirm screen for touch mode: shows the tapped hero's card and offers Drink or Cancel; both
    /// return to the Potions screen.
    /// </summary>
    void DrawTouchHeroScreen(int i)
    {
        // Called from every OnGUI pass while this screen is open, so the card is re-sent each
        // time.
        EventHandler.TriggerShowHeroCard(PartyMembers[i], 175, false, true);

        GUI.skin = TouchAcceptSkin;

        /* Drink Button */
        if (GUI.Button(new Rect(Screen.width / 2 - 100, Screen.height / 2 + 175, 200, 40), "Drink Potion"))
        {
            UsePotion(i);
            GUIState = GUIStates.Potions;
            EventHandler.TriggerHideHeroCard();

            EventHandler.TriggerPlayMouseDownSound(null, 1.0f, 0.1f);
            bDrawingHeroCardScreen = false;
        }

        GUI.color = WorldColor;
        GUI.skin = TouchDenySkin;

        GUI.color = Color.white;

        /* Cancel Button */
        if (GUI.Button(new Rect(Screen.width / 2 - 56, Screen.height / 2 + 240, 112, 30), "Cancel") || TestKeyPress(KeyCode.B) || TestKeyPress(KeyCode.Backspace))
        {
            // Cancel keeps ActivePotion, so the stash screen still shows the same selection.
            EventHandler.TriggerHideHeroCard();
            GUIState = GUIStates.Potions;
            EventHandler.TriggerPlayMouseDownSound(null, 1.0f, 0.1f);
            bDrawingHeroCardScreen = false;
        }

        GUI.DrawTexture(new Rect(Screen.width / 2 - 137, Screen.height - 30, 274, 27), DetailBarLong);
    }

    /// <summary>
    /// Takes the potion at ActiveID out of the inventory, then applies ActivePotion to hero i: a
    /// heal when BuffName is "HEALING", or else a buff with the potion's duration. The strength is
    /// PotionStats at index PotionConcentration in both cases.
    /// </summary>
    void UsePotion(int i)
    {
        /* Remove potions from party inventory */
        PartyInventoryManager.RemovePotion(ActiveID);

        /* Play sounds */
        PlaySound(PotionSFX, 1.0f, 0.0f);

        /* Alert */
        SaveData.PotionDrank();

        /* Play effect */
        EventHandler.TriggerPlayEffectWithColor("Potion_Basic", PartyMembers[i].iPartyID, ActivePotion.PotionColor);

        // ActivePotion was taken from PartyPotions before the removal, and PartyPotions is
        // refreshed only below, after the effect is applied.
        if (ActivePotion.BuffName == "HEALING")
            PartyManager.HealHero(ActivePotion.PotionStats[ActivePotion.PotionConcentration], PartyMembers[i].iPartyID, false, true, true);
        else
            PartyBuffManager.GiveBuff(PartyMembers[i].iPartyID, ActivePotion.BuffName, "POTION", ActivePotion.PotionSizeDuration, ActivePotion.PotionStats[ActivePotion.PotionConcentration]);

        /* Misc */
        UpdateThePotions();
        // Clearing the selection with ActiveID -1 and "!" leaves no stale slot or hero chosen once
        // the stash has been reloaded.
        EventHandler.TriggerHideHeroCard();
        ActivePotion = new PotionTemplate();
        ActiveID = -1;
        sObjectToHighlight = "!";
    }

    /// <summary>
    /// Volume is the saved volume times the modifier; a nonzero fPitch picks a random pitch in
    /// 1±fPitch, e.g. 0.1 gives 0.9 to 1.1.
    /// </summary>
    void PlaySound(AudioClip Clip, float fVolumeModifier, float fPitch)
    {
        audio.volume = SaveData.fAudioVolume * fVolumeModifier;
        audio.pitch = 1.0f;
        // UsePotion passes 0, so potion sounds always play at pitch 1.
        if (fPitch != 0)
            audio.pitch = Random.Range(1.0f - fPitch, 1.0f + fPitch);

        audio.PlayOneShot(Clip);
    }
}
