/*
 * Runs the exit platform at the end of a stage and the screens shown once the party reaches it.
 * Queue parks the platform on a stage landmark and marks it on deck. Update then watches its x
 * position until it scrolls past fExitHomePosition, when StartReady halts scrolling and records
 * the unlock in the save. OnGUI draws whichever screen GUIState names while the platform is
 * Active, and two coroutines move it from the title screen through the story book to the unlock
 * and party screens. StopExitPlatform resumes running and sets Ended, after which Deactivate can
 * detach the platform.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class ExitPlatform : MonoBehaviour {
	private WorldManager WorldManagerScript;
	private Transform myTransform;
	private PlatStates PlatState;
	private GUIStates GUIState;
	private Color WorldColor;
	private Color WorldColorLight;
	/// <summary>
	/// World x the platform must scroll below to trigger the exit; StartReady also passes the gap
	/// between this and the current x to DeActivateScrolling, e.g. a platform at x 5.8 passes 0.2.
	/// </summary>
	private float fExitHomePosition = 6.0f;
	private List<HeroTemplate> PartyMembers = new List<HeroTemplate>();
	public GUISkin Title;
	public GUISkin Subtitle;
	public GUISkin Details;
	public GUISkin DoneButton;
    public GUISkin BookDoneButton;
	public GUISkin ReReadButton;
	public Texture LightGreyBar;
	public Texture LevelUnlockedPortrait;
	public Texture WhiteBackground;
	public Texture StoryPage;
	public Texture BarDetail;
	public string LevelUnlockedName;
	public string BookName;
	/// <summary>
	/// Each channel is divided by 255, giving about 0.157 for red, green and blue and 1 for alpha.
	/// </summary>
	private Color GreyColor = new Color(40f, 40f, 40f, 255f)/255;
	/// <summary>
	/// Read from the save in Start, before UnlockNextLevel writes this visit's unlock, so it tells
	/// whether the next dungeon was open before this run.
	/// </summary>
	private bool bUnlockedAlready;
	/// <summary>
	/// Stays 0 except on Farmlands (2) and Castle (3); 0 means the party upgrade screen is skipped
	/// after the book.
	/// </summary>
	private int iNewPartySize;
	private ParticleSystem ActivateBookParticle;
	public AudioClip Gong;
	/// <summary>
	/// Cleared and refilled on every OnGUI call with the rectangles of the buttons drawn in that
	/// event.
	/// </summary>
	private List<Rect> HoverRectangles = new List<Rect>();

	void Start () {
		myTransform = transform;
		GameObject WorldManager = GameObject.Find ("WorldManager");
		WorldManagerScript = WorldManager.GetComponent<WorldManager>();
        // Needs a child named BookActivate carrying a ParticleSystem; StartBookCoroutine plays it.
        ActivateBookParticle = myTransform.FindChild("BookActivate").gameObject.GetComponent<ParticleSystem>();

		PlatState = PlatStates.Idle;
		WorldColor = MiscValues.GetWorldColor();
		// Averages the world color with two whites, moving it two thirds of the way to white; e.g.
		// red (1,0,0,1) gives (1, 0.667, 0.667, 1).
		WorldColorLight = (WorldColor + Color.white + Color.white)/3;
		// Must run here, before any StartReady, so bUnlockedAlready reflects the save as loaded
		// rather than after this level's unlock.
		CheckPlatformStatus();
		renderer.enabled = false;
		// Matched by the unsubscribe in OnDestroy so the event never calls into a destroyed
		// platform.
		EventHandler.GamePaused += GamePaused;

    }
	
	void OnDestroy() {
        EventHandler.GamePaused -= GamePaused;
	}

    /// <summary>
    /// Disabling the component stops Unity from calling Update and OnGUI, so the position check and
    /// all screens freeze while paused.
    /// </summary>
    void GamePaused(bool bPaused) {
        if (bPaused) {
            enabled = false;
        } else {
            enabled = true;
        }
    }

	/// <summary>
	/// Only polls while OnDeck; StartReady switches to Active, so the exit sequence starts once per
	/// Queue.
	/// </summary>
	void Update () {
		if (PlatState == PlatStates.OnDeck) {
			WatchPosition();
		}
	}

	/// <summary>
	/// Reads the current GUI event, so it is only meaningful inside OnGUI and is true just for a
	/// key-down event of that key.
	/// </summary>
	bool TestKeyPress(KeyCode Key) {
		if (Event.current.type == EventType.keyDown && Event.current.keyCode == Key) {
			return true;
		}
		return false;
	}
	
	void StartOnDeck() {
		PlatState = PlatStates.OnDeck;
	}

	void StartReady() {
		PlatState = PlatStates.Active;
		GameManager.StartExit();
		WorldManagerScript.DeActivateScrolling(fExitHomePosition - myTransform.position.x);
		UnlockNextLevel();

		// On Forge the party gets enough XP to reach full level and a full heal; the FullLevel
		// effects started here are stopped in StopExitPlatform.
		if (Application.loadedLevelName == "Forge") {
			PartyManager.GiveXPToParty(99999999, false);
			foreach (var hero in PartyManager.GetPartyList()) {
				PartyManager.HealHero(100, hero.iPartyID, true, false, false);
				EventHandler.TriggerPlayEffect("FullLevel", hero.iPartyID);
			}
		}

		// A dungeon already open skips the book and shows the Read Again / Done screen; otherwise
		// the gong and book sequence starts.
		if (bUnlockedAlready) {
			GUIState = GUIStates.AlreadyUnlocked;
		} else {
			GUIState = GUIStates.Main;
			StartCoroutine(StartBookCoroutine());
		}
	}

	void StopExitPlatform() {
		GameManager.StartRunning();
		PlatState = PlatStates.Ended;
		foreach (var hero in PartyManager.GetPartyList()) {
            EventHandler.TriggerStopEffect("FullLevel", hero.iPartyID);
		}
	}

	/// <summary>
	/// Does nothing unless the platform has Ended, so an on-deck or active platform stays attached
	/// and enabled.
	/// </summary>
	public void Deactivate() {
		if (PlatState == PlatStates.Ended) {
			myTransform.parent = null;
			enabled = false;	
		}
	}

	/// <summary>
	/// Parenting to the landmark makes the platform move with it, which is what later carries its x
	/// below fExitHomePosition.
	/// </summary>
	public void Queue(StageData sd) {
		StartOnDeck();

		myTransform.position = sd.LandMarkTransform.position;
		myTransform.parent = sd.LandMarkTransform;
	}

	void WatchPosition() {
		if (myTransform.position.x < fExitHomePosition) {
			StartReady();
		}
	}

	void CheckPlatformStatus() {
		SaveLoad.Load();
		// Each level is compared with the unlock count its own completion writes in
		// UnlockNextLevel; e.g. Ruins with a count of 2 gives false, with 3 or more true. Any
		// other level name counts as already unlocked.
		if (Application.loadedLevelName == "Farmlands" && SaveData.iSaveDataDungeonsUnlocked < 2) {
			bUnlockedAlready = false;
		} else if (Application.loadedLevelName == "Ruins" && SaveData.iSaveDataDungeonsUnlocked < 3) {
			bUnlockedAlready = false;
		} else if (Application.loadedLevelName == "Castle" && SaveData.iSaveDataDungeonsUnlocked < 4) {
			bUnlockedAlready = false;
		} else if (Application.loadedLevelName == "Outlands" && SaveData.iSaveDataDungeonsUnlocked < 5) {
			bUnlockedAlready = false;
		} else if (Application.loadedLevelName == "Pass" && SaveData.iSaveDataDungeonsUnlocked < 6) {
			bUnlockedAlready = false;
		} else if (Application.loadedLevelName == "Forge" && SaveData.iSaveDataDungeonsUnlocked < 7) {
			bUnlockedAlready = false;
		} else {
			bUnlockedAlready = true;
		}

		// Other levels keep the default 0.
		if (Application.loadedLevelName == "Farmlands") {
			iNewPartySize = 2;
		} else if (Application.loadedLevelName == "Castle") {
			iNewPartySize = 3;
		}
    }

    /// <summary>
    /// Sequence: gong and particles, 2 s pause, fade to white over 1 s, 1 s hold while fully white,
    /// switch to the Book screen, then fade back out over 1 s.
    /// </summary>
    IEnumerator StartBookCoroutine() {
        PlaySound(Gong, 1f, 0);
		MiscValues.SetStoryActiveOrNot(true);
        ActivateBookParticle.Play();
		yield return new WaitForSeconds(2f);
		EventHandler.TriggerScreenFade(new Color(1f, 1f, 1f, 1f), 1f);
		// Add another short delay while the screen is faded in full.
		yield return new WaitForSeconds(1f);
		GUIState = GUIStates.Book;
		EventHandler.TriggerScreenFade(new Color(1f, 1f, 1f, 0f), 1f);
	}

	/// <summary>
	/// DrawBookGUI has already started a 0.1 s fade to white; this waits 0.5 s so the screen swap
	/// happens behind the white, then fades out.
	/// </summary>
	IEnumerator StopBookCoroutine() {
		yield return new WaitForSeconds(0.5f);
		MiscValues.SetStoryActiveOrNot(false);

		// The party screen appears only on a first unlock of a level with a new party size; it
		// then leads on to LevelUnlock.
		if (iNewPartySize > 0 && !bUnlockedAlready) {
			GUIState = GUIStates.PartyUnlock;
		} else {
			GUIState = GUIStates.LevelUnlock;
		}
		EventHandler.TriggerScreenFade(new Color(1f, 1f, 1f, 0f), 0.5f);
	}

	void OnGUI () {
		// Nothing is drawn unless Active, so after StopExitPlatform sets Ended the screens
		// disappear.
		if (PlatState == PlatStates.Active) {
			HoverRectangles.Clear();

			if (GUIState == GUIStates.Main) {
				DrawMainGUI();
			} else if (GUIState == GUIStates.LevelUnlock) {
				DrawUnlockGUI();
			} else if (GUIState == GUIStates.PartyUnlock) {
				DrawPartyGUI();
			} else if (GUIState == GUIStates.AlreadyUnlocked) {
				DrawUnlockedGUI();
			} else if (GUIState == GUIStates.Book) {
				DrawBookGUI();
			} else if (GUIState == GUIStates.Loading) {
				DrawLoading();
			}
			HoverChecker.AudioHoverChecker(HoverRectangles);
		}
	}

	void DrawLoading() {
		GUI.color = WorldColor;
		GUI.DrawTexture(new Rect(0, Screen.height / 2 + 16, Screen.width, 76), LightGreyBar);

		GUI.color = GreyColor;
		GUI.skin = Title;
		GUI.Label(new Rect(0, Screen.height / 2 + 20, Screen.width, 200), "World Unlocked");

		GUI.skin = ReReadButton;
		GUI.color = WorldColorLight;
		GUI.Label(new Rect(Screen.width/ 2 - 150, Screen.height / 2 + 125, 300, 150), "Loading...");
	}

	void DrawBookGUI() {
		// Oversized by 100 pixels so the white background covers the whole screen.
		GUI.DrawTexture(new Rect(0, 0, Screen.width + 100, Screen.height + 100), WhiteBackground);
		GUI.DrawTexture(new Rect(Screen.width/2 - 240, 0, 480, 640), StoryPage);

        GUI.skin = BookDoneButton;
        GUI.color = Color.white;
        // Return and C are read from the GUI event, not through Input, because this check runs once
        // for every OnGUI event in a frame.
        if (GUI.Button(new Rect(Screen.width / 2 - 56, Screen.height - 128, 112, 32), "Continue") || TestKeyPress(KeyCode.Return) || TestKeyPress(KeyCode.C)) {
            EventHandler.TriggerScreenFade(new Color(1f, 1f, 1f, 1f), 0.1f);
            StartCoroutine(StopBookCoroutine());
            EventHandler.TriggerPlayMouseDownSound(null, 1f, 0.1f);
        }
		HoverRectangles.Add(new Rect(Screen.width / 2 - 56, Screen.height - 128, 112, 32));
	}

	void DrawUnlockedGUI() {
		GUI.color = WorldColor;
		GUI.DrawTexture(new Rect(0, Screen.height / 2 + 16, Screen.width, 76), LightGreyBar);

        GUI.color = WorldColor;
        GUI.DrawTexture(new Rect(0, Screen.height - 15, Screen.width, 1), LightGreyBar);
		GUI.DrawTexture(new Rect(Screen.width/2 - 17, Screen.height - 22, 35, 15), BarDetail);

		GUI.color = GreyColor;
		GUI.skin = Title;
		GUI.Label(new Rect(Screen.width/ 2 - 200, Screen.height / 2 + 20, 400, 200), BookName);

		GUI.skin = ReReadButton;
		GUI.color = Color.white;
		// Replays the book; because bUnlockedAlready is true, StopBookCoroutine then goes to
		// LevelUnlock rather than back to this screen.
		if (GUI.Button(new Rect(Screen.width / 2 - 128, Screen.height - 190, 256, 42), "Read Again") || TestKeyPress(KeyCode.R) || TestKeyPress(KeyCode.A)) {
			GUIState = GUIStates.Main;
			StartCoroutine(StartBookCoroutine());
			EventHandler.TriggerPlayMouseDownSound(null, 1f, 0.1f);
		}
		HoverRectangles.Add(new Rect(Screen.width / 2 - 128, Screen.height - 190, 256, 42));

		GUI.skin = DoneButton;
		GUI.color = Color.white;
		if (GUI.Button(new Rect(Screen.width / 2 - 56, Screen.height - 100, 112, 32), "Done") || TestKeyPress(KeyCode.D) || TestKeyPress(KeyCode.Return)) {
			StopExitPlatform();
			EventHandler.TriggerPlayMouseDownSound(null, 1f, 0.1f);
		}
		HoverRectangles.Add(new Rect(Screen.width / 2 - 56, Screen.height - 100, 112, 32));
	}

	void DrawMainGUI() {
		GUI.color = WorldColor;
		GUI.DrawTexture(new Rect(0, Screen.height / 2 + 16, Screen.width, 76), LightGreyBar);

		GUI.color = GreyColor;
		GUI.skin = Title;
		GUI.Label(new Rect(Screen.width/ 2 - 200, Screen.height / 2 + 20, 400, 200), BookName);
	}

	void DrawUnlockGUI() {
		GUI.color = WorldColor;
		GUI.DrawTexture(new Rect(0, Screen.height / 2 + 16, Screen.width, 76), LightGreyBar);

		GUI.color = GreyColor;
		GUI.skin = Title;

		// Forge has no next level, so it shows a final message and a single Done button instead of
		// the travel choices.
		if (Application.loadedLevelName == "Forge") {
			GUI.Label(new Rect(0, Screen.height / 2 + 20, Screen.width, 200), "Congratulations");
			GUI.skin = Details;
			GUI.color = WorldColorLight;
			GUI.Label(new Rect(Screen.width/ 2 - 150, Screen.height / 2 + 125, 300, 150), "Together, the books grant\nimmeasurable power.\n\nYour party has levelled fully!");

            GUI.color = WorldColor;
            GUI.DrawTexture(new Rect(-60, Screen.height - 28, (Screen.width/2), 1), LightGreyBar);
            GUI.DrawTexture(new Rect((Screen.width/2) + 60, Screen.height - 28, (Screen.width/2), 1), LightGreyBar);

            GUI.skin = DoneButton;
			GUI.color = Color.white;
			if (GUI.Button(new Rect(Screen.width / 2 - 56, Screen.height - 44, 112, 32), "Done") || TestKeyPress(KeyCode.D) || TestKeyPress(KeyCode.Return)) {
                EventHandler.TriggerPlayMouseDownSound(null, 1f, 0.1f);
                // Shows the party screen when a new party size is set; otherwise ends the exit.
                if (iNewPartySize > 0) {
					GUIState = GUIStates.PartyUnlock;
				} else {
					StopExitPlatform();
				}
			}
			HoverRectangles.Add(new Rect(Screen.width / 2 - 56, Screen.height - 44, 112, 32));
		} else {
			GUI.Label(new Rect(0, Screen.height / 2 + 20, Screen.width, 200), "World Unlocked");
			GUI.color = Color.white;
			GUI.skin = Details;
			GUI.DrawTexture(new Rect(Screen.width/ 2 - 32, Screen.height / 2 + 120, 64, 64), LevelUnlockedPortrait);
	
			GUI.skin = ReReadButton;
			GUI.color = Color.white;
			// Resets buffs, health and run stats before loading the next dungeon in the fixed
			// chain Farmlands, Ruins, Castle, Outlands, Pass, Forge.
			if (GUI.Button(new Rect(Screen.width / 2 - 56, Screen.height - 125, 112, 50), "Let's Go") || TestKeyPress(KeyCode.L) || TestKeyPress(KeyCode.G) || TestKeyPress(KeyCode.Return)) {
                EventHandler.TriggerPlayMouseDownSound(null, 1f, 0.1f);
				PartyBuffManager.ClearBuffList(-1);
                PartyManager.HealHero(100, -1, true, false, false);
                GameManager.SetContinueGame(false);
				MiscValues.ClearAllStats();

				// Set before the load so any OnGUI calls until the scene changes draw the Loading
				// screen; a level outside the chain loads nothing.
				GUIState = GUIStates.Loading;

				switch(Application.loadedLevelName) {
				case "Farmlands":
					Application.LoadLevel("Ruins");
					break;
				case "Ruins":
					Application.LoadLevel("Castle");
					break;
				case "Castle":
					Application.LoadLevel("Outlands");
					break;
				case "Outlands":
					Application.LoadLevel("Pass");
					break;
				case "Pass":
					Application.LoadLevel("Forge");
					break;
				default:
					break;
				}
			}
			HoverRectangles.Add(new Rect(Screen.width / 2 - 56, Screen.height - 125, 112, 50));

			GUI.skin = DoneButton;
			GUI.color = Color.white;
			// Stays in the current level: running resumes and the screens close.
			if (GUI.Button(new Rect(Screen.width / 2 - 56, Screen.height - 45, 112, 32), "Stay Here") || TestKeyPress(KeyCode.S) || TestKeyPress(KeyCode.H)) {
                EventHandler.TriggerPlayMouseDownSound(null, 1f, 0.1f);
				StopExitPlatform();
			}
			HoverRectangles.Add(new Rect(Screen.width / 2 - 56, Screen.height - 45, 112, 32));
		}
	}

	void DrawPartyGUI() {
		GUI.color = WorldColor;
		GUI.DrawTexture(new Rect(0, Screen.height / 2 + 16, Screen.width, 76), LightGreyBar);

		GUI.color = GreyColor;
		GUI.skin = Title;
		GUI.Label(new Rect(0, Screen.height / 2 + 20, Screen.width, 200), "Party Upgrade");
			
		GUI.skin = Details;
		GUI.color = WorldColorLight;
		// The count comes from iNewPartySize, so only 2 or 3 appear here.
		GUI.Label(new Rect(Screen.width/ 2 - 150, Screen.height / 2 + 150, 300, 76), "You can now start a quest with \n" + iNewPartySize + " party members!");

		GUI.color = WorldColor;
        GUI.DrawTexture(new Rect(-60, Screen.height - 28, (Screen.width/2), 1), LightGreyBar);
        GUI.DrawTexture(new Rect((Screen.width/2) + 60, Screen.height - 28, (Screen.width/2), 1), LightGreyBar);

        GUI.skin = DoneButton;
		GUI.color = Color.white;
		// Returns to the LevelUnlock screen, which then offers travel or staying.
		if (GUI.Button(new Rect(Screen.width / 2 - 56, Screen.height - 44, 112, 32), "Done") || TestKeyPress(KeyCode.D) || TestKeyPress(KeyCode.Return)) {
			GUIState = GUIStates.LevelUnlock;
			EventHandler.TriggerPlayMouseDownSound(null, 1f, 0.1f);
		}
		HoverRectangles.Add(new Rect(Screen.width / 2 - 56, Screen.height - 44, 112, 32));
	}

	/// <summary>
	/// Writes the unlock count this level grants, matching the thresholds in CheckPlatformStatus;
	/// Forge writes 10, and unlisted levels write nothing.
	/// </summary>
	void UnlockNextLevel() {
		switch(Application.loadedLevelName) {
			case "Farmlands":
				SaveData.SetDungeonUnlock(2);
			break;
			
			case "Ruins":
				SaveData.SetDungeonUnlock(3);
			break;

			case "Castle":
				SaveData.SetDungeonUnlock(4);
			break;

			case "Outlands":
				SaveData.SetDungeonUnlock(5);
			break;

			case "Pass":
				SaveData.SetDungeonUnlock(6);
			break;

			case "Forge":
				SaveData.SetDungeonUnlock(10);
				break;
		}
	}

	/// <summary>
	/// Volume is the saved audio volume times fVolumeModifier. Pitch is reset to 1 and, when fPitch
	/// is non-zero, randomised in [1 - fPitch, 1 + fPitch]; e.g. 0.1 gives 0.9 to 1.1, while the
	/// gong passes 0 and always plays at 1.
	/// </summary>
	void PlaySound(AudioClip Clip, float fVolumeModifier, float fPitch) {
		audio.volume = SaveData.fAudioVolume*fVolumeModifier;
		audio.pitch = 1f;
		if (fPitch != 0) audio.pitch = UnityEngine.Random.Range(1f-fPitch, 1f+fPitch);
		audio.PlayOneShot(Clip);
	}

	/// <summary>
	/// Platform lifecycle in order: Idle until Queue, OnDeck while scrolling in, Active while the
	/// screens show, Ended after StopExitPlatform.
	/// </summary>
	enum PlatStates {
		Idle = 0,
		OnDeck,
		Active,
		Ended
	}

	/// <summary>
	/// Picks which screen OnGUI draws while the platform is Active.
	/// </summary>
	enum GUIStates {
		Main = 0,
		LevelUnlock,
		PartyUnlock,
		AlreadyUnlocked,
		Book,
		Loading
	}
}
