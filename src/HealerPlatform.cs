/*
 * A healer stop on the running track: Queue parents the object to a landmark, Update watches its x
 * position until it passes the home position, and StartReady then halts scrolling and opens an
 * immediate-mode GUI that trades party gold for hit points. The platform state moves Idle, OnDeck,
 * Active, Ended, and Deactivate acts only once Ended. CheckPartyState rebuilds per-hero lists that
 * share indexes with PartyMembers, and OnGUI reads them, so it must rerun after every heal.
 * Keyboard selection cycles through KeyboardMatrix control names, and OnGUI focuses the control
 * with the chosen name.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class HealerPlatform : MonoBehaviour {

	WorldManager WorldManagerScript;

	Transform myTransform;

	enum PlatStates { Idle, OnDeck, Active, Ended }
	PlatStates PlatState;

	enum GUIStates { Main, Heal }
	GUIStates GUIState;

	enum PartyStates { NoGold, NoMissingHealth, HealsAvailable }
	PartyStates PartyState;

	float fHealerHomePosition = 6;

	List<HeroTemplate> PartyMembers = new List<HeroTemplate> ();
	/// <summary>
	/// These lists are parallel to PartyMembers: entry i always describes PartyMembers[i], and all
	/// are rebuilt together by CheckPartyState and CalculateHPBarWidths.
	/// </summary>
	List<int> PartyGoldToHeal = new List<int> ();
	List<bool> PartyAtFullHealth = new List<bool> ();
	List<string> PartyHealPercent = new List<string> ();
	List<int> PartyHPBarWidth = new List<int> ();
	int iPartyGold;

	/// <summary>
	/// Cost is missing HP times this value, and the HP restored is the gold paid divided by it.
	/// </summary>
	int GoldPerHP = 1;

	ParticleSystem HealParticle;

	string lasthover = string.Empty;
	/// <summary>
	/// hover holds the tooltip read in the last OnGUI pass; HoverWatcher compares it with lasthover
	/// so it acts only when it changes.
	/// </summary>
	string hover = string.Empty;
	bool bHideGUIText = false;

	Color WorldColor;
	Color WorldColorLight;
	Color GreyColor = new Color(40f / 255f, 40f / 255f, 40f / 255f, 255f / 255f);

	public GUISkin HealTitle;
	public GUISkin HealSubtitle;
	public GUISkin PleaseButton;
	public GUISkin NoButton;
	public GUISkin NoHealText;

	public Texture LightGreyBar;
	public Texture BarDetail;

	public GUISkin PartyGold;
	public GUISkin HeroStats;
	public GUISkin HeroPortrait;

	public GUISkin DoneButton;

	public Texture HPBarFrame;
	public Texture HPBar;
	public Texture HPBarLow;



	//Keyboard 
	int iKeyboardIndex = 0;

	/// <summary>
	/// Index 0 is always "!", the offscreen dummy control; indexes 1 and up are "Hero0", "Hero1"
	/// and so on, the names given to the hero buttons.
	/// </summary>
	List<string> KeyboardMatrix = new List<string> ();

	string sObjectToHighlight = "!";
	string sLastObjectHighlighted = "!";

	List<Rect> HoverRectangles = new List<Rect> ();

	void Start () {

		myTransform = transform;
		WorldManagerScript = GameObject.Find ("WorldManager").GetComponent<WorldManager> ();

		PlatState = PlatStates.Idle;

		WorldColor = MiscValues.GetWorldColor ();
		// Averaging the world color with two whites gives a tint two thirds of the way toward
		// white.
		WorldColorLight = (WorldColor + Color.white + Color.white) / 3;

		HealParticle = myTransform.FindChild ("Healer_Particle").gameObject.GetComponent<ParticleSystem> ();

		renderer.enabled = false;


		EventHandler.GamePaused += GamePaused;
		EventHandler.MouseUnlocked += MouseUnlocked;

	}

	void OnDestroy(){
		EventHandler.GamePaused -= GamePaused;
		EventHandler.MouseUnlocked -= MouseUnlocked;
	}

	/// <summary>
	/// A disabled behaviour gets no Update or OnGUI calls, so pausing freezes both the position
	/// watch and the menu.
	/// </summary>
	void GamePaused(bool bPaused){
		if (bPaused){
			enabled = false;
		}else{
			enabled = true;
		}
	}
	
	// Update is called once per frame
	void Update () {


		// While OnDeck, the platform moves with its landmark and is polled each frame until it
		// crosses the home position.
		if (PlatState == PlatStates.OnDeck){
			WatchPosition();
		}

		// Hover cards and arrow-key selection run only outside touch mode.
		if (PlatState == PlatStates.Active && !MiscValues.IsTouchMode()){
			HoverWatcher();
			KeyboardWatcher();
		}

	}

	/// <summary>
	/// Reads Event.current, so it is meaningful only inside OnGUI; all its callers are draw methods
	/// reached from OnGUI.
	/// </summary>
	bool TestKeyPress(KeyCode Key){
		if (Event.current.type == EventType.KeyDown && Event.current.keyCode == Key){
			return true;
		}
		return false;
	}

	void KeyboardWatcher(){

		if (GUIState == GUIStates.Heal){
			if (Input.GetKeyDown(KeyCode.LeftArrow)){
				CycleSelection("left");
			}
			if (Input.GetKeyDown(KeyCode.RightArrow)){
				CycleSelection("right");
			}
		}

	}

	void CycleSelection(string sDirection){

		// Arrow keys lock the cursor to switch to keyboard control; unlocking the mouse raises
		// MouseUnlocked, which resets the highlight to "!".
		Screen.lockCursor = true;
		EventHandler.TriggerPlayMouseDownSound(null,1,0.1f);

		if (sDirection == "left"){
			iKeyboardIndex = iKeyboardIndex - 1;
		}

		if (sDirection == "right"){
			iKeyboardIndex = iKeyboardIndex + 1;
		}

		// The wrap skips index 0, so cycling never lands on the dummy. With three heroes (Count
		// 4): from 0, left gives -1 and wraps to 3; from 3, right gives 4 and wraps to 1.
		if (iKeyboardIndex < 1){
			iKeyboardIndex = KeyboardMatrix.Count - 1;
		}else if (iKeyboardIndex >= KeyboardMatrix.Count){
			iKeyboardIndex = 1;
		}

		sObjectToHighlight = KeyboardMatrix[iKeyboardIndex];

	}

	void MouseUnlocked(){
		sObjectToHighlight = "!";
	}

	void StartOnDeck(){
		PlatState = PlatStates.OnDeck;
	}
	
	void StartReady(){
		PlatState = PlatStates.Active;

		GameManager.StartHealer();

		// Passes the remaining offset from the platform's x to the home position along with the
		// scrolling stop.
		WorldManagerScript.DeActivateScrolling(fHealerHomePosition - myTransform.position.x);

		// Must run before the matrix is built, since it refreshes PartyMembers, whose count sets
		// the number of hero entries.
		CheckPartyState();


		KeyboardMatrix.Clear();
		KeyboardMatrix.Add ("!");
		for (int i = 0 ; i < PartyMembers.Count ; i++){
			KeyboardMatrix.Add ("Hero" + i);
		}

		iKeyboardIndex = 0;
		sObjectToHighlight = "!";

		GUIState = GUIStates.Main;
	}

	void CheckPartyState(){




		PartyGoldToHeal.Clear();
		PartyAtFullHealth.Clear();
		PartyHealPercent.Clear();

		PartyMembers = PartyManager.GetPartyList();
		iPartyGold = PartyInventoryManager.GetPartyGold();

		// Starts as no missing health; any hurt hero switches it to HealsAvailable, and the gold
		// check after the loop can then turn that into NoGold.
		PartyState = PartyStates.NoMissingHealth;

		foreach (HeroTemplate HT in PartyMembers){
			if (HT.iCurrentHP + HT.iBonusHP < HT.iMaxHP){
				PartyState = PartyStates.HealsAvailable;
				
				PartyAtFullHealth.Add (false);
			}else{

				PartyAtFullHealth.Add(true);
			}

			// Cost is capped by the party's gold. Example: 30 current HP + 0 bonus of 100 max,
			// with 40 gold: 70 missing, so cost = min(40, 70) = 40.
			// Bonus HP above the max leaves nothing to heal, so the cost is never below 0.
			int iGoldToHeal = Mathf.Min(iPartyGold, Mathf.Max(0, (HT.iMaxHP - (HT.iCurrentHP + HT.iBonusHP)) * GoldPerHP));
			PartyGoldToHeal.Add (iGoldToHeal);

			// "100% Heal" means the full cost leaves gold over. Otherwise the label shows the
			// percentage reached: 30 of 100 HP with 40 gold costs 40, not below 40, giving "Heal
			// to 70%"; with exactly 70 gold it reads "Heal to 100%".
			if (iGoldToHeal < iPartyGold){
				PartyHealPercent.Add ("100% Heal");
			}else{
				PartyHealPercent.Add ("Heal to " + (int)((((HT.iCurrentHP + HT.iBonusHP) + ((iGoldToHeal * 1f) / GoldPerHP)) / HT.iMaxHP) * 100) + "%");
			}
			


		}
	
		// NoGold only replaces HealsAvailable; a party at full health keeps NoMissingHealth
		// whatever its gold.
		if (PartyState != PartyStates.NoMissingHealth){
			if (iPartyGold < 1){
				PartyState = PartyStates.NoGold;
			}
		}
		
		
		CalculateHPBarWidths();


	}

	void CalculateHPBarWidths(){
		PartyHPBarWidth.Clear();


		foreach (HeroTemplate HT in PartyMembers){
			// Width in pixels out of 44, taken from current plus bonus HP. 30 of 100 gives 1320 /
			// 100 = 13.2, truncated to 13. Negative HP clamps to 0, but bonus HP above max can
			// exceed 44.
			int iWidth = Mathf.Max(0,(int)(44 * (HT.iCurrentHP + HT.iBonusHP) * 1f / HT.iMaxHP));
			PartyHPBarWidth.Add(iWidth);
		}
	}

	/// <summary>
	/// Ended stops OnGUI drawing and is the only state in which Deactivate proceeds.
	/// </summary>
	void StopHealerPlatform(){
		GameManager.StartRunning();
		PlatState = PlatStates.Ended;
	}

	/// <summary>
	/// Calls before the platform has ended are ignored.
	/// </summary>
	public void Deactivate(){
		if (PlatState != PlatStates.Ended){
			return;
		}

		myTransform.parent = null;
		HealParticle.Stop();
		enabled = false;
	}

	public void Queue(StageData sd){
		StartOnDeck();

		myTransform.position = sd.LandMarkTransform.position;
		// Parenting to the landmark makes the platform travel with the track until WatchPosition
		// triggers StartReady.
		myTransform.parent = sd.LandMarkTransform;

	}

	void WatchPosition(){
		if (myTransform.position.x < fHealerHomePosition){
			StartReady();
		}
	}



	void HoverWatcher(){

		// A keyboard highlight takes priority over the mouse tooltip; the card is shown only once
		// per change of highlight.
		if (sObjectToHighlight != "!"){
			if (sLastObjectHighlighted != sObjectToHighlight){

				// The keyboard path looks up each hero by its iPartyID, while the tooltip path
				// below uses the ID carried in the tooltip suffix.
				if (sObjectToHighlight == "Hero0"){
					EventHandler.TriggerShowHeroCard(PartyManager.GetPartyMemberData(PartyMembers[0].iPartyID),30,true,true);
				}else if (sObjectToHighlight == "Hero1"){
					EventHandler.TriggerShowHeroCard(PartyManager.GetPartyMemberData(PartyMembers[1].iPartyID),30,true,true);
				}else if (sObjectToHighlight == "Hero2"){
					EventHandler.TriggerShowHeroCard(PartyManager.GetPartyMemberData(PartyMembers[2].iPartyID),30,true,true);
				}

				sLastObjectHighlighted = sObjectToHighlight;

			}
		}else{

			if (lasthover != hover){
				//something's changed!
				
				if(hover.Length == 0){
					lasthover = hover;
					EventHandler.TriggerHideHeroCard();
					bHideGUIText = false;
				}else{
					lasthover = hover;
					bHideGUIText = true;
					
					switch(hover){
					case "SHOWHEROCARD0":
						EventHandler.TriggerShowHeroCard(PartyManager.GetPartyMemberData(0),30,true,true);
						break;
					case "SHOWHEROCARD1":
						EventHandler.TriggerShowHeroCard(PartyManager.GetPartyMemberData(1),30,true,true);
						break;
					case "SHOWHEROCARD2":
						EventHandler.TriggerShowHeroCard(PartyManager.GetPartyMemberData(2),30,true,true);
						break;
						
						
					}
				}	
			}
		}
	}

	void OnGUI(){

		if (PlatState == PlatStates.Active){
			// Rebuilt each pass from every button drawn, then handed to HoverChecker for hover
			// sounds.
			HoverRectangles.Clear();
			if (GUIState == GUIStates.Main){
				DrawMainGUI();
			}else{
				DrawHealGUI();
			}



			// GUI.tooltip reflects controls drawn earlier in this pass, so it is read after
			// drawing.
			hover = GUI.tooltip;
			HoverChecker.AudioHoverChecker(HoverRectangles);

			// Focus is given by name; "!" resolves to the offscreen button named just below.
			GUI.FocusControl(sObjectToHighlight);
			GUI.SetNextControlName("!");
			GUI.Button(new Rect(-10,-10,1,1)," "); //GRRR the matrix is annoying for selection when not in heal mode. we have to select /something/
		}
	}

	void DrawMainGUI(){
		GUI.color = WorldColor;
		GUI.DrawTexture(new Rect(0, Screen.height / 2 + 16, Screen.width, 62), LightGreyBar);
		GUI.DrawTexture(new Rect(0, Screen.height - 15, Screen.width, 1), LightGreyBar);
		GUI.DrawTexture(new Rect(Screen.width / 2 - 17, Screen.height - 22, 35, 15), BarDetail);

		GUI.color = GreyColor;
		GUI.skin = HealTitle;
		GUI.Label(new Rect(Screen.width / 2 - 200, Screen.height / 2 + 20, 400, 200),"Medicine Man");
		
		GUI.skin = HealSubtitle;
		GUI.color = WorldColorLight;
		GUI.Label(new Rect(0, Screen.height / 2 + 90, Screen.width, 76),"Will heal you for a fee");

		// Each of the three party states gets its own prompt; the two blocked states offer only
		// "Okay", which ends the stop.
		if (PartyState == PartyStates.NoMissingHealth){
			GUI.skin = NoHealText;
			GUI.Label(new Rect (0,Screen.height / 2 + 170,Screen.width,76), "...but your party is at full health");

			GUI.skin = NoButton;
			GUI.color = Color.white;
			if (GUI.Button (new Rect (Screen.width / 2 - 56, Screen.height - 90, 112, 32), "Okay")|| TestKeyPress(KeyCode.Return) || TestKeyPress(KeyCode.O)){
				
				StopHealerPlatform();
				
				EventHandler.TriggerPlayMouseDownSound(null,1,0.1f);
			}
			HoverRectangles.Add (new Rect (Screen.width / 2 - 56, Screen.height - 90, 112, 32));
		}else if (PartyState == PartyStates.NoGold){
			GUI.skin = NoHealText;
			GUI.Label(new Rect (0,Screen.height / 2 + 170,Screen.width,76), "...but you don't have any gold");
			
			GUI.skin = NoButton;
			GUI.color = Color.white;
			if (GUI.Button (new Rect (Screen.width / 2 - 56, Screen.height - 90, 112, 32), "Okay")|| TestKeyPress(KeyCode.Return) || TestKeyPress(KeyCode.O)){
				
				StopHealerPlatform();
				
				EventHandler.TriggerPlayMouseDownSound(null,1,0.1f);
			}
			HoverRectangles.Add (new Rect (Screen.width / 2 - 56, Screen.height - 90, 112, 32));
		}else{


			GUI.skin = PleaseButton;
			GUI.color = Color.white;
			// Return or P also accepts, switching to the per-hero heal view and a special camera
			// preset.
			if (GUI.Button (new Rect (Screen.width / 2 - 56, Screen.height - 170, 112, 48), "Please")|| TestKeyPress(KeyCode.Return) || TestKeyPress(KeyCode.P)){
				GUIState = GUIStates.Heal;
				EventHandler.TriggerSetCameraPreset("Special");
				
				EventHandler.TriggerPlayMouseDownSound(null,1,0.1f);
			}
			HoverRectangles.Add (new Rect (Screen.width / 2 - 56, Screen.height - 170, 112, 48));
			
			GUI.skin = NoButton;
			if (GUI.Button (new Rect (Screen.width / 2 - 56, Screen.height - 90, 112, 32), "No")|| TestKeyPress(KeyCode.N)){
			
				StopHealerPlatform();
				
				EventHandler.TriggerPlayMouseDownSound(null,1,0.1f);
			}
			HoverRectangles.Add (new Rect (Screen.width / 2 - 56, Screen.height - 90, 112, 32));

		}







	
	}


	void DrawHealGUI (){

		GUI.color = WorldColor;
		GUI.DrawTexture(new Rect(0, Screen.height / 2 - 44, Screen.width, 76), LightGreyBar);

		GUI.DrawTexture(new Rect(-50, Screen.height - 22, Screen.width/2, 1), LightGreyBar);
		GUI.DrawTexture(new Rect(Screen.width/2 + 50, Screen.height - 22, Screen.width/2, 1), LightGreyBar);
		

		GUI.color = GreyColor;
		GUI.skin = HealTitle;

		if (!bHideGUIText){
			GUI.Label(new Rect(Screen.width / 2 - 175, Screen.height / 2 - 40, 350, 200),"Medicine Man");
		}

		GUI.skin = PartyGold;
		GUI.color = WorldColor;
		GUI.Label(new Rect(0, Screen.height / 2 + 40, Screen.width, 76),"Your party has " + iPartyGold + " gold");

		GUI.skin = DoneButton;
		GUI.color = Color.white;
		if (GUI.Button (new Rect (Screen.width / 2 - 56, Screen.height - 35, 112, 32), "Done")|| TestKeyPress(KeyCode.D)){
			StopHealerPlatform();
			
			EventHandler.TriggerPlayMouseDownSound(null,1,0.1f);
			
		}
		HoverRectangles.Add (new Rect (Screen.width / 2 - 56, Screen.height - 40, 112, 32));
		
		for (int i = 0 ; i < PartyMembers.Count ; i++){
			// Centers the row 150 px apart: with a party of 3, i = 0, 1, 2 gives -150, 0, 150; a
			// party of 1 gives 0.
			int xShift = 75 + (150 * i - 75 * PartyManager.GetPartySize());

			GUI.skin = HeroPortrait;
			GUI.color = (WorldColorLight + Color.white + Color.white)/3f;
			Rect HeroButtonRect = new Rect(Screen.width / 2 - 48 + xShift, Screen.height / 2 + 80, 96, 96);
				GUI.SetNextControlName("Hero" + i);
			// A click or Return on the highlighted hero both buy; the tooltip carries
			// "SHOWHEROCARD" plus the party ID for HoverWatcher.
			if (GUI.Button(new Rect(HeroButtonRect.x + 12, HeroButtonRect.y + 5, 72, 112), new GUIContent(" ","SHOWHEROCARD" + PartyMembers[i].iPartyID))|| (sObjectToHighlight == "Hero"+ i && TestKeyPress(KeyCode.Return))){


				// A zero cost, whether from full health or no gold, makes the click do nothing.
				if (PartyGoldToHeal[i] != 0){

					// Heals gold / GoldPerHP points and deducts the same gold, then recomputes
					// every list and clears the selection, since costs and labels have changed.
					PartyManager.HealHero((int)(PartyGoldToHeal[i]  * 1f / GoldPerHP), PartyMembers[i].iPartyID, false, true, true);

					PartyInventoryManager.GivePartyGold(PartyGoldToHeal[i] * -1, false);
					HealParticle.Play();

					CheckPartyState();



					sObjectToHighlight = "!";
					sLastObjectHighlighted = "!";
					iKeyboardIndex = 0;
					EventHandler.TriggerHideHeroCard();
					EventHandler.TriggerPlayMouseDownSound(null,1,0.1f);
				}
			}
			HoverRectangles.Add (new Rect(HeroButtonRect.x + 12, HeroButtonRect.y + 5, 72, 112));
			GUI.color = Color.white;
			GUI.DrawTexture(HeroButtonRect, PartyMembers[i].HeroTexture,ScaleMode.ScaleToFit);

			Rect HPBarRect = new Rect(Screen.width / 2 - 32 + xShift, HeroButtonRect.y + 115, 64, 8);
			GUI.DrawTexture(HPBarRect, HPBarFrame,ScaleMode.ScaleToFit, true);
			HPBarRect = new Rect(HPBarRect.x + 10, HPBarRect.y + 2, (float)PartyHPBarWidth[i], HPBarRect.height - 4);

			// Below 40% of 44 px (17.6), so widths of 17 or less use the low-health texture.
			if (PartyHPBarWidth[i] < (44*0.4f)){
				GUI.DrawTexture(HPBarRect, HPBarLow,ScaleMode.StretchToFill);
			}else{
				GUI.DrawTexture(HPBarRect, HPBar,ScaleMode.StretchToFill);
			}




			GUI.skin = HeroStats;
			HeroButtonRect = new Rect(HeroButtonRect.x, HeroButtonRect.y + 125, HeroButtonRect.width, 20);
			// The status line reads, in order of precedence, full health, no gold, or the price.
			if (PartyAtFullHealth[i]){
				GUI.color = new Color(0.5f,0.5f,0.5f,1f);
				GUI.Label(HeroButtonRect, "Full Health");
				
			}else{
				if (iPartyGold == 0){

					GUI.color = new Color(0.5f,0.5f,0.5f,1f);
					GUI.Label(HeroButtonRect, "No Gold");

				}else{

					GUI.color = new Color(255f / 255f,165f / 255f,78f / 255f,255f / 255f);
					GUI.Label(HeroButtonRect, "Pay " + PartyGoldToHeal[i] + " Gold"	);
				}
			}

			HeroButtonRect = new Rect(HeroButtonRect.x, HeroButtonRect.y + 20, HeroButtonRect.width, 20);

			GUI.color = new Color(187f / 255f,249f / 255f,173f / 255f,255f / 255f);

			// The heal percentage appears only for hurt heroes while the party still has gold.
			if (!PartyAtFullHealth[i]	&& iPartyGold > 0){
				GUI.Label(HeroButtonRect, PartyHealPercent[i]);
			}
			


		}

	}
	
}
