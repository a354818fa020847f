/*
 * Draws a start screen until the player presses Start, S or Return, then calls
 * GameManager.StartRunning and switches to counting play time. Start marks the continue save data
 * and works out the colours. OnGUI draws the button only while bGameStarted is false, and Update
 * adds time only once it is true, so the one flag hands control from the GUI to the timer.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FakeFrontEnd : MonoBehaviour
{
    private bool bGameStarted = false;

	public GUISkin BeginButton;
	public GUISkin BookDoneButton;
	
	Color WorldColor;
	Color WorldColorLight;
	/// <summary>
	/// Components are written on a 0–255 scale and the whole colour is divided by 255, so 40
	/// becomes about 0.157.
	/// </summary>
	Color GreyColor = new Color(40, 40, 40, 255) / 255;
	public Texture WhiteBackground;
	public Texture LightGreyBar;
	public Texture DetailBarLong;

	List<Rect> HoverRectangles = new List<Rect>();
	float fPlayTimeCounter = 0;

	void Start()
	{
		ContinueSaveData.SetContinueSaveData(true);

		WorldColor = MiscValues.GetWorldColor();
		// Averaging with white lightens the colour halfway, so pure red (1,0,0,1) becomes
		// (1,0.5,0.5,1).
		WorldColorLight = (WorldColor + Color.white)/2;
	}
	
	IEnumerator StopBookCoroutine()
	{
		yield return new WaitForSeconds(0.2f);
		// Waits 0.2 seconds before asking for a fade to white with zero alpha.
		EventHandler.TriggerScreenFade(new Color(1,1,1,0), 0.5f);
	}

	void Update()
	{
		if (bGameStarted)
		{
			// Play time is saved in 5-second chunks. The overshoot past 5 is kept for the next
			// chunk, so no time is lost on a save.
			fPlayTimeCounter += Time.deltaTime;
			if (fPlayTimeCounter > 5)
			{
				fPlayTimeCounter -= 5;
				SaveData.AddPlayTime(5);
			}
		}
	}
	
	void OnGUI() 
	{
	    if (!bGameStarted)
	    {
			// OnGUI can run several times a frame, once per GUI event, so the list is rebuilt on
			// each call instead of growing.
			HoverRectangles.Clear();
			PlayButton();
			HoverChecker.AudioHoverChecker(HoverRectangles);
		}
	} 

	void PlayButton()
	{		
		GUI.skin = BeginButton;
		GUI.color = WorldColor;
		GUI.DrawTexture(new Rect(Screen.width / 2 - 137, Screen.height / 2 + 60, 274, 27), DetailBarLong);
		GUI.DrawTexture(new Rect(Screen.width / 2 - 137, Screen.height / 2 + 200, 274, 27), DetailBarLong);
		
		GUI.color = WorldColorLight;
		HoverRectangles.Add(new Rect(Screen.width / 2 - 75, Screen.height / 2 + 120, 150, 50));
		if(GUI.Button(new Rect(Screen.width / 2 - 75, Screen.height / 2 + 120, 150, 50), "Start") || Input.GetKeyDown(KeyCode.S) || Input.GetKeyDown(KeyCode.Return))
		{
			// Setting the flag stops later OnGUI passes in the same frame from reaching the
			// button, so one key-down starts the game once.
			bGameStarted = true;
			GameManager.StartRunning();
		}
	}
	
	void CornerButton()
	{
		GUI.skin = null;
		if (GUI.Button(new Rect(0, 0, 50, 20), "Misc"))
		{
			PartyManager.DamageHero(9999, 0, true);
		}
		
		if (GUI.Button(new Rect(0, 30, 50, 20), "Basic"))
		{
			// Each attack button sends party member 0's attack of that tier along with that
			// member's data.
			EventHandler.TriggerPartyAttack(PartyManager.GetPartyMemberData(0).MainAttack, PartyManager.GetPartyMemberData(0));
		}
		if (GUI.Button(new Rect(0, 50, 50, 20), "Strong"))
		{
			EventHandler.TriggerPartyAttack(PartyManager.GetPartyMemberData(0).StrongAttack, PartyManager.GetPartyMemberData(0));
		}
		if (GUI.Button(new Rect(0, 70, 50, 20), "Ultra"))
		{
			EventHandler.TriggerPartyAttack(PartyManager.GetPartyMemberData(0).UltraAttack, PartyManager.GetPartyMemberData(0));
		}
	}

	void DebugWindow()
	{
		GUI.color = Color.black;
		GUI.Label(new Rect(0, 40, 50, 20), "" + WorldManager.GetExitIndex());
	}
}
