/*
 * Runs a potion shop stop along the scrolling world. Queue places the platform on a landmark in
 * the OnDeck state, and Update polls its x until it passes fPotionShopHomePosition. At that point
 * the platform turns Active, stops scrolling and loads four random shop potions plus the party's
 * potions, gold and members. While Active, OnGUI draws one of three screens chosen by GUIState,
 * and Update turns arrow keys and tooltip changes into the named control that OnGUI focuses each
 * pass. Buying, selling and drinking go through PartyInventoryManager, then UpdateShop refreshes
 * the cached arrays, and Pass or Done sets Ended so Deactivate can detach the platform.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Uses the attached Renderer, which Start hides, and the attached AudioSource, which PlaySound
/// drives, so both components must be on the same GameObject.
/// </summary>
public class PotionShopPlatform : MonoBehaviour
{
    //Helper Scripts
    private WorldManager               WorldManagerScript;
    
    //Variables
    private Transform                  myTransform;

    /// <summary>
    /// Moves forward only: Queue sets OnDeck, WatchPosition sets Active, and Pass or Done sets
    /// Ended, which Deactivate requires before it does anything.
    /// </summary>
    private enum                       PlatStates {Idle, OnDeck, Active, Ended};
    private PlatStates                 PlatState;

    /// <summary>
    /// Main is the entry prompt, Shop is the stash and shop grid with the detail panel, and
    /// UsePotion is the hero picker for the selected party potion.
    /// </summary>
    private enum                       GUIStates {Main, Shop, UsePotion};

    /// <summary>
    /// Filled with four slots at StartReady; slots 0 and 1 form the top row and slots 2 and 3 the
    /// bottom row, and a bought slot is overwritten with a new PotionTemplate.
    /// </summary>
    private PotionTemplate[]           ShopPotions;
    /// <summary>
    /// Indexed 0 to 2 by stash slot; it is refreshed from PartyInventoryManager by UpdateShop after
    /// every buy, sell or drink.
    /// </summary>
    private PotionTemplate[]           PartyPotions;
    private List<HeroTemplate>         PartyMembers = new List<HeroTemplate>();

    private int                        iPartyPotionCount;
    private int                        iPartyGold;
    /// <summary>
    /// Channels are written on a 0 to 255 scale and the whole Color is divided by 255 to reach
    /// Unity's 0 to 1 range; GreyColor uses the same scaling.
    /// </summary>
    private Color                      GoldTextColor = new Color(242f, 173f, 64f, 255f)/255f;
    private Color                      GreyColor = new Color(40f, 40f, 40f, 255f)/255f;
    
    /// <summary>
    /// Potion shown in the detail panel; DrawShopGUI opens the purchase screen only while its
    /// PotionTexture is not null.
    /// </summary>
    private PotionTemplate             ActivePotion;
    /// <summary>
    /// Slot index into ShopPotions or PartyPotions, depending on ActiveCategory; -1 means no slot
    /// is highlighted, and BuyPotion, SellPotion and UsePotion all act on this index.
    /// </summary>
    private int                        ActiveID;
    private string                     ActiveCategory;
    private string                     ActivePotionSizeDescription;
    private string                     ActivePotionDescription;
    /// <summary>
    /// Tooltip from the previous OnGUI pass; HoverWatcher acts only when it differs from hover.
    /// </summary>
    private string                     lasthover = string.Empty;
    /// <summary>
    /// Copied from GUI.tooltip at the end of every Active OnGUI pass; it is non-empty only while
    /// the mouse is over a hero portrait on the UsePotion screen.
    /// </summary>
    private string                     hover = string.Empty;

    /// <summary>
    /// World x that the platform must drop below before the shop opens; Unity keeps the serialized
    /// value, so the default of 6 applies only to new instances.
    /// </summary>
    [SerializeField]
    private float                      fPotionShopHomePosition = 6;

    //Preferences
    public GUISkin                     MainText;
    public GUISkin                     SubMenuText;
    public GUISkin                     EnterButton;
    public GUISkin                     SkipButton;
    public GUISkin                     CancelButton;
    public GUISkin                     HeroPortrait;
    public GUISkin                     GoldText;
    public GUISkin                     PotionButton;
    public GUISkin                     PotionTitle;
    public GUISkin                     PotionDetails;
    public GUISkin                     BuyButton;
    public GUISkin                     BuyButtonLocked;
    public GUISkin                     SellButton;
    public GUISkin                     UseButton;
    public GUISkin                     DoneButton;
    public GUISkin                     ShopCategories;
    public Texture                     PotionBackground;
    public Texture                     GoldBackground;
    public Texture                     InfoPanel;
    public Texture                     PotionHighlight;
    public Texture                     PotionTooExpensive;
    public Texture                     BarDetail;
    public Texture                     DetailBarLong;
    private Color                      WorldColor;
    private Color                      WorldColorLight;
    private GUIStates                  GUIState;
    /// <summary>
    /// Set while a hero card shows from mouse hover, so that UsePotionScreen hides the potion title
    /// and icon that the card would cover.
    /// </summary>
    private bool                       bHideGUIText = false;

    //Keyboard Interactions
    private string[,]                  KeyboardMatrix = new string[2,6] {{"!","Party0","Party1","Party2","Shop0","Shop1"}
                                                                        ,{"!","Party0","Party1","Party2","Shop2","Shop3"}};	

    /// <summary>
    /// Column and row into KeyboardMatrix. Column 0 is the hidden "!" control, which is reached
    /// only by a reset and skipped by wrapping, columns 1 to 3 are party slots in both rows, and
    /// columns 4 and 5 are shop slots whose row picks Shop0/1 or Shop2/3.
    /// </summary>
    private int                        iKeyboardIndexX = 0;
    private int                        iKeyboardIndexY = 0;
    /// <summary>
    /// Built in StartReady as "!" followed by "Hero0" up to "HeroN-1", matching the control names
    /// that UsePotionScreen gives its portrait buttons.
    /// </summary>
    private List<string>               KeyboardPartyMatrix = new List<string>();
    private int                        iKeyboardPartyIndex = 0;
    /// <summary>
    /// Control name that OnGUI focuses every pass; "!" names an off-screen 1x1 button, so that
    /// value leaves no visible control highlighted and marks mouse mode for HoverWatcher.
    /// </summary>
    private string                     sObjectToHighlight = "!";
    /// <summary>
    /// Lets HoverWatcher show a hero card once per keyboard selection change instead of every
    /// frame.
    /// </summary>
    private string                     sLastObjectHighlighted = "!";
    
    //Mouse Interactions
    private List<Rect>                 HoverRectangles = new List<Rect>();

    //Audio
    public AudioClip                   PotionSFX;
    public AudioClip                   PurchaseSFX;
    public AudioClip                   SellSFX;

    //Touch
    private bool                       bDrawingHeroCardScreen;
    /// <summary>
    /// List index into PartyMembers of the hero shown on the touch confirmation screen;
    /// bDrawingHeroCardScreen switches UsePotionScreen to that screen until Drink or Cancel clears
    /// it.
    /// </summary>
    private int                        iActiveTouchHero;
    public GUISkin                     TouchAcceptSkin;
    public GUISkin                     TouchDenySkin;

    void Start () 
    {
        //Store transform for easy access
        myTransform = transform;
        
        //Find the WorldManager
        GameObject WorldManagerObject = GameObject.Find("WorldManager");
        // GameObject.Find matches by name, so the scene must contain an object named WorldManager
        // carrying that component, or the call chain fails here.
        WorldManagerScript = WorldManagerObject.GetComponent<WorldManager>();
	
        //Set Default Values
        PlatState = PlatStates.Idle;

        //Set Colors for later use
        WorldColor = MiscValues.GetWorldColor();
        // Averages the world colour with white twice, so the result is one third world colour and
        // two thirds white, a paler tint used behind portraits and highlights.
        WorldColorLight = (WorldColor + Color.white + Color.white)/3f;

	    //Disable Thing
	    renderer.enabled = false;

        //Register to receive events when game is paused
        EventHandler.GamePaused += GamePaused;
        // These subscriptions are removed in OnDestroy so that the static events hold no
        // references to a destroyed platform.
        EventHandler.MouseUnlocked += MouseUnlocked;
    }

    //Unregister events
    void OnDestroy()
    {
        EventHandler.GamePaused -= GamePaused;
        EventHandler.MouseUnlocked -= MouseUnlocked;
    }

    /// <summary>
    /// Disabling the behaviour stops Unity from calling Update and OnGUI, which freezes both input
    /// handling and drawing while the game is paused.
    /// </summary>
    void GamePaused(bool bPaused)
    {
        if (bPaused)
            enabled = false;
        else
            enabled = true;
    }

    /// <summary>
    /// Keyboard and hover tracking run only in non-touch mode; in touch mode the GUI buttons alone
    /// drive the shop.
    /// </summary>
    void Update () 
    {
        if (PlatState == PlatStates.OnDeck)
        {
            WatchPosition();
        }
        else if (PlatState == PlatStates.Active && !MiscValues.IsTouchMode())
        {
            KeyboardWatcher();
            HoverWatcher();
        }
	}

    /// <summary>
    /// Reads Event.current, so it only works from OnGUI code; it is true only on the KeyDown event,
    /// so one press acts once even though OnGUI runs several times per frame.
    /// </summary>
    private bool TestKeyPress(KeyCode Key)
    {
        if (Event.current.type == EventType.KeyDown && Event.current.keyCode == Key)
            return true;
        else
            return false;
    }

    private void KeyboardWatcher()
    {
        if (Input.GetKeyDown(KeyCode.LeftArrow))
            CycleSelection("left");
        if (Input.GetKeyDown(KeyCode.RightArrow))
            CycleSelection("right");
        if (Input.GetKeyDown(KeyCode.UpArrow))
            CycleSelection("up");
        if (Input.GetKeyDown(KeyCode.DownArrow))
            CycleSelection("down");
    }

    /// <summary>
    /// Locking the cursor marks keyboard use. In the Main state an arrow key does nothing else,
    /// because only the Shop and UsePotion screens have a selection to move.
    /// </summary>
    private void CycleSelection(string sDirection)
    {
        Screen.lockCursor = true;

        if (GUIState == GUIStates.Shop)
            CycleShopSelection(sDirection);
        else if (GUIState == GUIStates.UsePotion)
            CyclePartySelection(sDirection);
    }

    private void CycleShopSelection(string sDirection)
    {
        EventHandler.TriggerPlayMouseDownSound(null, 1f, 0.1f);
        
        if (sDirection == "left")
            iKeyboardIndexX--;
        if (sDirection == "right")
            iKeyboardIndexX++;
        // Up increases the row and down decreases it; with only two rows, both wrap to the other
        // row.
        if (sDirection == "up")
            iKeyboardIndexY++;
        if (sDirection == "down")
            iKeyboardIndexY--;
        
        // Wraps the column within 1..5, so column 0 ("!") is never reached by arrows. For example,
        // the column is 0 after StartReady: right gives 1 (Party0), and left gives -1, which wraps
        // to 5 (Shop1 or Shop3).
        if (iKeyboardIndexX < 1)
            iKeyboardIndexX = KeyboardMatrix.GetLength(1)- 1;
        else if (iKeyboardIndexX >= KeyboardMatrix.GetLength(1)) 
            iKeyboardIndexX = 1;
        if (iKeyboardIndexY < 0)
            iKeyboardIndexY = KeyboardMatrix.GetLength(0)- 1;
        else if (iKeyboardIndexY > KeyboardMatrix.GetLength(0)- 1)
            iKeyboardIndexY = 0;
        
        sObjectToHighlight = KeyboardMatrix[iKeyboardIndexY,iKeyboardIndexX];
        // Column minus one gives 0 to 2 for party slots and 3 or 4 for shop columns, which
        // UpdateActivePotion maps to a shop slot using the row.
        UpdateActivePotion(iKeyboardIndexX - 1);
    }

    private void CyclePartySelection(string sDirection)
    {
        EventHandler.TriggerPlayMouseDownSound(null, 1f, 0.1f);
        
        if (sDirection == "left")
            iKeyboardPartyIndex--;
        if (sDirection == "right")
            iKeyboardPartyIndex++;

        // Wraps between 1 and Count-1, skipping the "!" entry at 0. With three heroes, Count is 4:
        // right from 0 gives 1 (Hero0), and left from 1 gives 0, which wraps to 3 (Hero2).
        if (iKeyboardPartyIndex >= KeyboardPartyMatrix.Count)
            iKeyboardPartyIndex = 1;
        else if (iKeyboardPartyIndex < 1)
            iKeyboardPartyIndex = KeyboardPartyMatrix.Count - 1;

        sObjectToHighlight = KeyboardPartyMatrix[iKeyboardPartyIndex];
    }

    /// <summary>
    /// Takes the keyboard column minus one and selects the matching potion, setting ActiveCategory
    /// so that the highlight and the panel buttons follow. Any other ID, such as -1, leaves the
    /// selection unchanged.
    /// </summary>
    private void UpdateActivePotion(int ID)
    {
        if (ID == 0 || ID == 1 || ID == 2) // Party0-2
        {
            ActivePotion = PartyPotions[ID];
            ActiveID = ID;
            ActiveCategory = "Party";
            ActivePotionDescription = PotionLibrary.GetPotionDescription(ActivePotion);
            ActivePotionSizeDescription = PotionLibrary.GetPotionSizeDescription(ActivePotion);
        }
        else if (iKeyboardIndexY == 0 && (ID == 3 || ID == 4)) //Row 1
        {
            ActivePotion = ShopPotions[ID - 3];
            ActiveID = ID - 3;
            ActiveCategory = "Shop";
            ActivePotionDescription = PotionLibrary.GetPotionDescription(ActivePotion);
            ActivePotionSizeDescription = PotionLibrary.GetPotionSizeDescription(ActivePotion);
        }
        else if (iKeyboardIndexY == 1 && (ID == 3 || ID == 4)) // Row 2
        {
            ActivePotion = ShopPotions[ID - 1];
            ActiveID = ID - 1;
            ActiveCategory = "Shop";
            ActivePotionDescription = PotionLibrary.GetPotionDescription(ActivePotion);
            ActivePotionSizeDescription = PotionLibrary.GetPotionSizeDescription(ActivePotion);
        }
    }

    /// <summary>
    /// When the mouse takes over again, focus returns to the hidden "!" control, and HoverWatcher
    /// switches back to tooltip tracking.
    /// </summary>
    private void MouseUnlocked()
    {
        sObjectToHighlight = "!";
    }
    
    #region States
	/// <summary>
	/// Only sets state; Queue handles placement, and the GUI always restarts on the Main screen.
	/// </summary>
	void StartOnDeck () 
    {
        //Set State
        PlatState = PlatStates.OnDeck;
        GUIState = GUIStates.Main;
	}

    //Store Turned On
    void StartReady()
    {
        //Set State
        PlatState = PlatStates.Active;

        //Tell Game Manager
        GameManager.StartPotionShop();

        // Stop scrolling
	    WorldManagerScript.DeActivateScrolling(fPotionShopHomePosition - myTransform.position.x);

        // Shop stock is drawn fresh each time the shop opens; potions bought in an earlier visit
        // do not carry over.
        ShopPotions = PotionLibrary.GetFourRandomPotions();
        PartyMembers.Clear();
        PartyMembers = PartyManager.GetPartyList();

        // Keyboard
        KeyboardPartyMatrix.Clear();
        // Index 0 is the hidden "!" control, which CyclePartySelection skips when wrapping.
        KeyboardPartyMatrix.Add("!");
        for (int i = 0; i < PartyMembers.Count; i++)
            KeyboardPartyMatrix.Add("Hero" + i);
        iKeyboardPartyIndex = 0;
        iKeyboardIndexX = 0;
        sObjectToHighlight = "!";
        // No slot is highlighted until the player clicks or uses the arrows.
        ActiveID = -1;

        //Update GUI
        UpdateShop();
    }
    
    //Pasts Store When Player Hits Exit
    void StopPotionShop()
    {
        // Clears the selection so that the purchase panel is not carried into a later drawing.
        ActivePotion = new PotionTemplate();

        //Tell Game Manager
        GameManager.StartRunning();

        PlatState = PlatStates.Ended;
   	}
    
    //Call to detach Potion Shop
    public void Deactivate()
    {
        // Only an ended shop may be detached; calls in any earlier state are ignored.
        if (PlatState != PlatStates.Ended)
            return;
            
        // Unparenting stops the platform from moving with its landmark, and disabling it stops its
        // Update and OnGUI.
        myTransform.parent = null;
        enabled = false;
    }
    #endregion
    
    /// <summary>
    /// Two modes chosen by sObjectToHighlight. With a keyboard selection, it shows the card of the
    /// highlighted hero once per change, looking the hero up by list index. In mouse mode, it
    /// reacts to tooltip changes: an empty tooltip hides the card and restores the potion text, and
    /// a SHOWHEROCARD tooltip hides that text and shows the card.
    /// </summary>
    private void HoverWatcher()
    {
        if (sObjectToHighlight != "!" )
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
		    if (lasthover != hover)
		    {
		        if (hover.Length == 0)
		        {  
		            lasthover = hover;
                    EventHandler.TriggerHideHeroCard();
                    bHideGUIText = false;
		        }
		        else 
		        {
                    lasthover = hover;
                    bHideGUIText = true;
                    // The digit in the tooltip is the hero's iPartyID, written by UsePotionScreen,
                    // not its list position, so it is passed straight to GetPartyMemberData.
                    switch(hover)
                    {
		                case "SHOWHEROCARD0" : 
                            EventHandler.TriggerShowHeroCard(PartyManager.GetPartyMemberData(0), 78, false, true);
                        break;
                        case "SHOWHEROCARD1" : 
                            EventHandler.TriggerShowHeroCard(PartyManager.GetPartyMemberData(1), 78, false, true);
                        break;
                        case "SHOWHEROCARD2" : 
                            EventHandler.TriggerShowHeroCard(PartyManager.GetPartyMemberData(2), 78, false, true);
                            break;
                    }
                }
                    
	        }
        }
    }

    //Call to Turn On
    public void Queue(StageData sd)
    {
        // Queueing resets both states, so a platform can be queued again.
        StartOnDeck();

        //Set Position
        myTransform.position = sd.LandMarkTransform.position;
        // Parenting to the landmark makes the platform travel with it, and WatchPosition relies on
        // that movement to reach the home position.
        myTransform.parent = sd.LandMarkTransform;
    }

    /// <summary>
    /// Called only while OnDeck; StartReady switches to Active, so it fires once per queue.
    /// </summary>
    void WatchPosition()
    {
        //Check if transform is equal to the position requested
        if (myTransform.position.x < fPotionShopHomePosition)
            StartReady();
    }

    /// <summary>
    /// Caches inventory values so that the drawing code reads fields instead of calling the manager
    /// every GUI pass; it must run after every inventory change.
    /// </summary>
    private void UpdateShop()
    {
        PartyPotions = PartyInventoryManager.GetPartyPotions();
        iPartyPotionCount = PartyInventoryManager.GetPartyPotionCount();
        iPartyGold = PartyInventoryManager.GetPartyGold();
    }

    /// <summary>
    /// Assumes the checks in DrawPurchaseScreen passed. Gold is removed by giving a negative
    /// amount, and the shop slot is replaced with a blank template, while ActiveID keeps pointing
    /// at that emptied slot.
    /// </summary>
    private void BuyPotion()
    {
        PlaySound(PurchaseSFX, 1f, 0f);
        PartyInventoryManager.GivePartyGold(-ActivePotion.iPotionCost, false);
        PartyInventoryManager.GivePotion(ActivePotion);
        ShopPotions[ActiveID] = new PotionTemplate();
        ActivePotion = new PotionTemplate();

        UpdateShop();
    }

    /// <summary>
    /// Pays the sell price and removes the potion at ActiveID, which is the party slot index
    /// because only the Party panel offers Sell.
    /// </summary>
    private void SellPotion()
    {
        PlaySound(SellSFX, 1f, 0f);
        PartyInventoryManager.GivePartyGold(ActivePotion.iPotionSellPrice, false);
        PartyInventoryManager.RemovePotion(ActiveID);
        ActivePotion = new PotionTemplate();
        UpdateShop();
    }

    //Main Things
    void OnGUI () 
    {
        // Drawing and key handling happen only while Active, so the Main, Shop and UsePotion
        // screens never appear during OnDeck or after Ended.
        if (PlatState == PlatStates.Active)
        {
            // Rebuilt every pass by the draw calls below, so it always lists the buttons visible
            // on the current screen for the hover sound checker.
            HoverRectangles.Clear();

            if (GUIState == GUIStates.Main)
                DrawMainGUI();
            else if (GUIState == GUIStates.Shop)
                DrawShopGUI();
            else if (GUIState == GUIStates.UsePotion)
                UsePotionScreen();

	        // Read after all controls are drawn, so it holds the tooltip of whatever control the
	        // mouse is over in this pass.
	        hover = GUI.tooltip;

            HoverChecker.AudioHoverChecker(HoverRectangles);
            // Focusing by name highlights the control chosen by keyboard; the named controls are
            // the stash, shop and hero buttons plus the hidden button below.
            GUI.FocusControl(sObjectToHighlight);
            GUI.SetNextControlName("!");
            // Off-screen 1x1 button named "!", giving focus a place to rest when nothing visible
            // should be highlighted.
            GUI.Button(new Rect(-10, -10, 1, 1), " ");
        }
    }

    #region Drawing GUI
    private void DrawMainGUI()
    {
        GUI.color = WorldColor;
        GUI.DrawTexture(new Rect(0, Screen.height/2 + 16, Screen.width, 62), InfoPanel);
        GUI.DrawTexture(new Rect(0, Screen.height - 15, Screen.width, 1), InfoPanel);
        GUI.DrawTexture(new Rect(Screen.width/2 - 17, Screen.height - 22, 35f, 15f), BarDetail);

	    //Title
        GUI.color = GreyColor;
	    GUI.skin = MainText;
	    GUI.Label(new Rect(0, Screen.height/2 + 20, Screen.width, 200), "The Potion Shop");	

        //Buttons
	    GUI.skin = EnterButton;
        GUI.color = Color.white;
	    // The S, Return and E keys act like the Enter button; they only work on this screen
	    // because TestKeyPress is checked only where the screen is drawn.
	    if (GUI.Button(new Rect(Screen.width/2 - 128, Screen.height - 180, 256, 42),"Enter the Store") || TestKeyPress(KeyCode.S) || TestKeyPress(KeyCode.Return) || TestKeyPress(KeyCode.E))
	    {
            EventHandler.TriggerSetCameraPreset("PotionShop");
            GUIState = GUIStates.Shop;
            EventHandler.TriggerPlayMouseDownSound(null, 1f, 0.1f);
        }
        HoverRectangles.Add(new Rect(Screen.width/2 - 128, Screen.height - 180, 256, 42));

        GUI.skin = SkipButton;
	    // Pass ends the shop without entering; the P key does the same.
	    if (GUI.Button(new Rect(Screen.width/2 - 56, Screen.height - 100, 112, 32),"Pass") || TestKeyPress(KeyCode.P))
	    {
            StopPotionShop();
            EventHandler.TriggerPlayMouseDownSound(null, 1f, 0.1f);
        }
	    HoverRectangles.Add(new Rect(Screen.width/2 - 56, Screen.height - 100, 112, 32));
    }

    /// <summary>
    /// Lays out the gold total, three stash slots on the left, a 2x2 grid of shop slots on the
    /// right, and the detail panel when a potion is selected. Done or the D key closes the shop.
    /// </summary>
    private void DrawShopGUI()
    {
        // Draw Boxes and Title
        GUI.color = WorldColor;
        GUI.DrawTexture(new Rect(Screen.width/2 - 64 - 128, Screen.height - 22, 128, 1), InfoPanel);
        GUI.DrawTexture(new Rect(Screen.width/2 + 64, Screen.height - 22, 128, 1), InfoPanel);

        GUI.skin = ShopCategories;
        GUI.color = Color.white;
        GUI.Label(new Rect(Screen.width/2 - 96 - 64, Screen.height/2 - 56, 128, 200), "Party");
        GUI.Label(new Rect(Screen.width/2 + 128 - 64, Screen.height/2 - 56, 128, 200), "Shop");

        GUI.skin = GoldText;
        GUI.color = WorldColor;
        GUI.DrawTexture(new Rect(Screen.width/2 - 96 + 48, Screen.height/2 + 10, 28, 1), InfoPanel);
        GUI.DrawTexture(new Rect(Screen.width/2 - 96 - 48 - 28, Screen.height/2 + 10, 28, 1), InfoPanel);
        GUI.color = GoldTextColor;
        GUI.Label(new Rect(Screen.width/2 - 96 - 64, Screen.height/2 - 5, 128, 28), iPartyGold.ToString());
        GUI.color = Color.white;
        GUI.color = Color.white;

        // Draw Items
        StashButton(new Rect(Screen.width/2 - 192 + 16, Screen.height/2 + 44, 32, 32), 0, "Party0");
        StashButton(new Rect(Screen.width/2 - 128 + 16, Screen.height/2 + 44, 32, 32), 1, "Party1");
        StashButton(new Rect(Screen.width/2 - 64 + 16, Screen.height/2 + 44, 32, 32), 2, "Party2");
        DrawShopButton(new Rect(Screen.width/2 + 96 - 16, Screen.height/2, 32, 32), 0, "Shop0");
        DrawShopButton(new Rect(Screen.width/2 + 160 - 16, Screen.height/2, 32, 32), 1, "Shop1");
        DrawShopButton(new Rect(Screen.width/2 + 96 - 16, Screen.height/2 + 44, 32, 32), 2, "Shop2");
        DrawShopButton(new Rect(Screen.width/2 + 160 - 16, Screen.height/2 + 44, 32, 32), 3, "Shop3");

        GUI.color = new Color(60,60,60,255)/255f;
        GUI.DrawTexture(new Rect(Screen.width/2 - 192, Screen.height/2 + 105, 384, 112), InfoPanel);

        // An emptied or unselected potion has no texture, which hides the whole detail and button
        // panel.
        if (ActivePotion.PotionTexture != null)
            DrawPurchaseScreen();

        GUI.color = Color.white;
        GUI.skin = DoneButton;
        if (GUI.Button(new Rect(Screen.width/2 - 48, Screen.height - 38, 96, 32),"Done") || TestKeyPress(KeyCode.D))
        {
            StopPotionShop();
            EventHandler.TriggerPlayMouseDownSound(null, 1f, 0.1f);
        }
        HoverRectangles.Add(new Rect(Screen.width/2 - 48, Screen.height - 38, 96, 32));
    }

    /// <summary>
    /// The button is drawn even for an empty slot, so clicking it still selects that slot; the
    /// bottle and tinted fluid layers are drawn only when a potion is present.
    /// </summary>
    private void StashButton(Rect Rectangle, int ID, string sLabel)
    {
        GUI.DrawTexture(Rectangle, PotionBackground);
        HoverRectangles.Add(new Rect(Rectangle));

        //Draw Highlight for Active Potion
        GUI.color = (WorldColorLight + Color.white)/2f;
        if (ActiveID == ID && ActiveCategory == "Party")
            GUI.DrawTexture(Rectangle, PotionHighlight);
        GUI.color = Color.white;

        GUI.skin = PotionButton;
        // The name matches the KeyboardMatrix entries, so GUI.FocusControl can highlight this slot
        // from the keyboard.
        GUI.SetNextControlName(sLabel);
	    if (GUI.Button(Rectangle, string.Empty))
	    {
            EventHandler.TriggerPlayMouseDownSound(null, 1f, 0.1f);
	        ActivePotion = PartyPotions[ID];
	        ActiveID = ID;
	        ActiveCategory = "Party";
            ActivePotionDescription = PotionLibrary.GetPotionDescription(ActivePotion);
            ActivePotionSizeDescription = PotionLibrary.GetPotionSizeDescription(ActivePotion);

	        // Keeps keyboard navigation in step with a mouse click: slot 1 becomes column 2. The
	        // row is left unchanged because party columns are the same in both rows.
	        iKeyboardIndexX = ID + 1;
	    }

	    if (PartyPotions[ID].PotionTexture == null)
	        return;
	        
	    GUI.DrawTexture(Rectangle, PartyPotions[ID].PotionTexture);
	    // The fluid texture is drawn over the bottle and tinted with the potion colour, so one
	    // fluid image can show any potion colour.
	    GUI.color = PartyPotions[ID].PotionColor;
	    GUI.DrawTexture(Rectangle, PartyPotions[ID].PotionFluidTexture);
	    GUI.color = Color.white;
    }

    /// <summary>
    /// Works like StashButton for shop slots and also overlays PotionTooExpensive when the cached
    /// gold is below the slot's cost.
    /// </summary>
    private void DrawShopButton(Rect Rectangle, int ID, string sLabel)
    {
        GUI.DrawTexture(Rectangle, PotionBackground);
        HoverRectangles.Add(new Rect(Rectangle));
        
        // Draw Red if too expensive
        if (iPartyGold < ShopPotions[ID].iPotionCost)
            GUI.DrawTexture(Rectangle, PotionTooExpensive);

        //Draw Highlight for Active Potion
        GUI.color = (WorldColorLight + Color.white)/2f;
        if (ActiveID == ID && ActiveCategory == "Shop")
            GUI.DrawTexture(Rectangle, PotionHighlight);
        GUI.color = Color.white;

        
        GUI.skin = PotionButton;
        GUI.SetNextControlName(sLabel);
        if (GUI.Button(Rectangle, string.Empty))
        {
            EventHandler.TriggerPlayMouseDownSound(null, 1f, 0.1f);
            ActivePotion = ShopPotions[ID];
            ActiveID = ID;
            ActiveCategory = "Shop";
            ActivePotionDescription = PotionLibrary.GetPotionDescription(ActivePotion);
            ActivePotionSizeDescription = PotionLibrary.GetPotionSizeDescription(ActivePotion);
            // Maps the slot back to its KeyboardMatrix cell; for example, slot 2 becomes column 4
            // in row 1, which is "Shop2".
            switch(ID)
            {
                case 0 : iKeyboardIndexX = 4; iKeyboardIndexY = 0; break;
                case 1 : iKeyboardIndexX = 5; iKeyboardIndexY = 0; break;
                case 2 : iKeyboardIndexX = 4; iKeyboardIndexY = 1; break;
                case 3 : iKeyboardIndexX = 5; iKeyboardIndexY = 1; break;
            }
        }
        
        if (ShopPotions[ID].PotionTexture == null)
            return;
            
        GUI.DrawTexture(Rectangle, ShopPotions[ID].PotionTexture);
	    GUI.color = ShopPotions[ID].PotionColor;
	    GUI.DrawTexture(Rectangle, ShopPotions[ID].PotionFluidTexture);
	    GUI.color = Color.white;
    }

    /// <summary>
    /// Fills the detail panel for ActivePotion with its title, description lines and price, plus
    /// Buy for shop potions or Sell and Use for party potions.
    /// </summary>
    private void DrawPurchaseScreen()
    {
        GUI.color = Color.white;

        GUI.skin = PotionTitle;
        GUI.Label(new Rect(Screen.width/2 - 196, Screen.height/2 + 114, 392, 100), ActivePotion.PotionSizeName + " " + ActivePotion.PotionName);

        GUI.color = WorldColor;
        GUI.skin = PotionDetails;
        // With a size description, it uses two lines at offsets +140 and +162; without one, the
        // single description sits at +150, between them.
        if (ActivePotionSizeDescription.Length > 0)
        {
            GUI.Label(new Rect(Screen.width/2 - 196, Screen.height/2 + 140, 392, 100), ActivePotionDescription);
            GUI.Label(new Rect(Screen.width/2 - 196, Screen.height/2 + 162, 392, 100), ActivePotionSizeDescription);
        }
        else
            GUI.Label(new Rect(Screen.width/2 - 196, Screen.height/2 + 150, 392, 100), ActivePotionDescription);

        GUI.color = GoldTextColor;
        if (ActiveCategory == "Shop")
            GUI.Label(new Rect(Screen.width/2 - 196, Screen.height/2 + 185, 392, 100), ActivePotion.iPotionCost + " Gold");
        else if (ActiveCategory == "Party")
            GUI.Label(new Rect(Screen.width/2 - 196, Screen.height/2 + 185, 392, 100), "Sell for " + ActivePotion.iPotionSellPrice + " Gold");

        GUI.color = Color.white;
        if (ActiveCategory == "Shop")
        {
            GUI.skin = BuyButton;
            // Locked buttons are drawn but their clicks are ignored, and they are not added to
            // HoverRectangles, so they make no hover sound.
            if (iPartyGold < ActivePotion.iPotionCost)
            {
                GUI.skin = BuyButtonLocked;
                GUI.Button(new Rect(Screen.width/2 - 48, Screen.height - 96, 96, 32), "Too expensive...");
            }
            else if (iPartyGold < ActivePotion.iPotionCost || iPartyPotionCount >= 3)
            {
                GUI.skin = BuyButtonLocked;
                GUI.Button(new Rect(Screen.width/2 - 48, Screen.height - 96, 96, 32), "Inventory is full...");
            }
            else
            {
        	    // The purchase runs only when the party has enough gold and fewer than three
        	    // potions; the B and Return keys also buy.
        	    if (GUI.Button(new Rect(Screen.width/2 - 48, Screen.height - 96, 96, 32), "Buy") || TestKeyPress(KeyCode.B) || TestKeyPress(KeyCode.Return))
        	        BuyPotion();
    	        HoverRectangles.Add(new Rect(Screen.width/2 - 48, Screen.height - 96, 96, 32));
            }
        }
        else if (ActiveCategory == "Party")
        {
            GUI.skin = SellButton;
        	// The S key sells here; on the Main screen the same key enters the store instead,
        	// because only one screen is drawn per pass.
        	if (GUI.Button(new Rect(Screen.width/2 - 64 - 96, Screen.height - 96, 96, 32), "Sell") || TestKeyPress(KeyCode.S))
        	    SellPotion();
	        HoverRectangles.Add(new Rect(Screen.width/2 - 64 - 96, Screen.height - 96, 96, 32));
	        GUI.skin = UseButton;
            // Return opens the UsePotion screen for party potions, just as it buys for shop
            // potions.
            if (GUI.Button(new Rect(Screen.width/2 + 64, Screen.height - 96, 96, 32), "Use") || TestKeyPress(KeyCode.U) || TestKeyPress(KeyCode.Return))
            {
                GUIState = GUIStates.UsePotion;
                sObjectToHighlight = "!";
                EventHandler.TriggerPlayMouseDownSound(null, 1f, 0.1f);
            }
	        HoverRectangles.Add(new Rect(Screen.width/2 + 64, Screen.height - 96, 96, 32));
        }
    }

    /// <summary>
    /// Picks the hero who drinks the selected potion; touch mode first shows a confirmation screen
    /// for the tapped hero.
    /// </summary>
    private void UsePotionScreen()
    {
        if (bDrawingHeroCardScreen)
        {
            DrawTouchHeroScreen(iActiveTouchHero);
            return;
        }

        //Draw Top Panel
        GUI.color = WorldColor;
        GUI.DrawTexture(new Rect(-75, Screen.height/2 - 20, Screen.width + 150, 45), InfoPanel);
        
        GUI.DrawTexture(new Rect(-32, Screen.height/2 + 52, Screen.width/2, 1), InfoPanel);
        GUI.DrawTexture(new Rect(Screen.width/2 + 32, Screen.height/2 + 52, Screen.width/2, 1), InfoPanel);

        GUI.DrawTexture(new Rect(-64, Screen.height - 30, Screen.width/2, 1), InfoPanel);
        GUI.DrawTexture(new Rect(Screen.width/2 + 64, Screen.height - 30, Screen.width/2, 1), InfoPanel);
        GUI.DrawTexture(new Rect(Screen.width/2 - 137, Screen.height/2 + 120, 274f, 27f), DetailBarLong);

        GUI.color = Color.white;
        // Hidden while a hero card from mouse hover covers this area.
        if (!bHideGUIText)
        {
            GUI.skin = PotionTitle;
            GUI.color = GreyColor;
            GUI.Label(new Rect(Screen.width/2 - 196, Screen.height/2 - 10, 392, 100), ActivePotion.PotionSizeName + " " + ActivePotion.PotionName);

            GUI.color = Color.white;
            GUI.DrawTexture(new Rect(Screen.width/2 - 16, Screen.height/2 + 38, 32, 32), ActivePotion.PotionTexture);
            GUI.color = ActivePotion.PotionColor;
            GUI.DrawTexture(new Rect(Screen.width/2 - 16, Screen.height/2 + 38, 32, 32), ActivePotion.PotionFluidTexture);
        }

        GUI.color = Color.white;
        GUI.skin = PotionDetails;
        if (ActivePotionSizeDescription.Length > 0)
        {
            GUI.Label(new Rect(Screen.width/2 - 196, Screen.height/2 + 68, 392, 100), ActivePotionDescription);
            GUI.Label(new Rect(Screen.width/2 - 196, Screen.height/2 + 88, 392, 100), ActivePotionSizeDescription);
        }
        else
            GUI.Label(new Rect(Screen.width/2 - 196, Screen.height/2 + 78, 392, 100), ActivePotionDescription);

        // Draw Heroes
        GUI.skin = HeroPortrait;
        for (int i = 0; i < PartyMembers.Count; i++)
        {
            // Centres the portraits around the middle of the screen. With a party size of 3,
            // offsets are -96, 0 and 96; with 2, they are -48 and 48.
            int PositionOffset = 48 + 96 * i - 48 * PartyManager.GetPartySize();
            GUI.color = (WorldColorLight + Color.white + Color.white)/3f;
            Rect FrameRectangle = new Rect(Screen.width/2 - 48 + PositionOffset, Screen.height/2 + 154, 96, 96);
            GUI.SetNextControlName("Hero" + i);
            // The tooltip carries the hero's iPartyID for HoverWatcher, and Return acts on the
            // portrait that has keyboard focus.
            if (GUI.Button(new Rect(FrameRectangle.x + 12, FrameRectangle.y + 5, 72, 112), new GUIContent(" ", "SHOWHEROCARD" + PartyMembers[i].iPartyID)) || (sObjectToHighlight == "Hero" + i && TestKeyPress(KeyCode.Return)))
            {
                // Touch mode delays the drink until DrawTouchHeroScreen confirms it; other modes
                // drink at once and return to the shop grid.
                if (MiscValues.IsTouchMode())
                {
                    bDrawingHeroCardScreen = true;
                    iActiveTouchHero = i;
                }
                else
                {
                    EventHandler.TriggerPlayMouseDownSound(null, 1f, 0.1f);
                    UsePotion(i);
                    GUIState = GUIStates.Shop;
                    EventHandler.TriggerHideHeroCard();
                }
            }
            HoverRectangles.Add(new Rect(FrameRectangle.x + 12, FrameRectangle.y + 5, 72, 112));

            GUI.color = Color.white;
            GUI.DrawTexture(FrameRectangle, PartyMembers[i].HeroTexture, ScaleMode.ScaleToFit);
        }

        GUI.skin = CancelButton;
        // Cancel, Backspace or C returns to the shop grid without drinking, and the selected
        // potion stays active.
        if (GUI.Button(new Rect(Screen.width/2 - 64, Screen.height - 58, 128, 64),"Cancel") || TestKeyPress(KeyCode.Backspace) || TestKeyPress(KeyCode.C))
        {
            GUIState = GUIStates.Shop;
            EventHandler.TriggerPlayMouseDownSound(null, 1f, 0.1f);
            EventHandler.TriggerHideHeroCard();
        }
        HoverRectangles.Add(new Rect(Screen.width/2 - 64, Screen.height - 58, 128, 64));
    }

    /// <summary>
    /// Shows a large hero card with Drink and Cancel buttons; both paths clear
    /// bDrawingHeroCardScreen and return to the Shop screen.
    /// </summary>
    private void DrawTouchHeroScreen(int i)
    {
        // Runs on every GUI pass while this screen is open, so the card is shown again each time.
        EventHandler.TriggerShowHeroCard(PartyMembers[i], 175, false, true);

        GUI.skin = TouchAcceptSkin;
        if (GUI.Button(new Rect(Screen.width/2 - 100, Screen.height/2 + 175, 200, 40),"Drink Potion"))
        {
            EventHandler.TriggerPlayMouseDownSound(null, 1f, 0.1f);
            UsePotion(i);
            GUIState = GUIStates.Shop;
            EventHandler.TriggerHideHeroCard();
            bDrawingHeroCardScreen = false;
        }
        GUI.color = WorldColor;

        GUI.skin = TouchDenySkin;
        GUI.color = Color.white;
        // Cancel, B or Backspace leaves without drinking.
        if (GUI.Button(new Rect(Screen.width/2 - 56, Screen.height/2 + 240, 112, 30),"Cancel")  || TestKeyPress(KeyCode.B) || TestKeyPress(KeyCode.Backspace))
        {
            EventHandler.TriggerHideHeroCard();
            GUIState = GUIStates.Shop;
            EventHandler.TriggerPlayMouseDownSound(null, 1f, 0.1f);
            bDrawingHeroCardScreen = false;
        }

        GUI.DrawTexture(new Rect(Screen.width/2 - 137, Screen.height - 30, 274f, 27f), DetailBarLong);
    }
    #endregion

    /// <summary>
    /// Removes the potion at ActiveID from the inventory, then applies its effect to hero i by
    /// iPartyID. A HEALING potion heals by PotionStats at the potion's concentration index; any
    /// other potion becomes a POTION buff named BuffName, using the same stat and
    /// PotionSizeDuration.
    /// </summary>
    private void UsePotion(int i)
    {
        PartyInventoryManager.RemovePotion(ActiveID);
        PlaySound(PotionSFX, 1f, 0f);
        SaveData.PotionDrank();
        EventHandler.TriggerPlayEffectWithColor("Potion_Basic", PartyMembers[i].iPartyID, ActivePotion.PotionColor);

	    if (ActivePotion.BuffName == "HEALING")
	        PartyManager.HealHero(ActivePotion.PotionStats[ActivePotion.PotionConcentration], PartyMembers[i].iPartyID, false, true, true);
	    else
	        PartyBuffManager.GiveBuff(PartyMembers[i].iPartyID, ActivePotion.BuffName, "POTION", ActivePotion.PotionSizeDuration, ActivePotion.PotionStats[ActivePotion.PotionConcentration]); //BuffName, BuffType, Duration, StatMod

        EventHandler.TriggerHideHeroCard();
        // Clears the selection and keyboard highlight so that the shop grid returns with nothing
        // selected.
        ActivePotion = new PotionTemplate();
        ActiveID = -1;
        sObjectToHighlight = "!";
        UpdateShop();
    }

    /// <summary>
    /// Volume follows the saved audio setting times the modifier. Pitch is reset to 1 on every call
    /// and randomized within plus or minus fPitch only when fPitch is non-zero, and PlayOneShot
    /// lets clips overlap.
    /// </summary>
    private void PlaySound(AudioClip Clip, float fVolumeModifier, float fPitch)
    {
        audio.volume = SaveData.fAudioVolume * fVolumeModifier;
        audio.pitch = 1f;
        if (fPitch != 0f)
            audio.pitch = Random.Range(1f - fPitch, 1f + fPitch); 
        audio.PlayOneShot(Clip);
    }
}
