/*
 * Runs a blacksmith stop that the world scrolls toward, where the party can browse three random
 * items, buy one and give it to a hero as a buff. Queue parents the platform to a landmark and
 * marks it on deck, then Update waits until it passes its home X, and StartReady stops scrolling,
 * stocks the shop and snapshots the party and gold. OnGUI draws the Main, Shop or UseLoot screen
 * based on GUIState, and mouse tooltips, arrow keys and touch input all feed the same selection
 * fields. The purchase is settled in UseLoot, and StopBlacksmith hands control back to the running
 * game.
 */
using UnityEngine;
using System.Collections.Generic;
public class BlacksmithPlatform : MonoBehaviour
{
    private enum PlatStates { Idle, OnDeck, Active, Ended }
	private enum GUIStates { Main, Shop, UseLoot }

	private WorldManager WorldManagerScript;
	private Transform myTransform;
	/// <summary>
	/// The platform is considered arrived once its X drops below this value; StartReady also uses
	/// it to measure the overshoot passed to DeActivateScrolling.
	/// </summary>
	private float fBlacksmithHomePosition = 6; //X position for stopped state

	private PlatStates PlatState;
	private LootTemplate[] ShopItems;
	private int iPartyGold;

	private List<HeroTemplate> PartyMembers = new List<HeroTemplate>();
	private LootTemplate ActiveLoot;
	/// <summary>
	/// Index into ShopItems of the selected slot, or -1 when nothing is selected, so no slot gets
	/// the highlight texture.
	/// </summary>
	private int ActiveID;
	private string ActiveLootDescription;

	public GUISkin MainText, SubMenuText, EnterButton, SkipButton, CancelButton;
	public GUISkin HeroPortrait, GoldText, LootButton, LootTitle, LootDetails, BuyButton, BuyButtonLocked;
	public GUISkin DoneButton, ShopCategories;
	public Texture LootBackground, GoldBackground, InfoPanel, LootHighlight, LootTooExpensive;
	public Texture BarDetail, DetailBarLong;
	private Color WorldColor, WorldColorLight;
	private Color GoldTextColor = new Color(242, 173, 64, 255) / 255;
	private Color GreyColor = new Color(40, 40, 40, 255)/255;

	private GUIStates GUIState;

	/// <summary>
	/// Mouse hover is detected by comparing the tooltip captured in OnGUI (hover) against the one
	/// already handled (lasthover), so each change is acted on once.
	/// </summary>
	private string lasthover = string.Empty;
	private string hover = string.Empty;

	/// <summary>
	/// True while the mouse is over a hero portrait; EquipLootScreen then skips the loot title and
	/// icon.
	/// </summary>
	private bool bHideGUIText;

	//For keyboard selection
	private string[] KeyboardMatrix = new string[4] { "!", "Shop0", "Shop1", "Shop2" };
	/// <summary>
	/// Slot 0 ("!") is the off-screen dummy control drawn at the end of OnGUI, and slots 1 to 3
	/// stand for shop buttons 0 to 2, so the shop index is always this index minus one.
	/// </summary>
	private int iKeyboardIndexX;
	/// <summary>
	/// Rebuilt in StartReady as "!" followed by "Hero0".."HeroN", matching the control names given
	/// to the portrait buttons.
	/// </summary>
	private List<string> KeyboardPartyMatrix = new List<string>();
	private int iKeyboardPartyIndex;
	private string sObjectToHighlight = "!";
	private string sLastObjectHighlighted = "!";

	public AudioClip PurchaseAudio;

	/// <summary>
	/// Rebuilt on every OnGUI pass from the rectangles of interactive controls and handed to
	/// HoverChecker for hover sounds.
	/// </summary>
	private List<Rect> HoverRectangles = new List<Rect>();

	/// <summary>
	/// Touch mode confirms equipping on a separate hero card screen, and these two fields hold that
	/// screen's state and the chosen party index.
	/// </summary>
	private bool bDrawingHeroCardScreen;
	private int iActiveTouchHero;

	public GUISkin TouchAcceptSkin, TouchDenySkin;

	private void Start()
	{
		myTransform = transform;
		GameObject WM = GameObject.Find("WorldManager");
		WorldManagerScript = WM.GetComponent<WorldManager>();

		PlatState = PlatStates.Idle;
		WorldColor = MiscValues.GetWorldColor();
		// Averages the world colour with white twice, giving a tint that is two thirds white.
		WorldColorLight = (WorldColor + Color.white + Color.white)/3;
		renderer.enabled = false;

		// These static subscriptions are removed in OnDestroy so destroyed platforms don't keep
		// receiving events.
		EventHandler.GamePaused += GamePaused;
		EventHandler.MouseUnlocked += MouseUnlocked;
	}

	private void OnDestroy()
	{
		EventHandler.GamePaused -= GamePaused;
		EventHandler.MouseUnlocked -= MouseUnlocked;
	}

	private void GamePaused(bool bPaused)
	{
		// Disabling the component stops both Update and OnGUI, so the shop freezes while paused.
		if (bPaused) { enabled = false; }
		else { enabled = true; }
	}

	private void Update()
	{
		if (PlatState == PlatStates.OnDeck)
		{
			WatchPosition();
		}
		else if (PlatState == PlatStates.Active)
		{
			if (!MiscValues.IsTouchMode())
			{
				KeyboardWatcher();
				HoverWatcher();
			}
		}
	}

	private bool TestKeyPress(KeyCode Key)
	{
		// Reads Event.current, so it is only meaningful inside OnGUI; it returns true only during
		// the KeyDown event of an OnGUI pass, not for Layout or Repaint passes.
		if (Event.current.type == EventType.KeyDown && Event.current.keyCode == Key)
		{
			return true;
		}
		return false;
	}

	private void KeyboardWatcher()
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

	private void CycleSelection(string sDirection)
	{
		// Arrow-key navigation locks the cursor; MouseUnlocked later resets the highlight to "!"
		// when the mouse is freed.
		Screen.lockCursor = true; //Just in case it's off
		if (GUIState == GUIStates.Shop)
		{
			CycleShopSelection(sDirection);
		}
		else if (GUIState == GUIStates.UseLoot)
		{
			CyclePartySelection(sDirection);
		}
	}

	private void CycleShopSelection(string sDirection)
	{
		EventHandler.TriggerPlayMouseDownSound(null, 1f, 0.1f);
		if (sDirection == "left")
		{
			iKeyboardIndexX--;
		}
		if (sDirection == "right")
		{
			iKeyboardIndexX++;
		}

		//Put the index in range
		if (iKeyboardIndexX < 1)
		{
			iKeyboardIndexX = KeyboardMatrix.Length - 1;
		}
		else if (iKeyboardIndexX >= KeyboardMatrix.Length)
		{
			iKeyboardIndexX = 1;
		}
		
		sObjectToHighlight = KeyboardMatrix[iKeyboardIndexX];
		// Arrow selection picks the item right away, unlike the mouse, which needs a click.
		UpdateActiveLoot(iKeyboardIndexX-1);
	}

	private void CyclePartySelection(string sDirection)
	{
		EventHandler.TriggerPlayMouseDownSound(null, 1f, 0.1f);
		if (sDirection == "left")
		{
			iKeyboardPartyIndex--;
		}
		if (sDirection == "right")
		{
			iKeyboardPartyIndex++;
		}

		//Put the index in range
		if (iKeyboardPartyIndex >= KeyboardPartyMatrix.Count)
		{
			iKeyboardPartyIndex = 1;
		}
		else if (iKeyboardPartyIndex < 1)
		{
			iKeyboardPartyIndex = KeyboardPartyMatrix.Count - 1;
		}

		sObjectToHighlight = KeyboardPartyMatrix[iKeyboardPartyIndex];
	}

	private void UpdateActiveLoot(int ID)
	{
		// Mirrors the click handler in DrawShopButton so keyboard and mouse selection leave
		// identical state.
		ActiveLoot = ShopItems[ID];
		ActiveID = ID;
		ActiveLootDescription = LootLibrary.GetLootDescription(ActiveLoot);
	}

	private void MouseUnlocked() { sObjectToHighlight = "!"; }

	#region Queue/Start/Stop
	//Called when the platform is queued
	private void StartOnDeck()
	{
		PlatState = PlatStates.OnDeck;
		GUIState = GUIStates.Main;
	}

	//Called when the platform reaches its position
	private void StartReady()
	{
		PlatState = PlatStates.Active;
		GameManager.StartBlacksmith();
		// WatchPosition only calls this once X is below the home position, so the argument is the
		// positive overshoot, e.g. X = 5.8 gives 0.2.
		WorldManagerScript.DeActivateScrolling(fBlacksmithHomePosition - myTransform.position.x);

		//Update Stock
		ShopItems = LootLibrary.GetThreeRandomLoots();

		//Record Party Info
		PartyMembers.Clear();
		PartyMembers = PartyManager.GetPartyList();

		KeyboardPartyMatrix.Clear();
		KeyboardPartyMatrix.Add("!");
		for (int i = 0; i < PartyMembers.Count; i++)
		{
			KeyboardPartyMatrix.Add("Hero"+i);
		}

		//Set up keyboard selections
		iKeyboardPartyIndex = 0;
		iKeyboardIndexX = 0;
		sObjectToHighlight = "!";
		ActiveID = -1;

		//Update Gold
		UpdateShop();
	}

	//Called when the player passes or is done shopping
	private void StopBlacksmith()
	{
		ActiveLoot = default(LootTemplate);
		GameManager.StartRunning();
        PlatState = PlatStates.Ended;
	}

	public void Deactivate()
	{
		// Ignored until the player has passed or finished shopping; after that the platform
		// detaches from the landmark and stops updating.
		if (PlatState != PlatStates.Ended) { return; }
		myTransform.parent = null;
		enabled = false;
	}

	private void HoverWatcher()
	{
		
		// A keyboard highlight takes priority over mouse hover; the card is only re-shown when the
		// highlighted name changes.
		if (sObjectToHighlight != "!")
		{
			if (sLastObjectHighlighted != sObjectToHighlight)
			{
				if (sObjectToHighlight == "Hero0")
				{
					// Heroes are looked up by list position here, while the mouse path below uses
					// the iPartyID embedded in the tooltip.
					EventHandler.TriggerShowHeroCard(PartyManager.GetPartyMemberData(PartyMembers[0].iPartyID), 78, false, true);
				}
				else if (sObjectToHighlight == "Hero1")
				{
					EventHandler.TriggerShowHeroCard(PartyManager.GetPartyMemberData(PartyMembers[1].iPartyID), 78, false, true);
				}
				else if (sObjectToHighlight == "Hero2")
				{
					EventHandler.TriggerShowHeroCard(PartyManager.GetPartyMemberData(PartyMembers[2].iPartyID), 78, false, true);
				}

				sLastObjectHighlighted = sObjectToHighlight;
			}
			
		}

		else 
		{
			if (lasthover == hover) { return; }
			// An empty tooltip means the mouse left every portrait, so the card is hidden and the
			// loot text shown again.
			if (hover.Length == 0)
			{
				//Mouse has left element
				lasthover = hover;
				EventHandler.TriggerHideHeroCard();
				bHideGUIText = false;
			}
			else
			{
				//Mouse has hovered over an element
				lasthover = hover;
				bHideGUIText = true;
				// Only the hero portraits in EquipLootScreen set these tooltips; the number is the
				// hero's iPartyID.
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
	#endregion

	//Called immediately after the cave platform that triggers it is instanced
	public void Queue(StageData sd)
	{
		StartOnDeck();
		// Parenting to the landmark lets the platform scroll with the stage until WatchPosition
		// sees it reach home.
		myTransform.position = sd.LandMarkTransform.position;
		myTransform.parent = sd.LandMarkTransform;
	}

	//Called each frame while the platform is on deck
	private void WatchPosition()
	{
		if (myTransform.position.x < fBlacksmithHomePosition) {	StartReady(); }
	}

	//Refreshes the party's gold
	private void UpdateShop()
	{
		iPartyGold = PartyInventoryManager.GetPartyGold();
	}

	#region GUI Function
	private void OnGUI()
	{
		if (PlatState == PlatStates.Active)
		{
			// Cleared first because the draw methods below append their rectangles on every pass.
			HoverRectangles.Clear();
			if (GUIState == GUIStates.Main)
			{
				DrawMainGUI();
			}
			else if (GUIState == GUIStates.Shop)
			{
				DrawShopGUI();
			}
			else if (GUIState == GUIStates.UseLoot)
			{
				EquipLootScreen();
			}
			hover = GUI.tooltip;
			HoverChecker.AudioHoverChecker(HoverRectangles);
			// Focus goes to the control whose name matches sObjectToHighlight, which is how
			// arrow-key selection is shown; the 1x1 button at (-10,-10) named "!" gives "no
			// selection" an invisible target.
			GUI.FocusControl(sObjectToHighlight);
			GUI.SetNextControlName("!");
			GUI.Button(new Rect(-10, -10, 1, 1), " ");
		}

	}

	private void DrawMainGUI()
	{
		//Draw Header
		GUI.color = WorldColor;
		GUI.DrawTexture(new Rect(0, Screen.height / 2 + 16, Screen.width, 62), InfoPanel);
		//Draw Footer
		GUI.color = WorldColor;
		GUI.DrawTexture(new Rect(0, Screen.height - 28, Screen.width, 1), InfoPanel);
		GUI.DrawTexture(new Rect(Screen.width / 2 - 17, Screen.height - 35, 35, 15), BarDetail);
		GUI.color = GreyColor;
		GUI.skin = MainText;
		GUI.Label(new Rect(0, Screen.height/2 + 20, Screen.width, 200), "The Blacksmith");

		GUI.skin = EnterButton;
		GUI.color = Color.white;
		// B, Return and S act on the same KeyDown as the button click; the state change applies
		// from the next OnGUI pass.
		if (GUI.Button(new Rect(Screen.width / 2 - 128, Screen.height - 190, 256, 42), "Browse his Stock") || TestKeyPress(KeyCode.B) || TestKeyPress(KeyCode.Return) || TestKeyPress(KeyCode.S))
		{
			EventHandler.TriggerSetCameraPreset("PotionShop");
			GUIState = GUIStates.Shop;
			EventHandler.TriggerPlayMouseDownSound(null, 1f, 0.1f);
		}
		HoverRectangles.Add(new Rect(Screen.width / 2 - 128, Screen.height - 190, 256, 42));

		GUI.skin = SkipButton;
		if (GUI.Button(new Rect(Screen.width / 2 - 56, Screen.height - 110, 112, 32), "Pass") || TestKeyPress(KeyCode.P))
		{
			StopBlacksmith();
			EventHandler.TriggerPlayMouseDownSound(null, 1f, 0.1f);
		}
		HoverRectangles.Add(new Rect(Screen.width / 2 - 56, Screen.height - 110, 112, 32));
	}

	private void DrawShopGUI()
	{
		//Gold Line
		GUI.color = WorldColor;
		GUI.DrawTexture(new Rect(Screen.width / 2 - 192, Screen.height - 28, 128, 1), InfoPanel);
		GUI.DrawTexture(new Rect(Screen.width / 2 + 64, Screen.height - 28, 128, 1), InfoPanel);
		GUI.skin = GoldText;
		GUI.color = WorldColor;
		GUI.DrawTexture(new Rect(Screen.width / 2 + 64, Screen.height / 2 - 36, 48, 1), InfoPanel);
		GUI.DrawTexture(new Rect(Screen.width / 2 - 112, Screen.height / 2 - 36, 48, 1), InfoPanel);
		GUI.color = GoldTextColor;
		GUI.Label(new Rect(Screen.width/2 - 200, Screen.height/2 - 54, 400, 28), iPartyGold.ToString()+" Gold");

		//Bottons
		GUI.color = Color.white;
		// Three 42-pixel slots centred at -96, 0 and +96 pixels from the screen centre, named
		// "Shop0".."Shop2" for keyboard focus.
		DrawShopButton(new Rect(Screen.width / 2 - 96 - 21, Screen.height / 2 + 10, 42, 42), 0, "Shop0");
		DrawShopButton(new Rect(Screen.width / 2 - 21, Screen.height / 2 + 10, 42, 42), 1, "Shop1");
		DrawShopButton(new Rect(Screen.width / 2 + 96 - 21, Screen.height / 2 + 10, 42, 42), 2, "Shop2");

		GUI.color = new Color(60, 60, 60, 255) / 255;
		GUI.DrawTexture(new Rect(Screen.width / 2 - 192, Screen.height / 2 + 105, 384, 112), InfoPanel);

		// ActiveLoot is reset to default(LootTemplate) when leaving or after a purchase, so the
		// details panel appears only once an item with a texture is selected.
		if ((ActiveLoot.LootTexture) != null)
		{
			DrawPurchaseScreen();
		}
		GUI.color = Color.white;
		GUI.skin = DoneButton;
		if (GUI.Button(new Rect(Screen.width/2 - 48, Screen.height - 40, 96, 32), "Done") || TestKeyPress(KeyCode.D))
		{
			StopBlacksmith();
			EventHandler.TriggerPlayMouseDownSound(null, 1f, 0.1f);
		}
		HoverRectangles.Add(new Rect(Screen.width / 2 - 48, Screen.height - 40, 96, 32));
	}

	private void DrawShopButton(Rect Rectangle, int ID, string sLabel)
	{
		GUI.DrawTexture(Rectangle, LootBackground);
		HoverRectangles.Add(new Rect(Rectangle));

		//Out of Gold Check
		if (iPartyGold < ShopItems[ID].iLootCost)
		{
			GUI.DrawTexture(Rectangle, LootTooExpensive);
		}
		
		//Selection Check
		GUI.color = (WorldColorLight + Color.white)/2;
		if (ActiveID == ID) { GUI.DrawTexture(Rectangle, LootHighlight); }
		GUI.color = Color.white;
		GUI.skin = LootButton;
		GUI.SetNextControlName(sLabel);
		if (GUI.Button(Rectangle, string.Empty))
		{
			ActiveLoot = ShopItems[ID];
			ActiveID = ID;
			ActiveLootDescription = LootLibrary.GetLootDescription(ActiveLoot);
			EventHandler.TriggerPlayMouseDownSound(null, 1f, 0.1f);
			// Syncs the keyboard index to ID + 1 so arrow keys continue from the clicked slot.
			switch(ID)
			{
				case (0):
					iKeyboardIndexX = 1;
					break;
				case (1):
					iKeyboardIndexX = 2;
					break;
				case (2):
					iKeyboardIndexX = 3;
					break;
			}
			

		}

		//Draw Icon
		if ((ShopItems[ID].LootTexture) == null) { return; }
		GUI.DrawTexture(new Rect(Rectangle.x + 5, Rectangle.y + 5, 32, 32), ShopItems[ID].LootTexture);

		//Out of Gold Check
		GUI.color = Color.white;
		if (iPartyGold < ShopItems[ID].iLootCost)
		{
			GUI.DrawTexture(Rectangle, LootTooExpensive);
		}
	}

	private void DrawPurchaseScreen()
	{
		GUI.skin = LootTitle;
		GUI.color = ActiveLoot.LootColor;
		GUI.Label(new Rect(Screen.width/2 - 196, Screen.height/2 + 118, 392, 100), ActiveLoot.LootQualityName + " " + ActiveLoot.LootName);
		GUI.color = WorldColorLight;
		GUI.skin = LootDetails;
		GUI.Label(new Rect(Screen.width/2 - 196, Screen.height/2 + 150, 392, 100), ActiveLootDescription);

		GUI.color = GoldTextColor;
		GUI.Label(new Rect(Screen.width/2 - 196, Screen.height/2 + 180, 392, 100), ActiveLoot.iLootCost + " Gold");

		GUI.color = Color.white;
		GUI.skin = BuyButton;
		//Out of Gold Check
		if (iPartyGold < ActiveLoot.iLootCost)
		{
			GUI.skin = BuyButtonLocked;
			GUI.Button(new Rect(Screen.width / 2 - 48, Screen.height - 96, 96, 32), "Too expensive...");
		}
		else
		{
			if (GUI.Button(new Rect(Screen.width/2 - 48, Screen.height - 96, 96, 32), "Buy") || TestKeyPress(KeyCode.B) || TestKeyPress(KeyCode.Return))
			{
				// Buying only opens hero selection; gold is not deducted until UseLoot, so
				// cancelling there costs nothing.
				sObjectToHighlight = "!";
				GUIState = GUIStates.UseLoot;
				EventHandler.TriggerPlayMouseDownSound(null, 1f, 0.1f);
   			}
			HoverRectangles.Add(new Rect(Screen.width / 2 - 48, Screen.height - 96, 96, 32));
		} 

	}

	private void EquipLootScreen()
	{
		if (bDrawingHeroCardScreen)
		{
			DrawTouchHeroScreen(iActiveTouchHero);
			return;
		}
		//Gold Line
		GUI.color = WorldColor;
		GUI.DrawTexture(new Rect(-75, Screen.height / 2 - 20, Screen.width+150, 45), InfoPanel);

		//Second Line
		GUI.color = WorldColor;
		GUI.DrawTexture(new Rect(-32, Screen.height / 2 + 52, Screen.width / 2, 1), InfoPanel);
		GUI.DrawTexture(new Rect(Screen.width / 2 + 32, Screen.height / 2 + 52, Screen.width / 2, 1), InfoPanel);

		//Top Line
		GUI.DrawTexture(new Rect(-64, Screen.height - 30, Screen.width / 2, 1), InfoPanel);
		GUI.DrawTexture(new Rect(Screen.width / 2 + 64, Screen.height - 30, Screen.width / 2, 1), InfoPanel);

		//Detail bar
		GUI.DrawTexture(new Rect(Screen.width / 2 - 137, Screen.height / 2 + 120, 274, 27), DetailBarLong);

		GUI.color = Color.white;

		if (!bHideGUIText)
		{
			GUI.skin = LootTitle;
			GUI.color = GreyColor;
			GUI.Label(new Rect(Screen.width / 2 - 196, Screen.height / 2 - 10, 392, 100), ActiveLoot.LootQualityName + " " + ActiveLoot.LootName);
			GUI.color = Color.white;
			GUI.DrawTexture(new Rect(Screen.width / 2 - 16, Screen.height / 2 + 38, 32, 32), ActiveLoot.LootTexture);
		}

		GUI.color = Color.white;
		GUI.skin = LootDetails;
		GUI.Label(new Rect(Screen.width / 2 - 196, Screen.height / 2 + 78, 392, 100), ActiveLootDescription);

		GUI.skin = HeroPortrait;
		for (int i = 0; i < PartyMembers.Count; i++)
		{
			// Centres the row of portraits: with a party of 3, i = 0, 1, 2 gives offsets -96, 0
			// and +96; with 2 it gives -48 and +48.
			int XPos = 48 + 96 * i - 48 * PartyManager.GetPartySize();
			GUI.color = (WorldColorLight + Color.white + Color.white) / 3;
			Rect Portrait = new Rect(Screen.width / 2 - 48 + XPos, Screen.height / 2 + 154, 96, 96);
			
			GUI.SetNextControlName("Hero" + i);
			// && binds tighter than ||, so the Return key counts only while this portrait is the
			// keyboard highlight.
			if (GUI.Button(new Rect(Portrait.x + 12, Portrait.y + 5, 72, 112), new GUIContent(" ", "SHOWHEROCARD" + PartyMembers[i].iPartyID)) || sObjectToHighlight == ("Hero" + i) && TestKeyPress(KeyCode.Return))
			{
				// Touch input has no hover to show the hero card, so it opens a confirmation
				// screen instead of equipping immediately.
				if (MiscValues.IsTouchMode())
				{
					bDrawingHeroCardScreen = true;
					iActiveTouchHero = i;
				}
				else
				{

					UseLoot(i);

					GUIState = GUIStates.Shop;
					EventHandler.TriggerHideHeroCard();
					EventHandler.TriggerPlayMouseDownSound(null, 1f, 0.1f);
				}
			}
			HoverRectangles.Add(new Rect(Portrait.x + 12, Portrait.y + 5, 72, 112));
			GUI.color = Color.white;
			GUI.DrawTexture(Portrait, PartyMembers[i].HeroTexture, ScaleMode.ScaleAndCrop);
		}

		GUI.skin = CancelButton;
		if (GUI.Button(new Rect(Screen.width / 2 - 64, Screen.height - 58, 128, 64), "Cancel") || TestKeyPress(KeyCode.C) || TestKeyPress(KeyCode.Backspace))
		{
			GUIState = GUIStates.Shop;
			EventHandler.TriggerPlayMouseDownSound(null, 1f, 0.1f);
			EventHandler.TriggerHideHeroCard();
		}
		HoverRectangles.Add(new Rect(Screen.width / 2 - 64, Screen.height - 58, 128, 64));
	}

	private void DrawTouchHeroScreen(int i)
	{
		// Shows the card on every OnGUI pass while this screen is open, passing the HeroTemplate
		// directly rather than going through GetPartyMemberData.
		EventHandler.TriggerShowHeroCard(PartyMembers[i], 175, false, true);

		GUI.skin = TouchAcceptSkin;
		if (GUI.Button(new Rect(Screen.width / 2 - 100, Screen.height / 2 + 175, 200, 40), "Equip Gear"))
		{
			UseLoot(i);
			GUIState = GUIStates.Shop;
			EventHandler.TriggerHideHeroCard();
			EventHandler.TriggerPlayMouseDownSound(null, 1f, 0.1f);
			bDrawingHeroCardScreen = false;
		}

		GUI.color = WorldColor;
		GUI.skin = TouchDenySkin;
		GUI.color = Color.white;
		if (GUI.Button(new Rect(Screen.width / 2 - 56, Screen.height / 2 + 240, 112, 30), "Cancel") || TestKeyPress(KeyCode.B) || TestKeyPress(KeyCode.Backspace))
		{
			EventHandler.TriggerHideHeroCard();
			GUIState = GUIStates.Shop;
			EventHandler.TriggerPlayMouseDownSound(null, 1f, 0.1f);
			bDrawingHeroCardScreen = false;
		}
		//Top Line
		GUI.DrawTexture(new Rect(Screen.width / 2 - 137, Screen.height - 30, 274, 27), DetailBarLong);
	}

	private void UseLoot(int i)
	{
		// The buff strength is the LootStats entry indexed by the item's quality, applied to the
		// hero's iPartyID.
		PartyBuffManager.GiveBuff(PartyMembers[i].iPartyID, ActiveLoot.BuffName, "LOOT", 0, ActiveLoot.LootStats[ActiveLoot.LootQuality]);
		// Only "Armor" and "Damage" play a particle effect; any other ParticleToPlay value plays
		// none.
		if (ActiveLoot.ParticleToPlay == "Armor")
		{
			EventHandler.TriggerPlayEffect("Armor", PartyMembers[i].iPartyID);
		}
		else if (ActiveLoot.ParticleToPlay == "Damage")
		{
			EventHandler.TriggerPlayEffect("Damage", PartyMembers[i].iPartyID);
		}
		PartyInventoryManager.GivePartyGold(-ActiveLoot.iLootCost, false);

		// Must run before ActiveID is reset below, since it clears the sold slot by that index;
		// the slot then draws as an empty background.
		ShopItems[ActiveID] = default(LootTemplate);
		PlaySound(PurchaseAudio, 1, 0);

		EventHandler.TriggerHideHeroCard();

		ActiveLoot = default(LootTemplate);
		ActiveID = -1;
		sObjectToHighlight = "!";
		// Re-reads gold after the deduction so the affordability checks in DrawShopButton and
		// DrawPurchaseScreen reflect the new balance.
		UpdateShop();
	}

	#endregion

	#region Audio
	private void PlaySound(AudioClip Clip, float fVolumeModifier, float fPitch)
	{
		audio.volume = SaveData.fAudioVolume * fVolumeModifier;

		// Pitch is reset each call because the AudioSource is shared; a nonzero fPitch such as 0.1
		// randomises it between 0.9 and 1.1.
		audio.pitch = 1;
		if (fPitch != 0)
		{
			audio.pitch = Random.Range(1 - fPitch, 1 + fPitch);
		}

		audio.PlayOneShot(Clip);
	}
	#endregion
}
