/*
 * Shows the end-of-run panel once the GameOver event fires, with words spelt, unique share, damage
 * and gold, plus Restart and Quit. Start subscribes to GameOver and SignalTutorial, and OnDestroy
 * removes both handlers. GameOver copies the stats into fields and sets bActive, after which each
 * OnGUI redraws the panel and rebuilds the hover rectangles. SignalTutorial switches the component
 * off while a tutorial is active, which stops OnGUI altogether.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameOverScreen : MonoBehaviour 
{
	bool bActive = false;
	int iWordsCreated;
	int iPercentageUnique;
	int iDamageDone;
	int iGoldEarned;
	int iXPEarned;
	int iStatToShow;
	
	public Texture BackgroundTexture;
	public Texture Colorables;
	public Texture BackgroundCurtain;
	public Texture LightGreyTexture;
	public GUISkin GameOverTitle;
	public GUISkin WordsTitle;
	public GUISkin WordsDetails;
	public GUISkin RestartButton;
	public GUISkin QuitButton;
	Color WorldColor;
	List<Rect> HoverRectangles = new List<Rect>();

	#region Events

	void Start() 
	{
		WorldColor = MiscValues.GetWorldColor();
		EventHandler.GameOver += new EventHandler.GameEvent(GameOver);
		EventHandler.SignalTutorial += new EventHandler.TutorialBroadcastEvent(SignalTutorial);
	}
	
	void OnDestroy()
	{
		// Removing works with a new delegate because delegates compare equal when their target and
		// method match.
		EventHandler.GameOver -= new EventHandler.GameEvent(GameOver);
		EventHandler.SignalTutorial -= new EventHandler.TutorialBroadcastEvent(SignalTutorial);
	}
	
	// Normally there is a precedence of tutorial and game, but when the tutorial needs
	// to signal the game, then they're deactivated
	void SignalTutorial(bool bActive)
	{
		// A disabled MonoBehaviour gets no OnGUI calls, so the panel and its key checks pause
		// until the tutorial signals false.
		if (bActive)
			enabled = false;
		else
			enabled = true;
	}
	
	#endregion
	
	#region GUI Drawing
	void GameOver()
	{
		// The death tutorial is requested only while its completion flag is unset; the panel is
		// activated either way.
		if (!SaveData.bDeathTutComp)
		{
			EventHandler.TriggerStartTutorial("Death01");
		}
		bActive = true;
		
		iWordsCreated = MiscValues.GetWordsCreated()[0];
		// With no words spelt, the unique share is shown as 0 rather than read from the second
		// entry.
		if (iWordsCreated == 0) iPercentageUnique = 0;
		else iPercentageUnique = MiscValues.GetWordsCreated()[1];

		// Indices 0, 1 and 2 of the dungeon stats are read as damage, gold and XP.
		iDamageDone = MiscValues.GetDungeonStats()[0];
		iGoldEarned = MiscValues.GetDungeonStats()[1];
		iXPEarned = MiscValues.GetDungeonStats()[2];
	}

	void OnGUI()
	{
		if (bActive)
		{
			HoverRectangles.Clear();
			DrawGameOver();
			HoverChecker.AudioHoverChecker(HoverRectangles);
		}
	}

	void DrawGameOver()
	{
		GUI.DrawTexture(new Rect(0, Screen.height / 2 - 100, Screen.width, Screen.height), BackgroundCurtain);
		
		// The 300 by 420 panel is centred horizontally and runs from 220 above to 200 below the
		// screen middle; on a 600-high screen that is y 80 to 500.
		Rect GameOverRect = new Rect(Screen.width / 2 - 150, Screen.height / 2 - 220, 300, 420);
		GUI.DrawTexture(GameOverRect, BackgroundTexture);		
		GUI.color = (WorldColor + Color.white)/2;
		GUI.DrawTexture(GameOverRect, Colorables);
		
		GUI.skin = GameOverTitle;
		// 60 out of 255 gives a dark grey of about 0.235 per channel.
		GUI.color = new Color(60, 60, 60, 255)/255;
		GUI.Label(new Rect(GameOverRect.x, GameOverRect.y + 16, GameOverRect.width, 30), "Game Over");
		
		GUI.color = Color.white;
		GUI.skin = WordsTitle;
		GUI.Label(new Rect(GameOverRect.x, GameOverRect.y + 90, GameOverRect.width, 30), "Words Spelt");
		GUI.Label(new Rect(GameOverRect.x, GameOverRect.y + 162, GameOverRect.width, 30), "Damage Done");
		GUI.Label(new Rect(GameOverRect.x, GameOverRect.y + 234, GameOverRect.width, 30), "Gold Earned");

		GUI.skin = WordsDetails;
		GUI.color = (WorldColor + Color.white)/2;
		// Each value sits 20 pixels below its title, and the rows are 72 pixels apart.
		GUI.Label(new Rect(GameOverRect.x, GameOverRect.y + 110, GameOverRect.width, 30), iWordsCreated + " (" + iPercentageUnique + "% Unique)");
		GUI.Label(new Rect(GameOverRect.x, GameOverRect.y + 182, GameOverRect.width, 30), "" + iDamageDone);
		GUI.Label(new Rect(GameOverRect.x, GameOverRect.y + 254, GameOverRect.width, 30), "" + iGoldEarned);
		
		GUI.color = Color.white;
		GUI.skin = RestartButton;
		// R restarts and Q quits from the keyboard as well as the buttons. The key is read from the
		// GUI event, so a press counts once however many times OnGUI runs in the frame.
		if (GUI.Button(new Rect(Screen.width / 2 - 56, GameOverRect.y + 332, 112, 40), "Restart") || Event.current.type == EventType.KeyDown && Event.current.keyCode == KeyCode.R)
		{
			RestartDungeon();
			EventHandler.TriggerPlayMouseDownSound(null, 1f, 0.1f);
		}
		// The hover rectangle repeats the button's rectangle, so HoverChecker tests the same area
		// as the button.
		HoverRectangles.Add(new Rect(Screen.width / 2 - 56, GameOverRect.y + 332, 112, 40));
		
		GUI.skin = QuitButton;
		if (GUI.Button(new Rect(Screen.width / 2 - 56, GameOverRect.y + 380, 112, 40), "Quit") || Event.current.type == EventType.KeyDown && Event.current.keyCode == KeyCode.Q)
		{	
			EventHandler.TriggerPlayMouseDownSound(null, 1f, 0.1f);
			GameManager.StartMainMenu();
		}
		HoverRectangles.Add(new Rect(Screen.width / 2 - 56, GameOverRect.y + 380, 112, 40));
	}
	#endregion
	
	/// <summary>
	/// Loads the starting party and clears the continue flag before reloading the current scene by
	/// name, so the run restarts in the same level.
	/// </summary>
	void RestartDungeon()
	{
		PartyManager.LoadStartingParty();
		
		GameManager.SetContinueGame(false);
		Application.LoadLevel(Application.loadedLevelName);
	}
}
