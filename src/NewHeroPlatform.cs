using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Offers one hero per platform. Idle until queued, OnDeck while scrolling in, Active while its GUI
/// is shown, and Ended once the hero is accepted or declined.
/// </summary>
public class NewHeroPlatform : MonoBehaviour {
	
	WorldManager WorldManagerScript; // worldmanager ref
	Transform myTransform; // own transform
	
	enum PlatStates{Idle, OnDeck, Active, Ended}; // platform states
	PlatStates PlatState;
	
	enum GUIStates{Main, Disband}; // platform gui states
	GUIStates GUIState;
	
	HeroTemplate NewHero;
	Texture PartyA;
	Texture PartyB;
	Texture PartyC;
	int iAHPBar;
	int iBHPBar;
	int iCHPBar;
	
	// Textures and GUI
	public GUISkin HeroName;
	public GUISkin HeroSubtitle;
	public GUISkin NoButton;
	public GUISkin YesButton;
	public GUISkin CancelButton;
	public GUISkin HeroPortrait;
	public Texture LightGreyBar;
	public Texture DetailBarLong;
	
	bool bHideGUIText;
	
	Color WorldColor; // world color properties
	Color WorldColorLight; // colors with the blank offset
	/// <summary>
	/// The components are divided by 255 after construction, so each channel ends up at 40/255 =
	/// 0.157 and alpha at 1.
	/// </summary>
	Color GreyColor = new Color(40, 40, 40, 255) / 255; // .156 / .156 / .156
	
	// keyboard shortcuts
	int iKeyboardIndex;
	string[] KeyboardMatrix = {"!", "HeroA", "HeroB", "HeroC"}; // object matrix to cycle through
	string sObjectToHighlight = "!"; // reset with 'copy'
	string sLastObjectHighlighted = "!"; // used for highlighting from a keyboard event
	
	bool bDrawingHeroCardScreen;
	int iActiveTouchHero;
	public GUISkin TouchAcceptSkin;
	public GUISkin TouchDenySkin;
	
	// HoverWatcher
	string lasthover = string.Empty; //Used to find if someone entered new hover
    string hover = string.Empty; //Current gui tooltip

    // OnGUI Hover Checking
    List<Rect> HoverRectangles = new List<Rect>();
	
	// newhero platform offset
	float fNewHeroHomePosition = 6.0f;
	
	void Start () {
		myTransform = transform;
		GameObject WorldManager = GameObject.Find("WorldManager");
		WorldManagerScript = WorldManager.GetComponent<WorldManager>();
		PlatState = PlatStates.Idle;
		
		WorldColor = MiscValues.GetWorldColor();
		// Two parts white to one part world color, which moves each channel two thirds of the way
		// to white. For example, 0.3 becomes (0.3 + 1 + 1) / 3 = 0.767.
		WorldColorLight = (WorldColor + Color.white + Color.white) / 3;
		
		renderer.enabled = false;
		
		EventHandler.GamePaused += GamePaused;
		EventHandler.MouseUnlocked += MouseUnlocked; // used to unlock keyboard highlighting if player starts using the mouse
	}
	
	void OnDestroy () {
		EventHandler.GamePaused -= GamePaused;
		EventHandler.MouseUnlocked -= MouseUnlocked;
	}
	
	/// <summary>
	/// Disabling the component stops Update and OnGUI, which freezes hover, keyboard and position
	/// checks while paused.
	/// </summary>
	void GamePaused (bool bPaused) {
		if (bPaused) {
            enabled = false;
        } else {
			enabled = true;
		}
	}
	
	void Update () {
		if (PlatState == PlatStates.OnDeck) {
			WatchPosition();
		}
		if (PlatState == PlatStates.Active && !MiscValues.IsTouchMode()) {
			HoverWatcher();
			KeyboardWatcher();
		}
	}
	
	bool TestKeyPress (KeyCode Key) {
		// Util function to quickly check for a specific key press
		if (Event.current.type == EventType.KeyDown && Event.current.keyCode == Key) {
		    return true;
		} else {
			return false;
		}
	}
	
	void KeyboardWatcher () {
		if (GUIState == GUIStates.Main) { // new hero screen
			if (Input.GetKeyDown(KeyCode.RightArrow) || Input.GetKeyDown(KeyCode.LeftArrow)) {
				sObjectToHighlight = "NewHero";
				EventHandler.TriggerPlayMouseDownSound(null, 1, 0.1f);
				Screen.lockCursor = true;
			}
		} else { // disband screen, keyboard support
			if (Input.GetKeyDown(KeyCode.LeftArrow)) {
				CycleSelection("left");
			}
			if (Input.GetKeyDown(KeyCode.RightArrow)) {
				CycleSelection("right");
			}
		}
	}
	
	void CycleSelection (string sDirection) {
		Screen.lockCursor = true; // lock the mouse so that the mouse delta doesnt knock out the keyboard highlighting
		EventHandler.TriggerPlayMouseDownSound(null, 1, 0.1f);
		if (sDirection == "left") {
			iKeyboardIndex -= 1;
		}
		if (sDirection == "right") {
			iKeyboardIndex += 1;
		}
		
		// Index 0 ("!") means nothing is highlighted, so wrapping skips it. Left from 1 goes to 3
		// and right from 3 goes to 1.
		if (iKeyboardIndex < 1) {
			iKeyboardIndex = KeyboardMatrix.Length - 1; // do not go to zero (reserved)
		} else if (iKeyboardIndex >= KeyboardMatrix.Length) {
			iKeyboardIndex = 1; // do not include reserved spot
		}
		sObjectToHighlight = KeyboardMatrix[iKeyboardIndex];
	}
	
	void MouseUnlocked () {
		// HoverWatcher checks tooltip hovers only while this is "!", so a leftover keyboard
		// highlight would block mouse hover cards.
		sObjectToHighlight = "!"; // we dont want the keyboard to keep this highlighted or we current HoverWatcher function wont process
		sLastObjectHighlighted = "!";
		EventHandler.TriggerHideHeroCard();
	}
	
	void StartOnDeck () {
		PlatState = PlatStates.OnDeck;
	}
	
	void StartReady () {
		PlatState = PlatStates.Active;
		GameManager.StartNewHero(); // change game state to pick new hero from PlatformGenerator
		// Passing the gap between the home position and the current x lets scrolling stop with the
		// platform at 6. For example, at x = 5.8 the gap is 0.2.
		WorldManagerScript.DeActivateScrolling(fNewHeroHomePosition - myTransform.position.x);
		GUIState = GUIStates.Main; // should already be but just in case
		
		// Slots 0 to 2 are read without a size check, so GetPartyMemberData must return data for
		// every slot, filled or not.
		PartyA = PartyManager.GetPartyMemberData(0).HeroTexture;
		PartyB = PartyManager.GetPartyMemberData(1).HeroTexture;
		PartyC = PartyManager.GetPartyMemberData(2).HeroTexture;
		
		sObjectToHighlight = "!"; // used in disband state for mouse/keyboard detection
		iKeyboardIndex = 0;
	}
	
	void StopNewHero () {
		GameManager.StartRunning();
		PlatState = PlatStates.Ended;
	}
	
	public void Deactivate () {
		// Called while still Idle, OnDeck or Active, this does nothing, so the hero object stays
		// in place.
		if (PlatState == PlatStates.Ended) { // allows platform to be deactivated before the state changes with this check
			if (NewHero.HeroObject != null) { // destroy the now unused hero object
				Destroy (NewHero.HeroObject);
			}
			enabled = false;
		}
	}
	
	public void Queue (StageData sd) { // called by PlatformGenerator to create new platform
		StartOnDeck();
		myTransform.position = sd.LandMarkTransform.position;
		myTransform.parent = sd.LandMarkTransform;
	
		// NewHero is a struct or a reused object, and its HeroObject from an earlier queue is
		// destroyed before it is replaced.
		if (NewHero.HeroObject != null) { // destroy the now unused hero object
			Destroy (NewHero.HeroObject);
		}
		NewHero = HeroLibrary.GetRandomHero(); // pick the next hero
	
		// The prefab reference is overwritten by the clone, so later Destroy calls hit only the
		// spawned instance.
		NewHero.HeroObject = (GameObject)Instantiate(NewHero.HeroObject, myTransform.position, Quaternion.identity); // initialize the hero
		NewHero.HeroTransform = NewHero.HeroObject.transform;
		NewHero.HeroTransform.parent = myTransform;
		// Flipping x mirrors the hero so it faces the party.
		NewHero.HeroTransform.localScale = new Vector3(-NewHero.HeroTransform.localScale.x, NewHero.HeroTransform.localScale.y, NewHero.HeroTransform.localScale.z);
	}
	
	void WatchPosition () {
		// Position is in world space while the platform rides its landmark, so this fires on the
		// first frame it passes x = 6. StartReady changes the state, so it runs only once per
		// queue.
		if (myTransform.position.x < fNewHeroHomePosition) { // once this plat reaches screen, boom
			StartReady();
		}
	}
	
	void HoverWatcher () {
		// A keyboard highlight wins over the tooltip. The card is shown only when the highlight
		// changes, not on every frame.
		if (sObjectToHighlight != "!") { // this will only be triggered in disband mode by the keyboard
			if (sLastObjectHighlighted != sObjectToHighlight) {
				if (sObjectToHighlight == "HeroA") {
					EventHandler.TriggerShowHeroCard(PartyManager.GetPartyMemberData(0), 40, true, true);
				} else if (sObjectToHighlight == "HeroB") {
					EventHandler.TriggerShowHeroCard(PartyManager.GetPartyMemberData(1), 40, true, true);
				} else if (sObjectToHighlight == "HeroC") {
					EventHandler.TriggerShowHeroCard(PartyManager.GetPartyMemberData(2), 40, true, true);
				} else if (sObjectToHighlight == "NewHero") {
					EventHandler.TriggerShowHeroCard(NewHero, 40, false, false);
				}
				sLastObjectHighlighted = sObjectToHighlight;
			}
		} else if (lasthover != hover) {
			// The lasthover check shows or hides a card only on the frame the hover target
			// changes.
			if (hover.Length == 0) // empty string means that no emlement is being hovered, and that we need to hide the card screen before it gets the chance to trigger
        	{
        	    lasthover = hover;
				EventHandler.TriggerHideHeroCard();
				bHideGUIText = false;
        	}
			else //Add here what happens on mouse hover object named "hover"
        	{
        	    lasthover = hover;
				bHideGUIText = true;
        		switch (hover)
				{
					case "SHOWCARDNEWHERO":
						EventHandler.TriggerShowHeroCard(NewHero, 40, false, false);
						break;
					
					case "SHOWCARDPARTYA":
						EventHandler.TriggerShowHeroCard(PartyManager.GetPartyMemberData(0), 40, true, true);
						break;
					
					case "SHOWCARDPARTYB":
						EventHandler.TriggerShowHeroCard(PartyManager.GetPartyMemberData(1), 40, true, true);
						break;
					
					case "SHOWCARDPARTYC":
						EventHandler.TriggerShowHeroCard(PartyManager.GetPartyMemberData(2), 40, true, true);
						break;
        		}
			}
        }
	}

	void OnGUI () {
		if (PlatState == PlatStates.Active) {
			// OnGUI runs several times per frame, once per event. The rectangles are rebuilt on
			// each pass, so only the current layout's areas are kept.
			HoverRectangles.Clear(); // reset array
			if (GUIState == GUIStates.Main) { // new hero screen, with Yes / No buttons
				DrawMainGUI();
			} else if (GUIState == GUIStates.Disband) { // with 3 hero buttons and a back button
				DrawDisbandGUI();
			}
			
			// GUI.tooltip holds the tooltip of the hovered control only after all controls have
			// been drawn, so this read must come after the Draw calls.
			hover = GUI.tooltip; // HoverWatcher
			HoverChecker.AudioHoverChecker(HoverRectangles);
			// Focus is set by control name. The hidden off-screen "!" button takes focus when
			// nothing is highlighted, so no visible control keeps it.
			GUI.FocusControl(sObjectToHighlight); // used for keyboard support
			GUI.SetNextControlName("!"); // used for pulling focus of all UI controls
			GUI.Button(new Rect(-10, -10, 1, 1), " "); // used for pulling focus of all UI controls
		}
	}
	
	void DrawMainGUI () {
		// Hero Name Banner
		GUI.color = WorldColor;
		GUI.DrawTexture(new Rect(0, Screen.height / 2 + 16, Screen.width, 62), LightGreyBar);
		GUI.DrawTexture(new Rect(-42, Screen.height - 28, Screen.width / 2, 1), LightGreyBar);
		GUI.DrawTexture(new Rect((Screen.width / 2) + 42, Screen.height - 28, Screen.width /2, 1), LightGreyBar);
		
		// Hero Name
		GUI.skin = HeroName;
		GUI.color = GreyColor;
		GUI.Label(new Rect(0, Screen.height / 2 + 20, Screen.width, 200), NewHero.HeroName);
		
		// Hero subtitle
		GUI.skin = HeroSubtitle;
		GUI.color = WorldColor;
		GUI.Label(new Rect(Screen.width /2 - 175, Screen.height / 2 + 80, 350, 200), "would like to join your party");
		
		GUI.color = Color.white;
		
		// No button
		GUI.skin = NoButton;
		// TestKeyPress reads Event.current, so this key check works only inside OnGUI.
		if (GUI.Button(new Rect(Screen.width / 2 - 56, Screen.height - 40, 112, 42), "No") || TestKeyPress(KeyCode.N)) {
			StopNewHero();
		}
		HoverRectangles.Add(new Rect (Screen.width / 2 - 56, Screen.height - 40, 112, 42));
		
		// Yes button
		GUI.skin = YesButton;
		if (GUI.Button(new Rect(Screen.width / 2 - 64, Screen.height - 88, 128, 42), "Absolutely") || TestKeyPress(KeyCode.Return) || TestKeyPress(KeyCode.A)) {
			EventHandler.TriggerPlayMouseDownSound(null, 1, 0.1f);
			// Three is the party limit. A full party must disband someone before the new hero can
			// join.
			if (PartyManager.GetPartySize() >= 3) {
				GUIState = GUIStates.Disband;
				// The "NewHero" highlight has no control on the disband screen, so it is cleared
				// here.
				sObjectToHighlight = "!"; // set this so that we stop checking it in DisbandGUI since its not used in that screen for the last hero entry
			} else {
				HeroAddedToParty();
			}
			EventHandler.TriggerHideHeroCard();
		}
		HoverRectangles.Add(new Rect (Screen.width / 2 - 64, Screen.height - 88, 128, 42));
		
		// New Hero Preview
		GUI.skin = HeroPortrait;
		Rect HeroBox = new Rect(Screen.width / 2 - 48, Screen.height / 2 + 112, 96, 96);
		
		GUI.color = (WorldColorLight + Color.white + Color.white) / 3;
		GUI.SetNextControlName("NewHero");
		// On touch there is no hover, so the card follows the pointer's position directly.
		// Input.mousePosition has y counting from the bottom and GUI has y counting from the top,
		// so y is flipped.
		if (MiscValues.IsTouchMode()) { // this unique touch only hover checker sends whos card it needs to draw
			Rect mouseRect = new Rect(HeroBox.x + 12, HeroBox.y + 5, 72, 112);
			
			if (mouseRect.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y))) {
				EventHandler.TriggerShowHeroCard(NewHero, 100, false, false);
			} else {
				EventHandler.TriggerHideHeroCard();
			}
		} else if (GUI.Button(new Rect(HeroBox.x + 12, HeroBox.y + 5, 72, 112), new GUIContent(" ", "SHOWCARDNEWHERO")) || PlatState == PlatStates.Active && sObjectToHighlight == "NewHero" && TestKeyPress(KeyCode.Return)) {
			EventHandler.TriggerPlayMouseDownSound(null, 1, 0.1f);
			if (PartyManager.GetPartySize() >= 3) {
				GUIState = GUIStates.Disband;
				sObjectToHighlight = "!"; // set this so that we stop checking it in DisbandGUI since its not used in that screen for the last hero entry
			} else {
				HeroAddedToParty();
			}
			EventHandler.TriggerHideHeroCard();
		}
		HoverRectangles.Add(new Rect (HeroBox.x + 12, HeroBox.y + 5, 72, 112));
		GUI.color = Color.white; // reset this so the character image is not grey blue
		GUI.DrawTexture(HeroBox, NewHero.HeroTexture, ScaleMode.ScaleToFit);
	}
	
	void DrawDisbandGUI () {
		if (bDrawingHeroCardScreen) {
			DrawTouchHeroScreen(iActiveTouchHero);
		} else {
			// Hero Name Banner
			GUI.color = WorldColor;
			GUI.DrawTexture(new Rect(0, Screen.height / 2 + 16, Screen.width, 62), LightGreyBar);
			GUI.DrawTexture(new Rect(-64, Screen.height - 28, Screen.width / 2, 1), LightGreyBar);
			GUI.DrawTexture(new Rect((Screen.width / 2) + 64, Screen.height - 28, Screen.width /2, 1), LightGreyBar);
		
			// Hero Name
			GUI.color = GreyColor;
			GUI.skin = HeroName;
			GUI.Label(new Rect(Screen.width / 2 - 175, Screen.height / 2 + 18, 350, 200), "Party is Full");
		
			// Hero subtitle
			GUI.skin = HeroSubtitle;
			GUI.color = WorldColor;
			GUI.Label(new Rect(Screen.width /2 - 175, Screen.height / 2 + 90, 350, 200), "Disband someone");
		
			// Draw Party Portraits
			GUI.skin = HeroPortrait;
			// The button tint is set again before each portrait because each portrait texture is
			// drawn in white right after its button.
			GUI.color = (WorldColorLight + Color.white + Color.white) / 3;
		
			// Hero A
			Rect HeroBoxA = new Rect(Screen.width / 2 - 160, Screen.height / 2 + 136, 96, 96);
			GUI.SetNextControlName("HeroA");
			if (GUI.Button(new Rect(HeroBoxA.x + 12, HeroBoxA.y + 5, 72, 112), new GUIContent(" ", "SHOWCARDPARTYA")) || sObjectToHighlight == "HeroA" && TestKeyPress(KeyCode.Return)) {
				// On touch, a first tap opens a confirmation screen instead of disbanding at once.
				if (MiscValues.IsTouchMode()) {
					bDrawingHeroCardScreen = true;
					iActiveTouchHero = 0;
				} else {
					EventHandler.TriggerPlayMouseDownSound(null, 1, 0.1f);
					PartyManager.RemoveHeroFromParty(0);
					HeroAddedToParty();
				}
			}
			HoverRectangles.Add(new Rect (HeroBoxA.x + 12, HeroBoxA.y + 5, 72, 112));
		
			GUI.color = Color.white;
			GUI.DrawTexture(HeroBoxA, PartyA, ScaleMode.ScaleToFit);
		
			// Hero B
			GUI.color = (WorldColorLight + Color.white + Color.white) / 3;
			Rect HeroBoxB = new Rect(Screen.width / 2 - 48, Screen.height / 2 + 136, 96, 96);
			GUI.SetNextControlName("HeroB");
		
			if (GUI.Button(new Rect(HeroBoxB.x + 12, HeroBoxB.y + 5, 72, 112), new GUIContent(" ", "SHOWCARDPARTYB")) || sObjectToHighlight == "HeroB" && TestKeyPress(KeyCode.Return)) {
				if (MiscValues.IsTouchMode()) {
					bDrawingHeroCardScreen = true;
					iActiveTouchHero = 1;
				} else {
					EventHandler.TriggerPlayMouseDownSound(null, 1, 0.1f);
					PartyManager.RemoveHeroFromParty(1);
					HeroAddedToParty();
				}
			}
			HoverRectangles.Add(new Rect (HeroBoxB.x + 12, HeroBoxB.y + 5, 72, 112));
			GUI.color = Color.white;
			GUI.DrawTexture(HeroBoxB, PartyB, ScaleMode.ScaleToFit);
		
			// HeroC
			GUI.color = (WorldColorLight + Color.white + Color.white) / 3;
			Rect HeroBoxC = new Rect(Screen.width / 2 + 64, Screen.height / 2 + 136, 96, 96);
			GUI.SetNextControlName("HeroC");
		
			if (GUI.Button(new Rect(HeroBoxC.x + 12, HeroBoxC.y + 5, 72, 112), new GUIContent(" ", "SHOWCARDPARTYC")) || sObjectToHighlight == "HeroC" && TestKeyPress(KeyCode.Return)) {
				if (MiscValues.IsTouchMode()) {
					bDrawingHeroCardScreen = true;
					iActiveTouchHero = 2;
				} else {
					EventHandler.TriggerPlayMouseDownSound(null, 1, 0.1f);
					PartyManager.RemoveHeroFromParty(2);
					HeroAddedToParty();
				}
			}
			HoverRectangles.Add(new Rect (HeroBoxC.x + 12, HeroBoxC.y + 5, 72, 112));
			GUI.color = Color.white;
			GUI.DrawTexture(HeroBoxC, PartyC, ScaleMode.ScaleToFit);
		
			// Back button
			GUI.color = Color.white;
			GUI.skin = CancelButton;
			if (GUI.Button(new Rect(Screen.width / 2 - 64, Screen.height - 55, 128, 64), "Cancel") || TestKeyPress(KeyCode.C) || TestKeyPress(KeyCode.Backspace)) {
				EventHandler.TriggerPlayMouseDownSound(null, 1, 0.1f);
				sObjectToHighlight = "!";
				EventHandler.TriggerHideHeroCard();
				GUIState = GUIStates.Main;
			}
			HoverRectangles.Add(new Rect (Screen.width / 2 - 64, Screen.height - 55, 128, 64));
		}
	}
	
	void DrawTouchHeroScreen (int i) {
		// This is called on every OnGUI pass, so the card is triggered again on every event while
		// this screen is open.
		EventHandler.TriggerShowHeroCard(PartyManager.GetPartyMemberData(i), 175, false, true);
		
		GUI.skin = TouchAcceptSkin;
		if (GUI.Button(new Rect(Screen.width / 2 - 100, Screen.height / 2 + 175, 200, 40), "Disband")) {
			EventHandler.TriggerPlayMouseDownSound(null, 1, 0.1f);
			PartyManager.RemoveHeroFromParty(i);
			HeroAddedToParty();
			bDrawingHeroCardScreen = false;
		}
		
		GUI.color = WorldColor;
		GUI.skin = TouchDenySkin;
		GUI.color = Color.white;
		if (GUI.Button(new Rect(Screen.width / 2 - 56, Screen.height / 2 + 240, 112, 30), "Cancel") || TestKeyPress(KeyCode.B) || TestKeyPress(KeyCode.Backspace)) {
			EventHandler.TriggerHideHeroCard();
			bDrawingHeroCardScreen = false;
			GUIState = GUIStates.Disband;
		}

		GUI.DrawTexture(new Rect(Screen.width / 2 - 137, Screen.height - 30, 274, 27), DetailBarLong);
	}
	
	void HeroAddedToParty () {
		PartyManager.AddHeroToParty(NewHero.iHeroID);
		// The platform's clone is dropped. Adding the hero to the party creates its own object.
		Destroy(NewHero.HeroObject); // we dont need the reference because the hero is added with a fresh object elsewhere
		// bUnlocked is read before UnlockHero, so the unlock effect plays only the first time a
		// hero is recruited.
		if (NewHero.bUnlocked == false) { // is the hero new?
			EventHandler.TriggerPlayEffect("NewHeroUnlocked", -10);
		}
		HeroLibrary.UnlockHero(NewHero.iHeroID);
		StopNewHero();
	}

}
