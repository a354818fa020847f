/*
 * Draws and runs the pause overlay, a corner pause button and the audio and resolution options.
 * Esc, the corner button, R and the Resume button all go through TogglePauseMenu, which flips
 * bPaused, sets Time.timeScale and raises the game-paused event; OnGUI draws the menu only while
 * bPaused is set. Each OnGUI pass rebuilds HoverRectangles from the controls it draws and hands
 * them to HoverChecker. Volume and resolution choices are written through SaveData.SetGameOptions
 * as they change and again on unpause.
 */
using UnityEngine;
using System.Collections.Generic;

public class PauseMenu : MonoBehaviour
{
	private bool bPaused;
	
	public Texture BackgroundTexture;
	public Texture Colorables;
	
	public Texture BackgroundTextureMobile;
	public Texture ColorablesMobile;
	
	public Texture ProgressArrow;
	public Texture BackgroundCurtain;
	
	public GUISkin PauseTitle;
	public GUISkin ProgressTitle;
	public GUISkin AudioGUI;
	public GUISkin ResumeButton;
    public GUISkin QuitButton;
    public GUISkin PauseButton;
	
	public GUISkin OptionsItems;
	public GUISkin OptionsSmallDisplay;
	
	/// <summary>
	/// Width in pixels, 0 to 143, set from dungeon progress each time the menu opens.
	/// </summary>
	private int xProgressOffset;

	private float fAudioVolume;
	private float fMusicVolume;
	/// <summary>
	/// Last volumes seen by DrawPauseMenu; a difference from the slider values triggers a save.
	/// </summary>
	private float fOldAudioVolume;
	private float fOldMusicVolume;
	
    private Color WorldColor;
	
	private List<Rect> HoverRectangles = new List<Rect>();
	/// <summary>
	/// Whether the game was in the Running state when the menu opened; if not, DrawPauseMenu adds a
	/// backdrop curtain.
	/// </summary>
	private bool bRunning;
	
	/// <summary>
	/// Local copy of the resolution choice: 0 selects 480x640, 1 selects 1024x640.
	/// </summary>
	private int iResolution;
	public Texture DifficultyButtonSelected;
	
	// Use this for initialization
	void Start () 
	{
		WorldColor = MiscValues.GetWorldColor();
		
		iResolution = SaveData.iResolutionSetting;
		
		EventHandler.GameOver += GameOver;
	}
	
	void OnDestroy()
	{
		EventHandler.GameOver -= GameOver;
	}
	
    /// <summary>
    /// Disabling the component stops Update and OnGUI, so after game over neither Esc nor the pause
    /// button can open the menu.
    /// </summary>
    void GameOver()
    {
        enabled = false;
    }
	
	// Update is called once per frame
	void Update () 
	{
		KeyboardListener();
        
        // Screen resolution adjustment
        if (!MiscValues.IsTouchMode() && Screen.fullScreen)
        {
            // On desktop, any switch to fullscreen is undone each frame by going back to a window
            // at the chosen size.
            if (iResolution == 0)
            {
                Screen.SetResolution(480, 640, false);
            }
            else
            {
                Screen.SetResolution(1024, 640, false);
            }
        }
	}
	
    void KeyboardListener()
    {
		// Pausing is blocked while a story sequence is active; OnGUI applies the same check.
		if ( MiscValues.IsStoryActive() )
		{
			return;	
		}
		
		// Listen for ESC key
        if (Input.GetKeyDown(KeyCode.Escape))
        {
			TogglePauseMenu();
			EventHandler.TriggerPlayMouseDownSound(null, 1.0f, 0.1f);
        }
    }
	
	void TogglePauseMenu()
	{
		// Unpausing restores normal time and stores the volumes held by the sliders, passing true
		// as the last argument instead of the false used while dragging.
		if ( bPaused ) // If we're already paused just unpause
		{
			bPaused = false;
			Time.timeScale = 1;
			EventHandler.TriggerGamePaused(false);
			SaveData.SetGameOptions(SaveData.iDifficultySetting, SaveData.iResolutionSetting, SaveData.bColorBlindMode, fAudioVolume, fMusicVolume, true);
		}
		else // if it's not paused then pause and re-init the pause menu
		{
			// Sampled each time the menu opens so the curtain choice matches the current game
			// state.
			if ( GameManager.AreWeIn("Running") )
			{
				bRunning = true;	
			}
			else
			{
				bRunning = false;	
			}
			bPaused = true;
			// A time scale of zero freezes Time.deltaTime-driven movement until the menu closes.
			Time.timeScale = 0;
			
			EventHandler.TriggerGamePaused(true);
			
			// Hide cards before rendering the pause menu
			EventHandler.TriggerHideHeroCard();
			
			CalculateDungeonProgress();
			
			// Sliders start from the saved volumes each time the menu opens.
			fAudioVolume = SaveData.fAudioVolume;
			fMusicVolume = SaveData.fMusicVolume;
		}
	}
	
	void CalculateDungeonProgress()
	{
		int iProgress = MiscValues.GetDungeonProgress();
		
		// Scales a percentage onto 143 pixels: 50 gives 71.5, truncated to 71; values over 100 or
		// below 0 are clamped to the ends.
		xProgressOffset = (int)(143 * iProgress * 0.01f);	
		xProgressOffset = Mathf.Clamp( xProgressOffset, 0, 143);
	}
	
    void OnGUI()
    {
		if ( MiscValues.IsStoryActive() )
		{
			return;	
		}
		
		// Cleared on every OnGUI call so the list holds only the controls drawn in this pass.
		HoverRectangles.Clear();
		
		// Pause menu logic and UI
		if ( bPaused )
		{
			DrawPauseMenu();
		}
		
		// If it's visible we want pause button on top
		GUI.skin = PauseButton;
		if (GUI.Button(new Rect(Screen.width - 24, 0, 18, 24), string.Empty))
		{
            TogglePauseMenu();
			EventHandler.TriggerPlayMouseDownSound(null, 1.0f, 0.1f);	
		}
		HoverRectangles.Add(new Rect(Screen.width - 24, 0, 18, 24));
		
		HoverChecker.AudioHoverPauseChecker(HoverRectangles);
    }
	
	void DrawPauseMenu()
	{
		// Background curtain so we don't play with anything else if we're not running
        if (!bRunning)
        {
            // Starts 10 pixels below screen centre and runs a full screen height, so it covers the
            // lower area beneath the menu.
            GUI.DrawTexture(new Rect((Screen.width / 2) - 185, (Screen.height / 2) + 10, 370, Screen.height), BackgroundCurtain);
        }
		
		Rect rBackground = new Rect((Screen.width / 2) - 150, (Screen.height / 2) - 220, 300, 420);
        if ( MiscValues.IsTouchMode() )
        {
            // Touch mode uses a shorter 320-pixel panel, and every control below is shifted up to
            // fit it.
            rBackground = new Rect((Screen.width / 2) - 150, (Screen.height / 2) - 175, 300, 320);
            GUI.DrawTexture(rBackground, BackgroundTextureMobile);
        }
        else
        {
            GUI.DrawTexture(rBackground, BackgroundTexture);    
        }
		
		// Tints the colorable overlay halfway between the world color and white; a pure red world
		// (1,0,0) gives (1,0.5,0.5).
		GUI.color = (WorldColor + Color.white) / 2;
        if (MiscValues.IsTouchMode())
        {
            GUI.DrawTexture(rBackground, ColorablesMobile);
        }
        else
        {
            GUI.DrawTexture(rBackground, Colorables);    
        }
		
		GUI.skin = PauseTitle;
		
		// Dark gray title color
		GUI.color = new Color(60, 60, 60, 255) / 255;
		GUI.Label(new Rect(rBackground.x, rBackground.y + 16, rBackground.width, 30), "Pause");
		
        // Vertical offsets are measured from the panel's top edge; touch mode replaces them with
        // tighter values.
        int iAudioYPos = 186;
        int iMusicYPos = 242;
		if ( !MiscValues.IsTouchMode() )
		{
            int iResolutionYPos = (Screen.height / 2) - 140;
            
            // Resolution options
            GUI.skin = AudioGUI;
            GUI.color = (WorldColor + Color.white) / 2;
            GUI.Label(new Rect((Screen.width / 2) - 200, iResolutionYPos, 400, 40), "Screen Resolution");
            
            GUI.skin = OptionsItems;
            // The two 24-pixel buttons sit 30 pixels left and right of centre; the selected one
            // gets DifficultyButtonSelected drawn over it.
            if (GUI.Button(new Rect((Screen.width / 2) - 12 - 30, iResolutionYPos + 30, 24, 24), string.Empty))
            {
                iResolution = 0;
                EventHandler.TriggerPlayMouseDownSound(null, 1.0f, 0.1f);	
                // Saved right away, so the choice survives even if the menu is later closed by
                // Quit.
                SaveData.SetGameOptions(SaveData.iDifficultySetting, iResolution, SaveData.bColorBlindMode, fAudioVolume, fMusicVolume, false);
                if (!MiscValues.IsTouchMode())
                {
                    Screen.SetResolution(480, 640, false);
                }
            }
            HoverRectangles.Add(new Rect((Screen.width / 2) - 12 - 30, iResolutionYPos + 30, 24, 24));
            if (iResolution == 0)
            {
                GUI.DrawTexture(new Rect((Screen.width / 2) - 12 - 30, iResolutionYPos + 30, 24, 24), DifficultyButtonSelected);    
            }
            
            if (GUI.Button(new Rect((Screen.width / 2) - 12 + 30, iResolutionYPos + 30, 24, 24), string.Empty))
            {
                iResolution = 1;
                EventHandler.TriggerPlayMouseDownSound(null, 1.0f, 0.1f);	
                SaveData.SetGameOptions(SaveData.iDifficultySetting, iResolution, SaveData.bColorBlindMode, fAudioVolume, fMusicVolume, false);
                if (!MiscValues.IsTouchMode())
                {
                    Screen.SetResolution(1024, 640, false);
                }
            }
            HoverRectangles.Add(new Rect((Screen.width / 2) - 12 + 30, iResolutionYPos + 30, 24, 24));
            if (iResolution == 1)
            {
                GUI.DrawTexture(new Rect((Screen.width / 2) - 12 + 30, iResolutionYPos + 30, 24, 24), DifficultyButtonSelected);    
            }
            
            GUI.skin = OptionsSmallDisplay;
            GUI.Label(new Rect((Screen.width / 2) - 50 - 30, iResolutionYPos + 52, 100, 40), "Thin");
            GUI.Label(new Rect((Screen.width / 2) - 50 + 30, iResolutionYPos + 52, 100, 40), "Wide");
		}
        else
        {
            // Adjust offset 
            iAudioYPos = 86;
            iMusicYPos = iAudioYPos + 56;
        }
        
        // Fonts
        GUI.skin = AudioGUI;
		GUI.color = (WorldColor + Color.white) / 2;
		GUI.Label(new Rect(rBackground.x, rBackground.y + iAudioYPos, rBackground.width, 30), "Sound Effects");
	
		// Audio slider
        GUI.color = (WorldColor + Color.white) / 2;
		fAudioVolume = GUI.HorizontalSlider(new Rect((Screen.width / 2) - 50, rBackground.y + iAudioYPos + 25, 100, 28), fAudioVolume, 0.0f, 1.0f);
	
		GUI.color = (WorldColor + Color.white) / 2;
		GUI.Label(new Rect(rBackground.x, rBackground.y + iMusicYPos, rBackground.width, 30), "Music");
		
		GUI.color = (WorldColor + Color.white) / 2;
		fMusicVolume = GUI.HorizontalSlider(new Rect((Screen.width / 2) - 50, rBackground.y + iMusicYPos + 25, 100, 28), fMusicVolume, 0.0f, 1.0f);
		
		// The old values start at zero, so the first pass with a nonzero saved volume also writes
		// the options once.
		if ( fOldAudioVolume != fAudioVolume || fOldMusicVolume != fMusicVolume )
		{
			fOldAudioVolume = fAudioVolume;
			fOldMusicVolume = fMusicVolume;
			
			SaveData.SetGameOptions(SaveData.iDifficultySetting, SaveData.iResolutionSetting, SaveData.bColorBlindMode, fAudioVolume, fMusicVolume, false);
		}
		
		int iResumeYPos = 320;
        int iMainMenuYPos = 375;
        
        if ( MiscValues.IsTouchMode() )
        {
        	iResumeYPos = 220;	
            iMainMenuYPos = iResumeYPos + 55;
        }
		
		// Buttons
        GUI.skin = ResumeButton;
		GUI.color = Color.white;
		// The R key acts as a shortcut for Resume while the menu is drawn.
		if ((GUI.Button(new Rect((Screen.width / 2) - 56, rBackground.y + iResumeYPos, 112, 40), "Resume")) ||
			(Input.GetKeyDown(KeyCode.R)) )
		{
			TogglePauseMenu();
			EventHandler.TriggerPlayMouseDownSound(null, 1.0f, 0.1f);	
		}
		HoverRectangles.Add(new Rect((Screen.width / 2) - 56, rBackground.y + iResumeYPos, 112, 40));
		
		GUI.skin = QuitButton;
        if ((GUI.Button(new Rect((Screen.width / 2) - 56, rBackground.y + iMainMenuYPos, 112, 40), "Quit")) ||
			(Input.GetKeyDown(KeyCode.Q)) )
        {
			EventHandler.TriggerPlayMouseDownSound(null, 1.0f, 0.1f);
			
			// Unpause so the time scale is restored
			TogglePauseMenu();
			
            // TogglePauseMenu has already run here, so time scale is back at 1 when the main menu
            // starts.
            GameManager.StartMainMenu();
        }
		HoverRectangles.Add(new Rect((Screen.width / 2) - 56, rBackground.y + iMainMenuYPos, 112, 40));
	}
}
