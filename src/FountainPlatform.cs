/*
 * A Unity component that runs a fountain rest stop in a scrolling level. Queue parents it to a
 * landmark and puts it on deck, Update then waits until its x position passes fFountainPosition,
 * and StartActive halts scrolling, heals the party and lists heroes with unspent level points.
 * OnGUI draws one screen per GUIState: Main, then Upgrades if any hero has points, then LevelUp
 * for a chosen hero, back to Upgrades or on to Finished, and FountainComplete resumes running.
 * Keyboard navigation stores a control name in sObjectToHighlight, which OnGUI focuses. Mouse
 * hover reaches Update through the hover field, copied from GUI.tooltip, and HoverWatcher reads
 * both.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;



public class FountainPlatform : MonoBehaviour
{
	/// <summary>
	/// World x the platform must scroll below to activate; StartActive also uses it to measure the
	/// overshoot it hands to the world manager.
	/// </summary>
	private float fFountainPosition = 6.0f;
    private WorldManager WorldManagerScript;
	private Transform myTransform;
	
	/// <summary>
	/// Idle until Queue, OnDeck while scrolling in, Active while the screens are drawn, Ended after
	/// FountainComplete; Deactivate acts only in Ended.
	/// </summary>
	private enum PlatStates  {Idle, OnDeck, Active, Ended};
	private PlatStates PlatState;
	
	private enum GUIStates {Main, Upgrades, LevelUp, Finished};
	private GUIStates GUIState;
	
	List<HeroTemplate> PartyList = new List<HeroTemplate>();
	/// <summary>
	/// Heroes whose level exceeds the sum of their three ability levels; a hero's index here
	/// matches its "HeroN" control name.
	/// </summary>
	List<HeroTemplate> HeroesForLevel = new List<HeroTemplate>();
	
	HeroTemplate LevelUpHero;
	/// <summary>
	/// iPoints is level minus iSkillSum, e.g. level 4 with abilities 1, 1 and 0 leaves 2 points.
	/// </summary>
	int iSkillSum;
	int iPoints;
	
	Color WorldColor;
	Color WorldColorLight;
	
	public Texture LightGreyBar;
	public Texture BarDetail;
	public GUISkin MainTitle;
	public GUISkin MainSubtitle;
	public GUISkin GreatButton;
	public GUISkin UpgradesTitle;
	public GUISkin UpgradesSubtitle;
	public GUISkin HeroPortrait;
	
	public Texture LevelUpCard;
	public Texture HeroLevelColorables;
	public Texture LevelIndicator;
	public Texture LevelIndicatorHover;
	public Texture XPBar;
	public GUISkin HeroTitle;
	public GUISkin Points;
	public GUISkin Stats;
	public GUISkin Level;
	public GUISkin Ability;
	public GUISkin AbilitySelected;
	public GUISkin AbilityDescription;
	public GUISkin LevelUpButton;
	public GUISkin Instructions;
	
	public GUISkin DoneButton;
	
	int iXPBarWidth;
	
	/// <summary>
	/// Channels given on a 0 to 255 scale and divided by 255, giving an opaque dark grey of about
	/// 0.157.
	/// </summary>
	Color GreyColor = new Color(40, 40, 40, 255) / 255;
	/// <summary>
	/// hover holds GUI.tooltip from the latest OnGUI pass; lasthover is the value HoverWatcher last
	/// acted on, so it reacts only to changes.
	/// </summary>
	string lasthover = "";
	string hover = "";
	string MainDescript;
	string StrongDescript;
	string UltraDescript;
	
	/// <summary>
	/// At most one is set at a time; they select which ability row DrawLevelUpGUI and
	/// DrawPurchasedCircles highlight.
	/// </summary>
	bool bHoverMain = false;
	bool bHoverStrong = false;
	bool bHoverUltra = false;
	
	
    /// <summary>
    /// Control names for arrow keys on the Upgrades screen; slot 0 is "!", the offscreen dummy
    /// button meaning no keyboard selection, and cycling never returns to it.
    /// </summary>
    private List<string> KeyboardMatrix = new List<string>();
    private string[] KeyboardLevelMatrix = new string[] { "!", "Main", "Strong", "Ultra" };
    private int iKeyboardIndex = 0;
    private int iKeyboardLevelIndex = 0;
    /// <summary>
    /// Focused by OnGUI on every pass; "!" means nothing is keyboard-selected and the mouse branch
    /// of HoverWatcher applies.
    /// </summary>
    private string sObjectToHighlight = "!";
    private string sLastObjectHighlighted = "!";
    /// <summary>
    /// Rebuilt on each OnGUI pass with the clickable areas just drawn, then handed to HoverChecker.
    /// </summary>
    private List<Rect> HoverRectangles = new List<Rect>();
    public AudioClip AbilityLevelClip;


	/// <summary>
	/// The WorldManager object must exist under that name, since its component is read without a
	/// check.
	/// </summary>
	void Start () 
	{
		myTransform = transform;
		
		var WM = GameObject.Find ("WorldManager");
		WorldManagerScript = WM.GetComponent<WorldManager>();
		
		WorldColor = MiscValues.GetWorldColor();
		// Averages the world colour with two whites to lighten it, e.g. pure red (1,0,0) becomes
		// (1, 0.667, 0.667) with alpha staying 1.
		WorldColorLight = (WorldColor + Color.white + Color.white) / 3;
		
		PlatState = PlatStates.Idle;
		renderer.enabled = false;
		
		// Removed again in OnDestroy so the static events stop calling into a destroyed component.
		EventHandler.GamePaused += GamePaused;
        EventHandler.MouseUnlocked += MouseUnlocked;
	}
	void OnDestroy() {
		EventHandler.GamePaused -= GamePaused;
		EventHandler.MouseUnlocked -= MouseUnlocked;
	}
	/// <summary>
	/// Disabling the component stops both Update and OnGUI, so the fountain screens vanish while
	/// paused.
	/// </summary>
	void GamePaused(bool bPaused) {
		if (bPaused) {
			enabled = false;
		}
		else {
			enabled = true;
		}
	}//GamePaused
	
	void Update ()
	{
		if (PlatState == PlatStates.OnDeck)
		{
			WatchPosition();
		}
		else if (PlatState == PlatStates.Active)
		{
			if (!MiscValues.IsTouchMode())
			{
				HoverWatcher();
                KeyboardWatcher();
			}
		}
	}//Update
	/// <summary>
	/// Reads Event.current, so it only works inside OnGUI; it is true only on the pass that carries
	/// a KeyDown for that key.
	/// </summary>
	bool TestKeyPress(KeyCode Key)
	{
		if (Event.current.type == EventType.KeyDown && Event.current.keyCode  == Key)
		{
			return true;
		}
		return false;
	}//TestKeyPress
	/// <summary>
	/// Uses frame-based Input polling from Update, unlike the Return checks, which happen inside
	/// OnGUI.
	/// </summary>
	void KeyboardWatcher()
	{
		if (GUIState == GUIStates.Upgrades)
		{
			if (Input.GetKeyDown(KeyCode.LeftArrow))
			{
				CycleSelection("left");
			}
			if (Input.GetKeyDown(KeyCode.RightArrow))
			{
				CycleSelection("right");
			}
		}
		else if (GUIState == GUIStates.LevelUp)
		{
			if (Input.GetKeyDown(KeyCode.UpArrow))
			{
				CycleLevelSelection("up");
			}
			if (Input.GetKeyDown(KeyCode.DownArrow))
			{
				CycleLevelSelection("down");
			}
		}
	}
	/// <summary>
	/// Wraps within slots 1 to Count-1. With three heroes (Count 4), left from 1 gives 0 and wraps
	/// to 3, and right from 3 gives 4 and wraps to 1. The Upgrades screen is only shown when at
	/// least one hero is listed.
	/// </summary>
	void CycleSelection(string sDirection)
	{
        Screen.lockCursor = true;
        EventHandler.TriggerPlayMouseDownSound(null, 1f, 0.1f);
        if (sDirection == "left") { iKeyboardIndex--; }
		if (sDirection == "right") { iKeyboardIndex++; }
		
        if (iKeyboardIndex < 1) 
        {
            iKeyboardIndex = KeyboardMatrix.Count - 1;
        }
        else if (iKeyboardIndex >= KeyboardMatrix.Count)
        {
            iKeyboardIndex = 1;
        }
        sObjectToHighlight = KeyboardMatrix[iKeyboardIndex];
	}//CycleSelection
	
    /// <summary>
    /// Cycles the three ability rows in slots 1 to 3: up from 0 or 1 wraps to 3 (Ultra), down from
    /// 3 wraps to 1 (Main).
    /// </summary>
    void CycleLevelSelection(string sDirection)
    {
        Screen.lockCursor = true;
        EventHandler.TriggerPlayMouseDownSound(null, 1f, 0.1f);
        if (sDirection == "down") { iKeyboardLevelIndex++; }
        if (sDirection == "up") { iKeyboardLevelIndex--; }

        if (iKeyboardLevelIndex < 1)
        {
            iKeyboardLevelIndex = KeyboardLevelMatrix.Length - 1;
        }
        else if (iKeyboardLevelIndex >= KeyboardLevelMatrix.Length)
        {
            iKeyboardLevelIndex = 1;
        }
        sObjectToHighlight = KeyboardLevelMatrix[iKeyboardLevelIndex];
    }//CycleLevelSelection
    /// <summary>
    /// Drops any keyboard selection so the mouse branch of HoverWatcher takes over, and hides any
    /// open hero card.
    /// </summary>
    void MouseUnlocked()
    {
        sObjectToHighlight = "!";
        sLastObjectHighlighted = "!";
        EventHandler.TriggerHideHeroCard();
    }//MouseUnlocked
	
	void StartOnDeck()
	{
		PlatState = PlatStates.OnDeck;
	}//StartOnDeck
	
	/// <summary>
	/// WatchPosition only calls this once x is below fFountainPosition, so the value passed is a
	/// positive overshoot, e.g. x 5.8 gives 0.2. Healing happens before the hero scan.
	/// </summary>
	void StartActive()
	{
		PlatState = PlatStates.Active;
		
		GameManager.StartFountain();
		WorldManagerScript.DeActivateScrolling(fFountainPosition - myTransform.position.x);
		
		GUIState = GUIStates.Main;
		
		foreach(HeroTemplate Hero in PartyManager.GetPartyList())
		{
			PartyManager.HealHero(100, Hero.iPartyID, true, true, false);
		}//foreach
		
		GetHeroesForUpgrade();
	}//StartActive
	void GetHeroesForUpgrade()
	{
		// Runs again after each Done on the LevelUp screen, so heroes who spent all points drop
		// out and the later heroes' indices shift down.
		PartyList = PartyManager.GetPartyList();
		HeroesForLevel.Clear();
		foreach(HeroTemplate Hero in PartyList)
		{
			// Example: level 3 with abilities 1, 1 and 0 sums to 2 and is listed; level 2 with the
			// same abilities is not.
			if (Hero.iLevel > Hero.iMainAttackLevel + Hero.iStrongAttackLevel + Hero.iUltraAttackLevel)
			{
				HeroesForLevel.Add(Hero);
			}
		}//foreach
        // The matrix is rebuilt with the hero list so each "HeroN" name keeps pointing at
        // HeroesForLevel[N].
        KeyboardMatrix.Clear();
        KeyboardMatrix.Add("!");
        for (int iCounter = 0; iCounter < HeroesForLevel.Count; iCounter++)
        {
            KeyboardMatrix.Add("Hero" + iCounter);
        }
        iKeyboardIndex = 0;
        iKeyboardLevelIndex = 0;
        sObjectToHighlight = "!";
	}//GetHeroesForUpgrade
	
	/// <summary>
	/// The Ended state stops all Update and OnGUI work and lets Deactivate detach the platform.
	/// </summary>
	void FountainComplete()
	{
		GameManager.StartRunning();
		PlatState = PlatStates.Ended;
	}//FountainComplete
	
	public void Deactivate()
	{
		// Calls made before the fountain has finished are ignored.
		if (PlatState == PlatStates.Ended)
		{
			myTransform.parent = null;
			enabled = false;
		}
	}//Deactivate
	
	public void Queue(StageData sd)
	{
		StartOnDeck();
		myTransform.position = sd.LandMarkTransform.position;
		// Parenting to the landmark makes the platform move with it as the world scrolls.
		myTransform.parent = sd.LandMarkTransform;
	}//Queue
	
	void WatchPosition()
	{
		// Fires only once, because StartActive moves the state out of OnDeck.
		if (myTransform.position.x < fFountainPosition)
		{
			StartActive();
		}
	}//WatchPosition
	
	/// <summary>
	/// With a keyboard selection, acts only when it changes: a hero name shows that hero's card,
	/// and a row name highlights the row while points remain. Otherwise it follows the mouse
	/// tooltip. Both branches handle hero indices 0 to 2.
	/// </summary>
	void HoverWatcher()
	{
        if (sObjectToHighlight != "!")
        {
            if (sLastObjectHighlighted != sObjectToHighlight)
            {
                if (sObjectToHighlight == "Hero0")
                {
                    EventHandler.TriggerShowHeroCard(PartyManager.GetPartyMemberData(HeroesForLevel[0].iPartyID), 140, false, true);
                }
                else if (sObjectToHighlight == "Hero1")
                {
                    EventHandler.TriggerShowHeroCard(PartyManager.GetPartyMemberData(HeroesForLevel[1].iPartyID), 140, false, true);
                }
                else if (sObjectToHighlight == "Hero2")
                {
                    EventHandler.TriggerShowHeroCard(PartyManager.GetPartyMemberData(HeroesForLevel[2].iPartyID), 140, false, true);
                }
                else if (sObjectToHighlight == "Main" && iPoints > 0)
                {
                    bHoverMain = true;
                    bHoverStrong = false;
                    bHoverUltra = false;
                }
                else if (sObjectToHighlight == "Strong" && iPoints > 0)
                {
                    bHoverMain = false;
                    bHoverStrong = true;
                    bHoverUltra = false;
                }
                else if (sObjectToHighlight == "Ultra" && iPoints > 0)
                {
                    bHoverMain = false;
                    bHoverStrong = false;
                    bHoverUltra = true;
                }
                sLastObjectHighlighted = sObjectToHighlight;
            }
        }
        else
        {
            // An unchanged tooltip needs no work.
            if (lasthover == hover)
            {

                return;
            }
            else if (hover.Length == 0)
            {
                lasthover = hover;
                EventHandler.TriggerHideHeroCard();
                bHoverMain = false;
                bHoverStrong = false;
                bHoverUltra = false;
            }
            else
            {
                lasthover = hover;

                // The hero tooltips end in the party ID, not the list index, so the number goes
                // straight to GetPartyMemberData.
                switch (hover)
                {
                    case "SHOWHEROCARD0":
                        EventHandler.TriggerShowHeroCard(PartyManager.GetPartyMemberData(0), 140, false, true);
                        break;
                    case "SHOWHEROCARD1":
                        EventHandler.TriggerShowHeroCard(PartyManager.GetPartyMemberData(1), 140, false, true);
                        break;
                    case "SHOWHEROCARD2":
                        EventHandler.TriggerShowHeroCard(PartyManager.GetPartyMemberData(2), 140, false, true);
                        break;
                    case "HoverMain":
                        bHoverMain = true;
                        bHoverStrong = false;
                        bHoverUltra = false;
                        break;
                    case "HoverStrong":
                        bHoverMain = false;
                        bHoverStrong = true;
                        bHoverUltra = false;
                        break;
                    case "HoverUltra":
                        bHoverMain = false;
                        bHoverStrong = false;
                        bHoverUltra = true;
                        break;
                    default:
                        break;
                }//switch
            }//else
        }//else
	}//HoverWatcher
	
	/// <summary>
	/// Recomputes the hero's derived display data; for example, level 5 with abilities 2, 1 and 0
	/// gives a skill sum of 3 and 2 points left.
	/// </summary>
	void UpdateLevelUpHero(HeroTemplate Hero)
	{
		LevelUpHero = Hero;
		iSkillSum = Hero.iMainAttackLevel + Hero.iStrongAttackLevel + Hero.iUltraAttackLevel;
		iPoints = Hero.iLevel - iSkillSum;
		
		iXPBarWidth = HeroLibrary.CalculateXPBarWidth(Hero.iXP, 28);
		
		MainDescript = HeroLibrary.GetLevelUpAbilityDescription(LevelUpHero, LevelUpHero.MainAttackDescription);
		StrongDescript = HeroLibrary.GetLevelUpAbilityDescription(LevelUpHero, LevelUpHero.StrongAttackDescription);
		UltraDescript = HeroLibrary.GetLevelUpAbilityDescription(LevelUpHero, LevelUpHero.UltraAttackDescription);
	}//UpdateLevelUpHero
	
	void OnGUI()
	{
		if (PlatState == PlatStates.Active)
		{
            // Cleared before drawing because each draw method adds the rectangles of the buttons
            // it has just drawn.
            HoverRectangles.Clear();
            if (GUIState == GUIStates.Main)
            {
                DrawMainGUI();
            }
            else if (GUIState == GUIStates.Upgrades)
            {
                DrawUpgradeGUI();
            }
            else if (GUIState == GUIStates.LevelUp)
            {
                DrawLevelUpGUI();
            }
            else
            {
                DrawFinishedGUI();
            }

            // Read after drawing, because GUI.tooltip reflects the controls drawn in this pass.
            hover = GUI.tooltip;
            HoverChecker.AudioHoverChecker(HoverRectangles);
            GUI.FocusControl(sObjectToHighlight);

            // The dummy control named "!" sits offscreen at (-10,-10) so that focusing "!" lands
            // on a real control that nothing can see.
            GUI.SetNextControlName("!");
            GUI.Button(new Rect(-10, -10, 1, 1), " ");
		}
	}//OnGUI
	
	void DrawMainGUI()
	{
		GUI.color = WorldColor;
		GUI.DrawTexture(new Rect(0, Screen.height / 2 + 16, Screen.width, 62), LightGreyBar);

		GUI.color = WorldColor;
		GUI.DrawTexture(new Rect(Screen.width / 2 - 150, Screen.height - 15, 300, 1), LightGreyBar);
		GUI.DrawTexture(new Rect(Screen.width / 2 - 17, Screen.height - 22, 35, 15), BarDetail);
		
		GUI.DrawTexture(new Rect(Screen.width / 2 - 150, Screen.height - 220, 300, 1), LightGreyBar);
		GUI.DrawTexture(new Rect(Screen.width / 2 - 17, Screen.height - 227, 35, 15), BarDetail);
		
		GUI.color = GreyColor;
		GUI.skin = MainTitle;
		GUI.Label(new Rect(Screen.width / 2 - 175, Screen.height / 2 + 20, 350, 200), "The Fountain");
		

		GUI.skin = MainSubtitle;
		GUI.color = WorldColorLight;
		GUI.Label(new Rect(Screen.width / 2 - 200, Screen.height / 2 + 170, 400, 200), "Your Party is Healed");
		
		GUI.color = Color.white;
		GUI.skin = GreatButton;
		// Return or G also works here. Heroes with points lead to the Upgrades screen; with none,
		// the fountain finishes at once.
		if (GUI.Button(new Rect(Screen.width / 2 - 64, Screen.height - 100, 128, 64), "Great") || TestKeyPress(KeyCode.Return) || TestKeyPress(KeyCode.G))
		{
			if (HeroesForLevel.Count > 0)
			{
				GUIState = GUIStates.Upgrades;
			}
			else
			{
				FountainComplete();
			}
			EventHandler.TriggerPlayMouseDownSound(null, 1f, 0.1f);
		}//Button
        HoverRectangles.Add(new Rect(Screen.width / 2 - 64, Screen.height - 100, 128, 64));
	}//DrawMainGUI
	void DrawUpgradeGUI()
	{
		GUI.color = WorldColor;
		GUI.DrawTexture(new Rect(0, Screen.height / 2 + 16, Screen.width, 62), LightGreyBar);
		
		GUI.color = WorldColorLight;
		GUI.DrawTexture(new Rect(-175, Screen.height / 2 + 110, Screen.width / 2, 1), LightGreyBar);
		GUI.DrawTexture(new Rect(Screen.width / 2 + 175, Screen.height / 2 + 110, Screen.width / 2, 1), LightGreyBar);
        
		GUI.DrawTexture(new Rect(0, Screen.height - 15, Screen.width, 1), LightGreyBar);
		GUI.DrawTexture(new Rect(Screen.width / 2 - 17, Screen.height - 22, 35, 15), BarDetail);
		
		GUI.color = GreyColor;
		GUI.skin = UpgradesTitle;
		GUI.Label(new Rect(Screen.width / 2 - 225, Screen.height / 2 + 20, 450, 200), "Upgrades Available");

		GUI.color = WorldColorLight;
		GUI.skin = UpgradesSubtitle;
		GUI.Label(new Rect(Screen.width / 2 - 175, Screen.height / 2 + 100, 350, 200), "Click a hero to upgrade their skills");
		
		
        GUI.skin = HeroPortrait;
        for (int iCounter = 0; iCounter < HeroesForLevel.Count; iCounter++)
        {
            // Centres the row of 96-pixel portraits: three heroes get offsets -96, 0 and 96, and
            // two get -48 and 48.
            int iOffset = 48 + 96 * iCounter - 48 * HeroesForLevel.Count;

            // Lightens the already light world colour a second time.
            GUI.color = (WorldColorLight + Color.white + Color.white) / 3;
            Rect pos = new Rect(Screen.width / 2 - 48 + iOffset, Screen.height / 2 + 152, 96, 96);
            GUI.SetNextControlName("Hero" + iCounter);
            // The button is slightly inset from the portrait, which is drawn after it and so
            // appears on top. Return only counts while this hero's name is focused.
            if (GUI.Button(new Rect(pos.x + 12, pos.y + 5, 72, 112), new GUIContent(" ", "SHOWHEROCARD" + HeroesForLevel[iCounter].iPartyID)) || (sObjectToHighlight == "Hero" + iCounter && TestKeyPress(KeyCode.Return)))
            {
                UpdateLevelUpHero(HeroesForLevel[iCounter]);
                GUIState = GUIStates.LevelUp;
                // Clears the keyboard selection so the LevelUp screen starts with no row chosen.
                sObjectToHighlight = "!";
                sLastObjectHighlighted = "!";
                EventHandler.TriggerHideHeroCard();
                EventHandler.TriggerPlayMouseDownSound(null, 1f, 0.1f);
            }//if
            HoverRectangles.Add(new Rect(pos.x + 12, pos.y + 5, 72, 112));
            GUI.color = Color.white;
            GUI.DrawTexture(pos, HeroesForLevel[iCounter].HeroTexture, ScaleMode.ScaleAndCrop);
        }//for
	}//DrawUpgradeGUI
	void DrawFinishedGUI()
	{
		GUI.color = WorldColor;
		GUI.DrawTexture(new Rect(0, Screen.height / 2 + 16, Screen.width, 62), LightGreyBar);

		GUI.color = WorldColor;
		GUI.DrawTexture(new Rect(Screen.width / 2 - 150, Screen.height - 15, 300, 1), LightGreyBar);
		GUI.DrawTexture(new Rect(Screen.width / 2 - 17, Screen.height - 22, 35, 15), BarDetail);
		
		GUI.DrawTexture(new Rect(Screen.width / 2 - 150, Screen.height - 220, 300, 1), LightGreyBar);
		GUI.DrawTexture(new Rect(Screen.width / 2 - 17, Screen.height - 227, 35, 15), BarDetail);
		
		GUI.color = GreyColor;
		GUI.skin = MainTitle;
		GUI.Label(new Rect(Screen.width / 2 - 175, Screen.height / 2 + 20, 350, 200), "The Fountain");

		GUI.skin = MainSubtitle;
		GUI.color = WorldColorLight;
		GUI.Label(new Rect(Screen.width / 2 - 200, Screen.height / 2 + 170, 400, 200), "Your party has been upgraded");
		
		GUI.color = Color.white;
		GUI.skin = DoneButton;
		// Return or F also ends the fountain.
		if (GUI.Button(new Rect(Screen.width / 2 - 64, Screen.height - 100, 128, 64), "Fantastic") || TestKeyPress(KeyCode.Return) || TestKeyPress(KeyCode.F))
		{
			FountainComplete();
			EventHandler.TriggerPlayMouseDownSound(null, 1f, 0.1f);
		}//Button
        HoverRectangles.Add(new Rect(Screen.width / 2 - 64, Screen.height - 100, 128, 64));
	}//DrawFinishedGUI
	
	void DrawLevelUpGUI()
	{
		// The 312x404 card is centred horizontally, and every element below is placed relative to
		// its top-left corner.
		int CardX = Screen.width / 2 - 156;
		int y = Screen.height / 2 - 245;
		
		GUI.color = Color.white;
		GUI.DrawTexture(new Rect(CardX, y, 312, 404), LevelUpCard, ScaleMode.ScaleAndCrop);
		
		GUI.color = (LevelUpHero.CardColor + Color.white + Color.white) / 3;
		GUI.DrawTexture(new Rect(CardX, y, 312, 404), HeroLevelColorables, ScaleMode.ScaleAndCrop);

        // The Done button appears only once every point is spent. Done rescans the party and
        // returns to Upgrades while any hero still has points.
        if(iPoints < 1)
        {
        GUI.DrawTexture(new Rect(Screen.width / 2-150, y + 425, 100, 1), LightGreyBar);
		GUI.DrawTexture(new Rect(Screen.width / 2 + 50, y + 425, 100, 1), LightGreyBar);
        
		GUI.color = Color.white;
		GUI.skin = DoneButton;
        if (GUI.Button(new Rect(Screen.width / 2 - 64, y + 405, 128, 48), "Done" ) || TestKeyPress(KeyCode.D) || TestKeyPress(KeyCode.Return))
		{
			GetHeroesForUpgrade();
			
			if (HeroesForLevel.Count > 0)
			{
				GUIState = GUIStates.Upgrades;
			}
			else
			{
				GUIState = GUIStates.Finished;
			}
			EventHandler.TriggerPlayMouseDownSound(null, 1f, 0.1f);
		}//Button
            HoverRectangles.Add(new Rect(Screen.width / 2 - 64, y + 405, 128, 48));
        }

		GUI.color = Color.white;
		GUI.DrawTexture(new Rect(Screen.width / 2 - 48, y - 8, 96, 96),LevelUpHero.HeroTexture,ScaleMode.ScaleAndCrop);
		
		GUI.skin = HeroTitle;
		GUI.color = GreyColor;
		GUI.Label(new Rect(Screen.width/2 - 175, y + 100, 350, 200), LevelUpHero.HeroName);
		
		GUI.skin = Level;
		GUI.color = GreyColor;
		GUI.Label(new Rect(CardX + 16, y + 16, 32, 32), "" + LevelUpHero.iLevel);

		GUI.skin = Stats;
		GUI.color = Color.white;
		GUI.Label(new Rect(CardX + 70, y + 16, 128, 32), "" + (LevelUpHero.iCurrentHP + LevelUpHero.iBonusHP));
		GUI.Label(new Rect(CardX + 70, y + 34, 128, 32), "" + LevelUpHero.iDamage);
		GUI.Label(new Rect(CardX + 70, y + 52, 128, 32), "" + LevelUpHero.iMana);
		
		GUI.color = (LevelUpHero.CardColor + Color.white + Color.white) / 3;
		GUI.DrawTexture(new Rect(CardX + 19, y + 55, iXPBarWidth, 2), XPBar,ScaleMode.StretchToFill);
		
		GUI.skin = Instructions;
		GUI.color = Color.white;
		GUI.Label (new Rect(Screen.width / 2 - 175, y + 146, 350, 200), "Click a Skill to Upgrade");
		
		GUI.skin = Points;
		string sPlural = "";
		// Gives "1 Point" but "0 Points" and "2 Points".
		if (iPoints != 1)
		{
			sPlural = "s";
		}
		GUI.color = Color.white;
		GUI.Label (new Rect(Screen.width / 2 - 175, y + 146, 350, 200), iPoints.ToString() + " Point" + sPlural + " Left");
		
		DrawPurchasedCircles(CardX, y);
		
		GUI.color = (LevelUpHero.CardColor + Color.white + Color.white) / 3;
		GUI.skin = Ability;
		
		if(bHoverMain)
		{
			GUI.color = Color.white;
			GUI.skin = AbilitySelected;
		}
		GUI.Label(new Rect(CardX + 70, y + 205, 300, 100), LevelUpHero.MainAttack);
		GUI.color = (LevelUpHero.CardColor + Color.white + Color.white) / 3;
		GUI.skin = Ability;
		
		// Locked abilities, level 0, are greyed and their names hidden as "-?-" unless
		// highlighted.
		if (bHoverStrong)
		{
			GUI.color = Color.white;
			GUI.skin = AbilitySelected;
		}
		else if (LevelUpHero.iStrongAttackLevel < 1)
		{
			GUI.color = new Color(0.6f, 0.6f, 0.6f, 1f);
		}
		
		if (LevelUpHero.iStrongAttackLevel < 1)
		{
			GUI.Label(new Rect(CardX + 70, y + 271, 300, 100), "-?-");
		}
		else
		{
			GUI.Label(new Rect(CardX + 70, y + 271, 300, 100), LevelUpHero.StrongAttack);
		}
		
		
		GUI.color = (LevelUpHero.CardColor + Color.white + Color.white) / 3;
		GUI.skin = Ability;
		
		if (bHoverUltra)
		{
			GUI.color = Color.white;
			GUI.skin = AbilitySelected;
		}
		else if (LevelUpHero.iUltraAttackLevel < 1)
		{
			GUI.color = new Color(0.6f, 0.6f, 0.6f, 1f);
		}
		
		
		if (LevelUpHero.iUltraAttackLevel < 1)
		{
			GUI.Label(new Rect(CardX + 70, y + 337, 300, 100), "-?-");
		}
		else
		{
			GUI.Label(new Rect(CardX + 70, y + 337, 300, 100), LevelUpHero.UltraAttack);
		}
		
		GUI.skin = AbilityDescription;
		GUI.color = Color.white * 0.9f;
		GUI.Label(new Rect(CardX + 80, y + 225, 200, 100), MainDescript);
		GUI.Label(new Rect(CardX + 80, y + 291, 200, 100), StrongDescript);
		GUI.Label(new Rect(CardX + 80, y + 357, 200, 100), UltraDescript);
		
		
		GUI.skin = Ability;
		GUI.color = LevelUpHero.CardColor;
		
		// Ability buttons exist only while points remain, and each ability stops at level 3.
		// Return counts only for the focused row.
		if (iPoints > 0)
		{
			GUI.skin = LevelUpButton;
			
			GUI.SetNextControlName("Main");
			if (LevelUpHero.iMainAttackLevel < 3)
			{
				if (GUI.Button(new Rect(CardX, y + 208, 312, 45), new GUIContent(" ", "HoverMain")) || (sObjectToHighlight == "Main" && Event.current.type == EventType.KeyDown && Event.current.keyCode == KeyCode.Return))
				{
					LevelUp("MAIN");
                    EventHandler.TriggerPlayMouseDownSound(null, 1f, 0.1f);
				}
			}//if
            // Added even when the ability is capped and no button was drawn.
            HoverRectangles.Add(new Rect(CardX, y + 208, 312, 45));

			GUI.SetNextControlName("Strong");
			if (LevelUpHero.iStrongAttackLevel < 3)
			{
				if (GUI.Button(new Rect(CardX, y + 274, 312, 45), new GUIContent(" ", "HoverStrong")) || (sObjectToHighlight == "Strong" && Event.current.type == EventType.KeyDown && Event.current.keyCode == KeyCode.Return))
				{
					LevelUp("STRONG");
                    EventHandler.TriggerPlayMouseDownSound(null, 1f, 0.1f);
				}
			}//if
            HoverRectangles.Add(new Rect(CardX, y + 274, 312, 45));

			GUI.SetNextControlName("Ultra");
			if (LevelUpHero.iUltraAttackLevel < 3)
			{
				if (GUI.Button(new Rect(CardX, y + 340, 312, 45), new GUIContent(" ", "HoverUltra")) || (sObjectToHighlight == "Ultra" && Event.current.type == EventType.KeyDown && Event.current.keyCode == KeyCode.Return))
				{
					LevelUp("ULTRA");
                    EventHandler.TriggerPlayMouseDownSound(null, 1f, 0.1f);
				}
			}//if
            HoverRectangles.Add(new Rect(CardX, y + 340, 312, 45));
		}
	}//DrawLevelUpGUI
	/// <summary>
	/// Draws one filled circle per ability level, 16 pixels apart, plus a hover circle in the next
	/// slot when the row is highlighted and below 3. For example, Main at level 2 fills CardX+16
	/// and CardX+32 and shows the hover at CardX+48.
	/// </summary>
	void DrawPurchasedCircles(int iCardX, int iCardY)
	{
        GUI.color = (LevelUpHero.CardColor + Color.white + Color.white) / 3; 
		int counter = 0;
		
		while (counter < LevelUpHero.iMainAttackLevel)
		{
			GUI.DrawTexture(new Rect(iCardX + 16 + 16 * counter, iCardY + 207, 16, 16), LevelIndicator);
			counter++;
		}
		if (bHoverMain && counter < 3)
		{
			GUI.DrawTexture(new Rect(iCardX + 16 + 16 * counter, iCardY + 207, 16, 16), LevelIndicatorHover);
		}
		counter = 0;
		while (counter < LevelUpHero.iStrongAttackLevel)
		{
			GUI.DrawTexture(new Rect(iCardX + 16 + 16 * counter, iCardY + 273, 16, 16), LevelIndicator);
			counter++;
		}
		if (bHoverStrong && counter < 3)
		{
			GUI.DrawTexture(new Rect(iCardX + 16 + 16 * counter, iCardY + 273, 16, 16), LevelIndicatorHover);
		}
		counter = 0;
		while (counter < LevelUpHero.iUltraAttackLevel)
		{
			GUI.DrawTexture(new Rect(iCardX + 16 + 16 * counter, iCardY + 339, 16, 16), LevelIndicator);
			counter++;
		}
		if (bHoverUltra && counter < 3)
		{
			GUI.DrawTexture(new Rect(iCardX + 16 + 16 * counter, iCardY + 339, 16, 16), LevelIndicatorHover);
		}
		
	}//DrawPurchasedCircles

	/// <summary>
	/// Applies the upgrade, refreshes party abilities, then fetches the updated hero and recomputes
	/// points and descriptions.
	/// </summary>
	void LevelUp( string sStat)
	{
		PlaySound(AbilityLevelClip, 1f, 0f);
		HeroLibrary.LevelUpAbility(sStat, LevelUpHero);
		PartyManager.UpdatePartyAbilities();
		LevelUpHero = HeroLibrary.GetUpdatedHeroAbilities(LevelUpHero);

		UpdateLevelUpHero(LevelUpHero);
		
		// With no points left the ability buttons disappear, so their highlights and keyboard
		// selection are cleared.
		if(iPoints <= 0)
		{
            sObjectToHighlight = "!";
            sLastObjectHighlighted = "!";
            bHoverMain = false;
			bHoverStrong = false;
			bHoverUltra = false;
		}
	}//LevelUp
    /// <summary>
    /// Volume follows the saved audio volume times the modifier. Pitch resets to 1 and is
    /// randomised within plus or minus fPitch only when fPitch is nonzero, e.g. 0.1 gives 0.9 to
    /// 1.1; LevelUp passes 0.
    /// </summary>
    void PlaySound(AudioClip Clip, float fVolumeModifier, float fPitch)
    {
        GetComponent<AudioSource>().volume = SaveData.fAudioVolume * fVolumeModifier;
		GetComponent<AudioSource>().pitch = 1f;
		
		if (fPitch != 0)
			GetComponent<AudioSource>().pitch = Random.Range(1f - fPitch, 1f + fPitch);
        GetComponent<AudioSource>().PlayOneShot(Clip);
    }//PlaySound

}//FountainPlatform
