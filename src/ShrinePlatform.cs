using UnityEngine;
using System.Collections.Generic;

public class ShrinePlatform : MonoBehaviour {
	
	//-----------------------------
    // VARIABLES FROM OTHER SCRIPTS
    //-----------------------------
    private WorldManager WorldManagerScript; // External Ref - WORLDMANAGER

    //----------------------------
    // MY VARIABLES INTERNAL
    //----------------------------
    private float fShrineHomePosition = 6f; //The distance the land needs to be moved to the left to enter the game.
    private Transform myTransform; // Transform property of the gameobject.
    private PlatStates PlatState;
    private GUIStates GUIState;

    private ParticleSystem StrPart;
    private ParticleSystem AgiPart;
    private ParticleSystem IntPart;
    private ParticleSystem LuckPart;

    private int iBuffAmount = 2;

    private bool bHideGUIText = false;

    private Color WorldColor;
    private Color WorldColorLight;

    public GUISkin ShrineTitle;
    public GUISkin ShrineSubtitle;
    public GUISkin GodTitle;
    public GUISkin GodDescription;
    public GUISkin GiftText;
    public GUISkin GiftDetailsText;
    public GUISkin GreatButton;

    public Texture LightGreyBar;
    public Texture ShrineSTR;
    public Texture ShrineAGI;
    public Texture ShrineINT;
    public Texture ShrineLUCK;
    public Texture ShrineOutline;
    public Texture BarDetail;
    public Texture DetailBarLong;

    private string sMainBuff;
    private string sSecondaryBuff;

    /// <summary>
    /// Colour channels are written in 0-255 and divided to get Unity's 0-1 range. The god tints
    /// below use the same pattern.
    /// </summary>
    private Color GreyColor = new Color(40f, 40f, 40f, 255f) / 255f;

    private string lasthover = string.Empty;
    private string hover = string.Empty;

    private string[] KeyboardMatrix = new string[] {"!", "STRRune", "AGIRune", "INTRune", "LUCKRune"};
    private int iKeyboardIndex = 0;
    private string sRuneToHighlight = "!";

    public AudioClip PrayingSFX;

	// Star the story basics
	private void Start () {
		
        // Set references
		myTransform = transform;
        GameObject objWorldManager = GameObject.Find("WorldManager");
        WorldManagerScript = objWorldManager.GetComponent<WorldManager>();

        // Set the color to the world's color.
        WorldColor = MiscValues.GetWorldColor();
        // Mixes the world colour with two parts white, e.g. (0.3,0.6,0.9) gives (0.77,0.87,0.97),
        // a lighter tint of the same colour.
        WorldColorLight = (WorldColor + Color.white + Color.white) / 3;

        // Set the Platform's initial state
        PlatState = PlatStates.Idle;
        GUIState = GUIStates.Main;

        // Get the particle references for the crystals.
        StrPart = myTransform.FindChild("STR_Bonus").gameObject.GetComponent<ParticleSystem>();
        AgiPart = myTransform.FindChild("AGI_Bonus").gameObject.GetComponent<ParticleSystem>();
        IntPart = myTransform.FindChild("INT_Bonus").gameObject.GetComponent<ParticleSystem>();
        LuckPart = myTransform.FindChild("LUCK_Bonus").gameObject.GetComponent<ParticleSystem>();

        // Disable me visually.
        renderer.enabled = false;

        // Subscribe to an event.
		EventHandler.GamePaused += GamePaused;
        EventHandler.MouseUnlocked += MouseUnlocked;
	}
	
    // Unsubscribe from event (prevents potential errors).
	private void OnDestroy () {
        EventHandler.GamePaused -= GamePaused;
        EventHandler.MouseUnlocked -= MouseUnlocked;
    }

    // Check to see if we should start.
    private void Update() {
        if (PlatState == PlatStates.OnDeck) {
            WatchPosition();
        }

        if (PlatState == PlatStates.Active) {
            if (GUIState == GUIStates.Main) {
                KeyboardWatcher();
            }
        }
    }

    // Test for a key press event.
    private bool TestKeyPress(KeyCode Key) {
        // Reads Event.current, so it only has meaning inside OnGUI. The hotkey and Return checks
        // in the draw methods depend on being called from there.
        if (Event.current.type == EventType.keyDown && Event.current.keyCode == Key) {
            return true;
        }
        return false;
    }

	// Watch the keyboard for commands.
	private void KeyboardWatcher () {

        if (Input.GetKeyDown(KeyCode.LeftArrow)) {
            CycleSelection("left");
        }
        if (Input.GetKeyDown(KeyCode.RightArrow)) {
            CycleSelection("right");
        }
        
	}

    // A key has been pressed.
	private void CycleSelection (string sDirection) {
        // Using the keyboard locks the cursor. MouseUnlocked then resets the highlight when the
        // mouse takes over again.
        Screen.lockCursor = true;
		EventHandler.TriggerPlayMouseDownSound(null, 1f, 0.1f);

        if (sDirection == "left") {
            iKeyboardIndex -= 1;
        }
        if (sDirection == "right") {
            iKeyboardIndex += 1;
        }

        // Index 0 is the hidden "!" control, so arrow cycling wraps over 1..4 only: left from 1
        // goes to 4, right from 4 goes back to 1. A first press from 0 lands on 4 (left) or 1
        // (right).
        if (iKeyboardIndex < 1) {
            iKeyboardIndex = KeyboardMatrix.Length - 1;
        }
        else if (iKeyboardIndex >= KeyboardMatrix.Length) {
            iKeyboardIndex = 1;
        }

        sRuneToHighlight = KeyboardMatrix[iKeyboardIndex];
	}

    // Resets the keyboard focus if the mouse focus is activated.
    private void MouseUnlocked() {
        sRuneToHighlight = "!";
    }

    // Get the pause state.
    private void GamePaused(bool bPaused) {

        // Pause.
        if (bPaused) {
            // Turning the script off stops Update and OnGUI, so the shrine UI is hidden and
            // ignores input while the game is paused.
            enabled = false;
        }

        // Unpaused.
        else {
            enabled = true;
        }
    }

    // Player was transported on to the Shrine Platform.
    private void StartOnDeck() {
        PlatState = PlatStates.OnDeck;
    }

    // Begin to activate the Shrine Encounter.
    private void StartReady() {

        // Set my state
        PlatState = PlatStates.Active;

        // Activate the Shrine mechanics
        GameManager.StartShrine();

        // Set the land to be movable again.
        WorldManagerScript.DeActivateScrolling(fShrineHomePosition - myTransform.position.x);

        GUIState = GUIStates.Main;

        sRuneToHighlight = "!";
        iKeyboardIndex = 0;

    }

    // Advertise to the game-engine that the Shrine Platform has ended.
    private void StopShrinePlatform() {

        // Continue running the game.
        GameManager.StartRunning();

        // Set the PlatState
        PlatState = PlatStates.Ended;

    }

    // Deactivate the Platform.
    public void Deactivate() {

        // Wait until the player has walked away from the Platform.
        if (PlatState != PlatStates.Ended) {
            return;
        }

        // Detach from the StageData parent.
        myTransform.parent = null;

        StrPart.Stop();
        AgiPart.Stop();
        IntPart.Stop();
        LuckPart.Stop();

        // Turn off the script. Conserves memory.
        enabled = false;
    }

    // Called by the WorldManager when the platform is added to the queue.
    public void Queue(StageData sd) {

        // Activate the Event
        StartOnDeck();

        // Move to position required for the 'Shrine Encounter' event.
        myTransform.position = sd.LandMarkTransform.position;

        // Set the StageData transform to be the parent... for coordinates only! This object is not meant to be parented.
        myTransform.parent = sd.LandMarkTransform;
    }

    // Watch for the player to get to the location.
    private void WatchPosition() {

        // Fires on the first frame the scrolling land carries the platform left of x = 6.
        // StartReady sets Active, so this runs only once.
        if (myTransform.position.x < fShrineHomePosition) {
            StartReady();
        }
    }

    // Apply the appropriate buff.
    private void ApplyBuff(string sBuff) {

        switch (sBuff) {

            case "STR":
                sMainBuff = "Strength";
                sSecondaryBuff = "HP";
                // Every god gives the same iBuffAmount. Only the buff id and the particle effect
                // differ.
                PartyBuffManager.GiveBuff(-1, "BONUSSTR", "SHRINE", 0f, iBuffAmount);
                StrPart.Play();
                break;

            case "AGI":
                sMainBuff = "Agility";
                sSecondaryBuff = "Damage";
                PartyBuffManager.GiveBuff(-1, "BONUSAGI", "SHRINE", 0f, iBuffAmount);
                AgiPart.Play();
                break;

            case "INT":
                sMainBuff = "Wisdom";
                sSecondaryBuff = "Mana";
                PartyBuffManager.GiveBuff(-1, "BONUSINT", "SHRINE", 0f, iBuffAmount);
                IntPart.Play();
                break;

            case "LUCK":
                sMainBuff = "Luck";
                sSecondaryBuff = "Gold";
                PartyBuffManager.GiveBuff(-1, "BONUSLUCK", "SHRINE", 0f, iBuffAmount);
                LuckPart.Play();
                break;
        }

        // Format our strings.
        sMainBuff = "Your party received the gift of " + sMainBuff;
        sSecondaryBuff = sSecondaryBuff + " has been increased";

        // Play our Sound
        PlaySound(PrayingSFX, 1f, 0f);

        // Switching to Finished means the next OnGUI draws the gift screen, so later god clicks or
        // hotkeys are no longer read.
        GUIState = GUIStates.Finished;
    }

    #region -------------------- GUI --------------------

    private List<Rect> HoverRectangles = new List<Rect>();

    // Draw my GUI.
    private void OnGUI() {

        if (PlatState == PlatStates.Active) {
            // Rebuilt on every OnGUI call so HoverChecker only sees rectangles drawn in this pass.
            HoverRectangles.Clear();

	        if (GUIState == GUIStates.Main) {
                DrawMainGUI();
            }
            else {
                DrawFinishedGUI();
            }

            // Raise the event
            HoverChecker.AudioHoverChecker(HoverRectangles);

            // The Focus Item
            GUI.FocusControl(sRuneToHighlight);
            // The off-screen dummy button named "!" gives FocusControl a target that highlights no
            // god; setting sRuneToHighlight to "!" clears the keyboard highlight.
            GUI.SetNextControlName("!");
            GUI.Button(new Rect(-10f, -10f, 1f, 1f), " ");
        }
    }

    // WHEN: The player walks onto the shrine platform.
    private void DrawMainGUI() {
        // Set GUI defaults.
        GUI.color = WorldColor;
        GUI.DrawTexture(new Rect(0f, Screen.height / 2 + 16f, Screen.width, 60f), LightGreyBar);
        GUI.color = GreyColor;

        #region -------------------- New Ancient Shrine Title --------------------
        GUI.skin = ShrineTitle;
        //Label
        GUI.Label(new Rect(Screen.width / 2 - 200f, Screen.height / 2 + 12f, 400f, 200f), "Ancient Shrine");
        #endregion

        #region -------------------- Subtitle --------------------
        GUI.skin = ShrineSubtitle;
        GUI.color = WorldColor;
        //Label
        GUI.Label(new Rect(0, Screen.height / 2 + 76, Screen.width, 76f), "Select a God to Worship");

        #endregion

        #region -------------------- Bottom Bar Design --------------------
        GUI.DrawTexture(new Rect(Screen.width / 2 - 137, Screen.height - 40, 274, 27), DetailBarLong);
        #endregion

        // Start tiling our Gods.
        Rect TR = new Rect(Screen.width / 2 - 24 - 56 - 112, Screen.height / 2 + 100 + 40, 48, 48);

        #region -------------------- STR --------------------
        // Title
        GUI.skin = ShrineTitle;
        GUI.color = WorldColor;

        GUI.SetNextControlName("STRRune");

        // Button
        if (GUI.Button(new Rect(TR.x, TR.y, TR.width, 128f), new GUIContent(" ", "STRRune")) || GUI.GetNameOfFocusedControl() == "STRRune" && TestKeyPress(KeyCode.Return) || TestKeyPress(KeyCode.S)) {
			ApplyBuff("STR");
        }

        // The hover and click area is 128 tall, taller than the 48x48 icon, so it also covers the
        // name and description labels below it.
        HoverRectangles.Add(new Rect(TR.x, TR.y, TR.width, 128f));

        // GUI.tooltip is the tooltip of the control under the mouse, so this tracks mouse hover
        // only, not keyboard focus.
        hover = GUI.tooltip;

        // The outline behind the image.
		if (hover == "STRRune") {
            GUI.DrawTexture(TR, ShrineOutline);

            // And the tint.
            GUI.color = new Color(254f, 103f, 103f, 255f) / 255f;
        }
		else {
            GUI.color = WorldColorLight;
        }
		
		GUI.DrawTexture(TR, ShrineSTR);

        // God name.
        GUI.skin = GodTitle;
        GUI.Label(new Rect(TR.x, TR.y + 55, 48, 10), "Strength");

        // God Description
        GUI.skin = GodDescription;
        GUI.Label(new Rect(TR.x, TR.y + 80, 48, 10), "(Bonus Health)");

        // Translate back to normal.
        GUI.color = Color.white;
        #endregion

        TR = new Rect(TR.x + 112, TR.y, TR.width, TR.height);

        #region -------------------- AGI --------------------
        // Title
        GUI.skin = ShrineTitle;
        GUI.color = WorldColor;

        GUI.SetNextControlName("AGIRune");


        // Button
        if (GUI.Button(new Rect(TR.x, TR.y, TR.width, 128f), new GUIContent(" ", "AGIRune")) || GUI.GetNameOfFocusedControl() == "AGIRune" && TestKeyPress(KeyCode.Return) || TestKeyPress(KeyCode.A)) {
			ApplyBuff("AGI");
        }

        HoverRectangles.Add(new Rect(TR.x, TR.y, TR.width, 128f));

        hover = GUI.tooltip;

        // The outline behind the image.
		if (hover == "AGIRune") {
            GUI.DrawTexture(TR, ShrineOutline);

            // And the tint.
            GUI.color = new Color(122f, 255f, 70f, 255f) / 255f;
        }
		else {
            GUI.color = WorldColorLight;
        }

		GUI.DrawTexture(TR, ShrineAGI);

        // God name.
        GUI.skin = GodTitle;
        GUI.Label(new Rect(TR.x, TR.y + 55, 48, 10), "Agility");

        // God description
        GUI.skin = GodDescription;
        GUI.Label(new Rect(TR.x, TR.y + 80, 48, 10), "(Bonus Damage)");
       
        // Translate back to normal.
        GUI.color = Color.white;
        #endregion

        TR = new Rect(TR.x + 112, TR.y, TR.width, TR.height);

        #region -------------------- INT --------------------
        // Title
        GUI.skin = ShrineTitle;
        GUI.color = WorldColor;

        GUI.SetNextControlName("INTRune");

        // Button
        if (GUI.Button(new Rect(TR.x, TR.y, TR.width, 128f), new GUIContent(" ", "INTRune")) || GUI.GetNameOfFocusedControl() == "INTRune" && TestKeyPress(KeyCode.Return) || TestKeyPress(KeyCode.W)) {
			ApplyBuff("INT");
        }

        HoverRectangles.Add(new Rect(TR.x, TR.y, TR.width, 128f));

        hover = GUI.tooltip;

        // The outline behind the image.
		if (hover == "INTRune") {
            GUI.DrawTexture(TR, ShrineOutline);

            // And the tint.
            GUI.color = new Color(95f, 222f, 254f, 255f) / 255f;
        }
		else {
            GUI.color = WorldColorLight;
        }

		GUI.DrawTexture(TR, ShrineINT);

        // God names
        GUI.skin = GodTitle;
        GUI.Label(new Rect(TR.x, TR.y + 55, 48, 10), "Wisdom");

        // God description
        GUI.skin = GodDescription;
        GUI.Label(new Rect(TR.x, TR.y + 80, 48, 10), "(Bonus Mana)");
      
        // Translate back to normal.
        GUI.color = Color.white;
        #endregion

        TR = new Rect(TR.x + 112, TR.y, TR.width, TR.height);

        #region -------------------- LUCK --------------------
        // Title
        GUI.skin = ShrineTitle;
        GUI.color = WorldColor;

        GUI.SetNextControlName("LUCKRune");

        // Button
        if (GUI.Button(new Rect(TR.x, TR.y, TR.width, 128f), new GUIContent(" ", "LUCKRune")) || GUI.GetNameOfFocusedControl() == "LUCKRune" && TestKeyPress(KeyCode.Return) || TestKeyPress(KeyCode.L)) {
			ApplyBuff("LUCK");
        }

        HoverRectangles.Add(new Rect(TR.x, TR.y, TR.width, 128f));

        hover = GUI.tooltip;

        // The outline behind the image.
		if (hover == "LUCKRune") {
            GUI.DrawTexture(TR, ShrineOutline);

            // And the tint.
            GUI.color = new Color(251f, 180f, 42f, 255f) / 255f;
        }
		else {
            GUI.color = WorldColorLight;
        }

		GUI.DrawTexture(TR, ShrineLUCK);

        // God Names
        GUI.skin = GodTitle;
        GUI.Label(new Rect(TR.x, TR.y + 55, 48, 10), "Luck");

        // God Description
        GUI.skin = GodDescription;
        GUI.Label(new Rect(TR.x, TR.y + 80, 48, 10), "(Bonus Gold)");

        #endregion
    }

    // WHEN: The player receives the buff.
    private void DrawFinishedGUI() {

        // Clears keyboard focus so no god rune stays highlighted on the gift screen.
        sRuneToHighlight = "!";

        // Set GUI defaults.
        GUI.color = WorldColor;
        GUI.DrawTexture(new Rect(0, Screen.height / 2 + 16f, Screen.width, 60f), LightGreyBar);

        // Bottom Bar Design
        GUI.DrawTexture(new Rect(Screen.width / 2 - 137, Screen.height - 40, 274, 27), DetailBarLong);

        GUI.color = GreyColor;

        #region -------------------- Ancient Shrine Title --------------------
        GUI.skin = ShrineTitle;
        GUI.Label(new Rect(Screen.width / 2 - 200, Screen.height / 2 + 12, 400f, 200f), "Ancient Shrine");
        #endregion

        #region -------------------- Main Stat Increase --------------------
        GUI.skin = GiftText;
        GUI.color = WorldColorLight;

        GUI.Label(new Rect(Screen.width / 2 - 200, Screen.height / 2 + 145, 400f, 200f), sMainBuff);
        #endregion

        // Exit Button
        GUI.color = Color.white;
        GUI.skin = GreatButton;
		// Return also confirms here, so if one Return both picks a god and reaches this screen in
		// a later event, the run may continue at once. StopShrinePlatform sets Ended, which stops
		// OnGUI drawing.
		if (GUI.Button(new Rect(Screen.width / 2 - 64, Screen.height - 125, 128, 64), "Great") || TestKeyPress(KeyCode.G) || TestKeyPress(KeyCode.Return)) {
			StopShrinePlatform();
            EventHandler.TriggerPlayMouseDownSound(null, 1f, 0.1f);
        }

        HoverRectangles.Add(new Rect(Screen.width / 2 - 64, Screen.height - 125, 128, 64));

    }
    #endregion

    private void PlaySound(AudioClip Clip, float fVolumeModifier, float fPitch) {

		// First assign the general volume to the volume for the music.
		audio.volume = SaveData.fAudioVolume * fVolumeModifier;

		// Then assign the pitch
		audio.pitch = 1f;

		if (fPitch != 0f) {
			// fPitch is a spread around 1. With 0.1, the pitch is random in 0.9..1.1. With 0, the
			// pitch stays at exactly 1.
			audio.pitch = Random.Range(1f - fPitch, 1f + fPitch);
		}

		// Finally, play one shot of the clip.
		audio.PlayOneShot(Clip);
    }

    /// <summary>
    /// Lifecycle is Idle → OnDeck (Queue) → Active (home position reached) → Ended (confirm).
    /// Deactivate acts only in Ended.
    /// </summary>
    enum PlatStates {
        Idle,
        OnDeck,
        Active,
        Ended
    }

    enum GUIStates {
        Main,
        Finished
    }
}
