/*
 * Shows short, multi-page instruction dialogs over the game using Unity's immediate-mode GUI. A
 * StartTutorial event selects the active dialog by name and resets the page counter. Every OnGUI
 * pass then routes to that dialog's draw method, which draws the shared panel and Next button
 * through DrawBackground and picks its page from iTutorialState. Next, Return, N or O advances the
 * page, and once the counter passes a dialog's last page, StopTutorial hands the dialog name to
 * SaveData and returns to Idle, where OnGUI draws nothing. The GamePaused event toggles the
 * component's enabled flag, and Unity does not call OnGUI on a disabled component.
 */
using System.Collections.Generic;
using UnityEngine;

public class TutorialControl : MonoBehaviour
{
    /// <summary>
    /// Idle means no dialog is shown; each other value matches one name accepted by StartTutorial
    /// and one draw method chosen in OnGUI.
    /// </summary>
    private enum TutorialStates
    {
        Idle,
        Battle01,
        Battle02,
        Battle03,
        Battle04,
        Battle05,
        LastStand01,
        Chest01,
        Trap01,
        Controls01,
        Death01
    }
    /// <summary>
    /// Starts as Idle because that is the enum's first value, so nothing is drawn before the first
    /// StartTutorial event.
    /// </summary>
    private TutorialStates TutorialState;
    /// <summary>
    /// Zero-based page of the active dialog; only DrawBackground increments it, and StartTutorial
    /// and StopTutorial both reset it to 0.
    /// </summary>
    private int iTutorialState;
  
    private Color WorldColor;

    public GUISkin Header;
    public GUISkin Text;
    public Texture Background;
    public Texture Instructor;
    public Texture Chest;
    public Texture ChestSolved;
    public Texture HelpButton;
    public Texture BlackCurtain;

    /// <summary>
    /// These textures are shown as a whole page of a dialog, drawn with ScaleToFit into a strip 50
    /// pixels high beside the instructor portrait.
    /// </summary>
    public Texture wLONG;
    public Texture wSKIL;
    public Texture wATTA;
    public Texture wMAIN;
    public Texture wSTRO;
    public Texture wLAST;
    public Texture wTRAP;
    public Texture wNFORNEXT;
    public Texture wENTER;
    public Texture wGM;
    public Texture wSMALL;
    public Texture wDIFF;

    void Start()
    {
        WorldColor = MiscValues.GetWorldColor();
        // Subscribes to static events on EventHandler; OnDestroy removes the same handlers so a
        // destroyed component is no longer called.
        EventHandler.StartTutorial += this.StartTutorial;
        EventHandler.GamePaused += this.GamePaused;
    }

    void OnDestroy()
    {
        EventHandler.StartTutorial -= this.StartTutorial;
        EventHandler.GamePaused -= this.GamePaused;
    }

    /// <summary>
    /// Only meaningful inside OnGUI, where Event.current is set; of the several OnGUI passes per
    /// frame, only the key-down pass for the given key returns true.
    /// </summary>
    bool TestKeyPress(KeyCode Key)
    {
        if (Event.current.type == EventType.keyDown)
            if (Event.current.keyCode == Key)
            {
                return true;
            }
        return false;
    }

    void GamePaused(bool bPaused)
    {
        // Disabling the component also stops OnGUI, so the dialog vanishes while paused and
        // resumes on the same page afterwards.
        if (bPaused)
            this.enabled = false;
        else
            this.enabled = true;

    }

    /// <summary>
    /// Screen rectangles that should play a hover sound; rebuilt from empty on every OnGUI pass and
    /// handed to HoverChecker at its end.
    /// </summary>
    private List<Rect> HoverRectangles = new List<Rect>();

    void StartTutorial(string sTutorialName)
    {
        Debug.LogWarning("STARTING TUTORIAL : " + sTutorialName);
        // The true signal is sent before the name is checked, so it goes out even when the name
        // matches no case.
        EventHandler.TriggerSignalTutorial(true);
        iTutorialState = 0;
        // A name not listed here leaves TutorialState as it was. Starting while another dialog is
        // active replaces it without calling StopTutorial, so that earlier dialog's name is not
        // passed to SaveData.
        switch (sTutorialName)
        {
            case "Battle01":
                TutorialState = TutorialStates.Battle01;
                break;
            case "Battle02":
                TutorialState = TutorialStates.Battle02;
                break;
            case "Battle03":
                TutorialState = TutorialStates.Battle03;
                break;
            case "Battle04":
                TutorialState = TutorialStates.Battle04;
                break;
            case "Battle05":
                TutorialState = TutorialStates.Battle05;
                break;
            case "LastStand01":
                TutorialState = TutorialStates.LastStand01;
                break;
            case "Chest01":
                TutorialState = TutorialStates.Chest01;
                break;
            case "Trap01":
                TutorialState = TutorialStates.Trap01;
                break;
            case "Controls01":
                TutorialState = TutorialStates.Controls01;
                break;
            case "Death01":
                TutorialState = TutorialStates.Death01;
                break;
        }
    }

    /// <summary>
    /// s is the dialog's name, passed by each draw method once its pages run out and by
    /// Controls01GUI in touch mode.
    /// </summary>
    void StopTutorial(string s)
    {
        EventHandler.TriggerSignalTutorial(false);
        TutorialState = TutorialStates.Idle;
        // The dialog name is handed to SaveData.SetTutorialProgress before the page counter is
        // reset.
        SaveData.SetTutorialProgress(s);
        iTutorialState = 0;
    }


    void OnGUI()
    {
        // In Idle neither the panel nor the Next button is drawn, and the hover list is left as it
        // was.
        if (TutorialState == TutorialStates.Idle)
            return;
        // Cleared first so the list holds only the rectangles added during this pass instead of
        // growing every pass.
        HoverRectangles.Clear();
        #region DISPLAY

			// Each draw method calls DrawBackground before reading iTutorialState, so a Next press
			// in this pass is already counted when the page is chosen.
			switch (TutorialState)
			{
				case TutorialStates.Battle01:
					Battle01GUI();
					break;
				case TutorialStates.Battle02:
					Battle02GUI();
					break;
				case TutorialStates.Battle03:
					Battle03GUI();
					break;
				case TutorialStates.Battle04:
					Battle04GUI();
					break;
				case TutorialStates.Battle05:
					Battle05GUI();
					break;
				case TutorialStates.LastStand01:
					LastStand01GUI();
					break;
				case TutorialStates.Chest01:
					Chest01GUI();
					break;
				case TutorialStates.Trap01:
					Trap01GUI();
					break;
				case TutorialStates.Controls01:
					Controls01GUI();
					break;
				case TutorialStates.Death01:
					Death01GUI();
					break;
			}

      #endregion
		// Runs after drawing so it receives the Next button rectangle added by DrawBackground in
		// this pass.
		HoverChecker.AudioHoverChecker(HoverRectangles);
    }

    #region GUIS
    void Battle01GUI()
    {
        // A 400 by 175 panel centred horizontally; Battle01 sits 25 pixels below mid-screen, the
        // others 50 above. For example, on a 1280 by 720 screen it lands at x 440, y 335.
        Rect BGR = new Rect(Screen.width / 2 - 200, Screen.height / 2 - 25, 400, 175);
        DrawBackground(BGR);
        if (iTutorialState == 0)
        {
            GUI.skin = Header;
            // The text column starts 100 pixels into the panel to clear the 96-pixel instructor
            // portrait and is 275 pixels wide.
            GUI.Label(new Rect(BGR.x + 100, BGR.y + 10, BGR.width - 125, 100), "Greetings!");
            GUI.skin = Text;
            GUI.Label(new Rect(BGR.x + 100, BGR.y + 45, BGR.width - 125, 100), "I'm here to teach you how to play...");

        }
        else if (iTutorialState == 1)
        {
            GUI.skin = Header;
            GUI.Label(new Rect(BGR.x + 100, BGR.y + 10, BGR.width - 125, 100), "In a Battle...");
            GUI.skin = Text;
            GUI.Label(new Rect(BGR.x + 100, BGR.y + 45, BGR.width - 125, 100), "Clear tiles by spelling words.");
            GUI.Label(new Rect(BGR.x + 100, BGR.y + 70, BGR.width - 125, 100), "The letters must be adjacent!");

        }
        else if (iTutorialState == 2)
        {
            GUI.skin = Header;
            GUI.Label(new Rect(BGR.x + 100, BGR.y + 10, BGR.width - 125, 100), "In a Battle...");
            GUI.skin = Text;
            GUI.DrawTexture(new Rect(BGR.x + 84, BGR.y + 47, BGR.width - 125, 50),wLONG,ScaleMode.ScaleToFit);
        }
        else
        {
            // Reached when the counter becomes 3, after three pages; the panel drawn by
            // DrawBackground earlier in this pass has no page content.
            StopTutorial("Battle01");
        }
    }


    void Battle02GUI()
    {
        Rect BGR = new Rect(Screen.width / 2 - 200, Screen.height / 2 - 50, 400, 175);
        DrawBackground(BGR);
        if (iTutorialState == 0)
        {
            GUI.skin = Header;
            GUI.Label(new Rect(BGR.x + 100, BGR.y + 10, BGR.width - 125, 100), "Great!");
            GUI.skin = Text;
            // Setting the Text skin has no effect on DrawTexture; only the Label calls use it.
            GUI.DrawTexture(new Rect(BGR.x + 84, BGR.y + 47, BGR.width - 125, 50),wSKIL,ScaleMode.ScaleToFit);
        }
        else if (iTutorialState == 1)
        {
            GUI.skin = Header;
            GUI.Label(new Rect(BGR.x + 100, BGR.y + 10, BGR.width - 125, 100), "In a Battle...");
            GUI.skin = Text;
            GUI.DrawTexture(new Rect(BGR.x + 84, BGR.y + 47, BGR.width - 125, 50),wATTA,ScaleMode.ScaleToFit);
        }
        else if (iTutorialState == 2)
        {
            GUI.skin = Header;
            GUI.Label(new Rect(BGR.x + 100, BGR.y + 10, BGR.width - 125, 100), "Remember...");
            GUI.skin = Text;
            GUI.Label(new Rect(BGR.x + 100, BGR.y + 45, BGR.width - 125, 100), "If you dont clear skill tiles,");
            GUI.Label(new Rect(BGR.x + 100, BGR.y + 70, BGR.width - 125, 100), "Your hero won't do anything!");

        }
        else
        {
            StopTutorial("Battle02");
        }
    }


    void Battle03GUI()
    {
        Rect BGR = new Rect(Screen.width / 2 - 200, Screen.height / 2 - 50, 400, 175);
        DrawBackground(BGR);
        if (iTutorialState == 0)
        {
            GUI.skin = Header;
            GUI.Label(new Rect(BGR.x + 100, BGR.y + 10, BGR.width - 125, 100), "Yikes!");
            GUI.skin = Text;
            GUI.Label(new Rect(BGR.x + 100, BGR.y + 45, BGR.width - 125, 100), "This enemy will hit back!");

        }
        else if (iTutorialState == 1)
        {
            GUI.skin = Header;
            GUI.Label(new Rect(BGR.x + 100, BGR.y + 10, BGR.width - 125, 100), "Tip!");
            // No skin switch here, so only the Header label and the image are drawn on this page.
            GUI.DrawTexture(new Rect(BGR.x + 84, BGR.y + 47, BGR.width - 125, 50),wGM,ScaleMode.ScaleToFit);
        }
        else if (iTutorialState == 2)
        {
            GUI.skin = Header;
            GUI.Label(new Rect(BGR.x + 100, BGR.y + 10, BGR.width - 125, 100), "Remember...");
            GUI.DrawTexture(new Rect(BGR.x + 84, BGR.y + 47, BGR.width - 125, 50),wSMALL,ScaleMode.ScaleToFit);

        }
        else
        {
            StopTutorial("Battle03");
        }
    }


    void Battle04GUI()
    {
        Rect BGR = new Rect(Screen.width / 2 - 200, Screen.height / 2 - 50, 400, 175);
        DrawBackground(BGR);
        if (iTutorialState == 0)
        {
            GUI.skin = Header;
            GUI.Label(new Rect(BGR.x + 100, BGR.y + 10, BGR.width - 125, 100), "You're doing Great!");
            GUI.skin = Text;
            GUI.Label(new Rect(BGR.x + 100, BGR.y + 45, BGR.width - 125, 100), "Let's talk about your skills quickly...");

        }
        else if (iTutorialState == 1)
        {
            GUI.skin = Header;
            GUI.Label(new Rect(BGR.x + 100, BGR.y + 10, BGR.width - 125, 100), "In a Battle...");
            GUI.DrawTexture(new Rect(BGR.x + 84, BGR.y + 47, BGR.width - 125, 50),wMAIN,ScaleMode.ScaleToFit);
        }
        else if (iTutorialState == 2)
        {
            GUI.skin = Header;
            GUI.Label(new Rect(BGR.x + 100, BGR.y + 10, BGR.width - 125, 100), "In a Battle...");
            GUI.DrawTexture(new Rect(BGR.x + 84, BGR.y + 47, BGR.width - 125, 50),wSTRO,ScaleMode.ScaleToFit);
        }
        else if (iTutorialState == 3)
        {
            // This page has no header; the two lines start 20 and 45 pixels down in the Text skin.
            GUI.skin = Text;
            GUI.Label(new Rect(BGR.x + 100, BGR.y + 20, BGR.width - 125, 100), "Your Hero's abilities are listed on their card.");
            GUI.Label(new Rect(BGR.x + 100, BGR.y + 45, BGR.width - 125, 100), "Only the Main Ability is available to start!");

        }
        else
        {
            // Battle04 has four pages, so the counter must reach 4 before this runs.
            StopTutorial("Battle04");
        }
    }


    void Battle05GUI()
    {
        Rect BGR = new Rect(Screen.width / 2 - 200, Screen.height / 2 - 50, 400, 175);
        DrawBackground(BGR);
        // Battle05 has a single page, and DrawBackground leaves out the dark curtain for it.
        if (iTutorialState == 0)
        {
            GUI.skin = Header;
            GUI.Label(new Rect(BGR.x + 100, BGR.y + 10, BGR.width - 125, 100), "Two Heroes!");
            GUI.skin = Text;
            GUI.Label(new Rect(BGR.x + 100, BGR.y + 45, BGR.width - 125, 100), "Now you'll see two colors of skill tiles!");
        }
        else
        {
            StopTutorial("Battle05");
        }
    }


    void LastStand01GUI()
    {
        Rect BGR = new Rect(Screen.width / 2 - 200, Screen.height / 2 - 50, 400, 175);
        DrawBackground(BGR);
        if (iTutorialState == 0)
        {
            GUI.skin = Header;
            GUI.Label(new Rect(BGR.x + 100, BGR.y + 10, BGR.width - 125, 100), "Oh No!");
            GUI.skin = Text;
            GUI.Label(new Rect(BGR.x + 100, BGR.y + 45, BGR.width - 125, 100), "Your hero took critical damage...");
            GUI.Label(new Rect(BGR.x + 100, BGR.y + 70, BGR.width - 125, 100), "You have one chance to save them!");

        }
        else if (iTutorialState == 1)
        {
            GUI.skin = Header;
            GUI.Label(new Rect(BGR.x + 100, BGR.y + 10, BGR.width - 125, 100), "Find the Anagram!");
            GUI.DrawTexture(new Rect(BGR.x + 84, BGR.y + 47, BGR.width - 125, 50),wLAST,ScaleMode.ScaleToFit);

        }
        else if (iTutorialState == 2)
        {
            GUI.skin = Header;
            GUI.Label(new Rect(BGR.x + 100, BGR.y + 10, BGR.width - 125, 100), "Find the Anagram!");
            GUI.skin = Text;
            GUI.Label(new Rect(BGR.x + 100, BGR.y + 45, BGR.width - 125, 100), "Shorter words won't save your Hero!");

        }
        else if (iTutorialState == 3)
        {
            GUI.skin = Header;
            GUI.Label(new Rect(BGR.x + 100, BGR.y + 10, BGR.width - 125, 100), "But be quick...");
            GUI.skin = Text;
            GUI.Label(new Rect(BGR.x + 100, BGR.y + 45, BGR.width - 125, 100), "You only have a bit of time!");

        }
        else
        {
            StopTutorial("LastStand01");
        }
    }


    void Chest01GUI()
    {
        Rect BGR = new Rect(Screen.width / 2 - 200, Screen.height / 2 - 50, 400, 175);
        DrawBackground(BGR);
        if (iTutorialState == 0)
        {
            GUI.skin = Header;
            GUI.Label(new Rect(BGR.x + 100, BGR.y + 10, BGR.width - 125, 100), "Wow!");
            GUI.skin = Text;
            GUI.Label(new Rect(BGR.x + 100, BGR.y + 45, BGR.width - 125, 100), "You found a treasure chest!");

        }
        else if (iTutorialState == 1)
        {
            GUI.skin = Header;
            GUI.Label(new Rect(BGR.x + 100, BGR.y + 10, BGR.width - 125, 100), "To unlock it...");
            GUI.skin = Text;
            GUI.Label(new Rect(BGR.x + 100, BGR.y + 45, BGR.width - 125, 100), "You will see five stacks of letters...");
            GUI.Label(new Rect(BGR.x + 100, BGR.y + 70, BGR.width - 125, 100), "Find a word that spans the five stacks!");

        }
        else if (iTutorialState == 2)
        {
            // No skin is set on this page, so the label uses Header, the last skin DrawBackground
            // assigned.
            GUI.Label(new Rect(BGR.x + 100, BGR.y + 10, BGR.width - 125, 100), "Here's an example...");
            // Drawn at a fixed 185 by 68 size without a scale mode, so the texture is stretched to
            // that rectangle.
            GUI.DrawTexture(new Rect(BGR.x + 100, BGR.y + 55, 185, 68), Chest);
        }
        else if (iTutorialState == 3)
        {
            GUI.Label(new Rect(BGR.x + 100, BGR.y + 10, BGR.width - 125, 100), "Apple");
            // Same rectangle as the previous page, so the unsolved and solved pictures line up
            // when the page changes.
            GUI.DrawTexture(new Rect(BGR.x + 100, BGR.y + 55, 185, 68), ChestSolved);
        }
        else
        {
            StopTutorial("Chest01");
        }
    }


    void Trap01GUI()
    {
        Rect BGR = new Rect(Screen.width / 2 - 200, Screen.height / 2 - 50, 400, 175);
        DrawBackground(BGR);
        if (iTutorialState == 0)
        {
            GUI.skin = Header;
            GUI.Label(new Rect(BGR.x + 100, BGR.y + 10, BGR.width - 125, 100), "Oh No!");
            GUI.skin = Text;
            GUI.Label(new Rect(BGR.x + 100, BGR.y + 45, BGR.width - 125, 100), "You've stumbled onto a trap!");

        }
        else if (iTutorialState == 1)
        {
            GUI.skin = Header;
            GUI.Label(new Rect(BGR.x + 100, BGR.y + 10, BGR.width - 125, 100), "To defuse it...");
            GUI.skin = Text;
            GUI.Label(new Rect(BGR.x + 100, BGR.y + 45, BGR.width - 125, 100), "You will see a grid of tiles...");
            GUI.Label(new Rect(BGR.x + 100, BGR.y + 70, BGR.width - 125, 100), "Remove tiles by spelling words!");

        }
        else if (iTutorialState == 2)
        {
            GUI.skin = Header;
            GUI.Label(new Rect(BGR.x + 100, BGR.y + 10, BGR.width - 125, 100), "NOTE!");
            GUI.DrawTexture(new Rect(BGR.x + 84, BGR.y + 47, BGR.width - 125, 50), wTRAP, ScaleMode.ScaleToFit);
        }
        else if (iTutorialState == 3)
        {
            GUI.skin = Header;
            GUI.Label(new Rect(BGR.x + 100, BGR.y + 10, BGR.width - 125, 100), "Finished?");
            GUI.skin = Text;
            GUI.Label(new Rect(BGR.x + 100, BGR.y + 45, BGR.width - 125, 100), "Press Finished if you are out of moves!");
        }
        else
        {
            // Trap01 has four pages, pages 0 to 3.
            StopTutorial("Trap01");
        }
    }


    void Controls01GUI()
    {
        Rect BGR = new Rect(Screen.width / 2 - 200, Screen.height / 2 - 50, 400, 175);
        DrawBackground(BGR);
        // Checked before the page counter, so in touch mode the dialog ends on its first pass and
        // its name is still handed to SaveData without any page being read.
        if (MiscValues.IsTouchMode())
        {
            StopTutorial("Controls01");
        }
        else if (iTutorialState == 0)
        {
            GUI.skin = Header;
            GUI.Label(new Rect(BGR.x + 100, BGR.y + 10, BGR.width - 125, 100), "Hey!");
            GUI.skin = Text;
            GUI.Label(new Rect(BGR.x + 100, BGR.y + 45, BGR.width - 125, 100), "Have you tried using the keyboard yet?");
            GUI.Label(new Rect(BGR.x + 100, BGR.y + 70, BGR.width - 125, 100), "If not, give it a try!");

        }
        else if (iTutorialState == 1)
        {
            GUI.skin = Text;
            // The three key lines use 30-pixel spacing from 10 pixels down, unlike the 25-pixel
            // header offsets used on other pages.
            GUI.Label(new Rect(BGR.x + 100, BGR.y + 10, BGR.width - 125, 100), "Submit Word - Space / Enter");
            GUI.Label(new Rect(BGR.x + 100, BGR.y + 40, BGR.width - 125, 100), "Shuffle - Shift (Battle and LastStand)");
            GUI.Label(new Rect(BGR.x + 100, BGR.y + 70, BGR.width - 125, 100), "Finished - Tab (Trap)");

        }
        else if (iTutorialState == 2)
        {
            GUI.skin = Header;
            GUI.Label(new Rect(BGR.x + 100, BGR.y + 10, BGR.width - 125, 100), "For Menus...");
            GUI.DrawTexture(new Rect(BGR.x + 84, BGR.y + 47, BGR.width - 125, 50), wNFORNEXT,ScaleMode.ScaleToFit);
        }
        else if (iTutorialState == 3)
        {
            GUI.skin = Header;
            GUI.Label(new Rect(BGR.x + 100, BGR.y + 10, BGR.width - 125, 100), "For Menus...");
            GUI.DrawTexture(new Rect(BGR.x + 84, BGR.y + 47, BGR.width - 125, 50), wENTER,ScaleMode.ScaleToFit);
        }
        else
        {
            // Reached after four pages when not in touch mode.
            StopTutorial("Controls01");
        }
    }


    void Death01GUI()
    {
        Rect BGR = new Rect(Screen.width / 2 - 200, Screen.height / 2 - 50, 400, 175);
        DrawBackground(BGR);
        if (iTutorialState == 0)
        {
            GUI.skin = Header;
            GUI.Label(new Rect(BGR.x + 100, BGR.y + 10, BGR.width - 125, 100), "Oh No!");
            GUI.skin = Text;
            GUI.Label(new Rect(BGR.x + 100, BGR.y + 45, BGR.width - 125, 100), "Your hero is dead!");
            GUI.Label(new Rect(BGR.x + 100, BGR.y + 70, BGR.width - 125, 100), "No need to worry...");

        }
        else if (iTutorialState == 1)
        {
            GUI.skin = Header;
            GUI.Label(new Rect(BGR.x + 100, BGR.y + 10, BGR.width - 125, 100), "Good News!");
            GUI.skin = Text;
            GUI.Label(new Rect(BGR.x + 100, BGR.y + 45, BGR.width - 125, 100), "You keep all the XP you earned,");
            GUI.Label(new Rect(BGR.x + 100, BGR.y + 70, BGR.width - 125, 100), "So you'll be stronger on your next run!");

        }
        else if (iTutorialState == 2)
        {
            GUI.skin = Header;
            GUI.Label(new Rect(BGR.x + 100, BGR.y + 10, BGR.width - 125, 100), "And Remember...");
            GUI.DrawTexture(new Rect(BGR.x + 84, BGR.y + 47, BGR.width - 125, 50), wDIFF,ScaleMode.ScaleToFit);

        }
        else
        {
            // Death01 has three pages, so the counter reaching 3 ends it.
            StopTutorial("Death01");
        }
    }

    #endregion

    /// <summary>
    /// Shared by every dialog: draws the curtain, panel, portrait and Next button, and advances
    /// iTutorialState when Next fires. It runs before each dialog reads the page counter.
    /// </summary>
    void DrawBackground(Rect BGR)
    {

        // The curtain starts at mid-screen and is a full screen tall, so it covers the lower half
        // and runs past the bottom edge; Battle05 is the only dialog drawn without it.
        if (TutorialState != TutorialStates.Battle05)
            GUI.DrawTexture(new Rect(0, Screen.height / 2, Screen.width, Screen.height), BlackCurtain);
        // Resets the GUI tint to white so the panel and portrait draw in their texture colours.
        GUI.color = Color.white;
        GUI.DrawTexture(BGR, Background);
        // The 96-pixel portrait starts 10 pixels above the panel's top, so it overlaps the upper
        // edge.
        GUI.DrawTexture(new Rect(BGR.x, BGR.y - 10, 96, 96), Instructor);
        GUI.skin = Header;
        // The button is 128 by 32, centred horizontally, 40 pixels above the panel's bottom; with
        // a 175 panel that is BGR.y plus 135. Clicking it or pressing Return, N or O each counts
        // as one step.
        if (GUI.Button(new Rect(Screen.width / 2 - 64, BGR.y + BGR.height - 40, 128, 32), "Next") || TestKeyPress(KeyCode.Return) || TestKeyPress(KeyCode.N) || TestKeyPress(KeyCode.O))
        {
            iTutorialState++;
            // The click sound plays on every step, including the step that moves past the last
            // page and ends the dialog.
            EventHandler.TriggerPlayMouseDownSound(null, 1f, 0.1f);
        }
        // Must match the button rectangle above exactly, or the hover sound would trigger over the
        // wrong area.
        HoverRectangles.Add(new Rect(Screen.width / 2 - 64, BGR.y + BGR.height - 40, 128, 32));
    }
}
