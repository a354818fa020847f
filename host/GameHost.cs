/*
 * Drives the engine one frame at a time from text commands. Start sends Debug output to Out, makes
 * Scenes.Build the engine's scene builder and loads the first scene. Each Run call then parses one
 * line and turns it into engine input followed by one or more Frame calls. bEnded is the shared
 * stop flag: the engine quitting or the quit command sets it, and it ends wait loops as well as
 * Program's read loop.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;

// Plays the part of Unity's player: runs the stand-in engine's frames from typed commands.
public static class GameHost
{
	public static TextWriter Out = Console.Out;
	public static bool bEnded;

	public static void Start(string sScene)
	{
		Debug.Output = delegate(string s) { Out.WriteLine(s); };
		Engine.SceneBuilder = Scenes.Build;
		Engine.LoadFirstScene(sScene);
		// The first scene's Start may load another at once (Boot loads MainMenu): let that one draw too.
		Frame();
		Frame();
	}

	static void Frame()
	{
		if (!Engine.bQuit) Engine.Frame();
		// The |= keeps bEnded true once it is set, even if the quit command set it rather than the
		// engine.
		bEnded |= Engine.bQuit;
	}

	static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	// click, clickat and key run one more frame after the input, so the last frame shows its result.
	public static void Run(string sLine)
	{
		string[] words = sLine.Trim().Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return;
		// The argument is the rest of the line with its inner spaces kept, so "click New Game"
		// looks for a button whose text is "New Game".
		string sArg = sLine.Trim().Substring(words[0].Length).Trim();
		List<GameObject> clickables;
		switch (words[0])
		{
			case "wait":
				// Converts seconds to frames at 60 a second, rounded, with at least one. "wait
				// 0.5" runs 30 frames and "wait 0" still runs 1. The loop stops early once bEnded
				// is set.
				int iFrames = Math.Max(1, (int)Math.Round(Number(sArg) * 60));
				for (int i = 0; i < iFrames && !bEnded; i++) Frame();
				break;
			case "click":
				GUIControl button = FindButton(sArg);
				if (button == null) Out.WriteLine("no button: " + sArg);
				else Engine.Click(button.rect.x + button.rect.width / 2, button.rect.y + button.rect.height / 2);
				Frame();
				Frame();
				break;
			case "clickat":
				// Needs two numbers after the command, read with the invariant culture, so a
				// decimal point is always ".".
				Engine.Click(Number(words[1]), Number(words[2]));
				Frame();
				Frame();
				break;
			case "hover":
				Engine.MoveMouse(Number(words[1]), Number(words[2]));
				Frame();
				break;
			case "key":
				Engine.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), sArg));
				Frame();
				Frame();
				break;
			case "show":
				Frame();
				// The frame first makes LastControls hold what is drawn now.
				foreach (GUIControl c in Engine.LastControls) Out.WriteLine(c.sKind + " \"" + c.sText + "\" " + c.rect);
				Out.WriteLine("focus: " + GUI.GetNameOfFocusedControl());
				break;
			case "objects":
				Frame();
				clickables = Engine.Clickables();
				// The list is numbered from 1, the same numbering that tap and drag turn back into
				// indices with -1.
				for (int i = 0; i < clickables.Count; i++)
				{
					GameObject go = clickables[i];
					Material m = go.renderer == null ? null : go.renderer.material;
					Out.WriteLine((i + 1) + " " + go.name + " " + go.transform.position + (m == null ? "" : " " + m.name + " " + m.mainTextureOffset));
				}
				break;
			case "tap":
			case "drag":
				clickables = Engine.Clickables();
				// Presses on the first object and runs a frame, then points at each later one with
				// a frame each, then releases. "drag 1 2 3" passes over 2 and is released over 3.
				Engine.Press(clickables[int.Parse(words[1]) - 1]);
				Frame();
				for (int i = 2; i < words.Length; i++)
				{
					Engine.PointAt(clickables[int.Parse(words[i]) - 1]);
					Frame();
				}
				Engine.Release();
				Frame();
				break;
			case "seed":
				UnityEngine.Random.seed = int.Parse(sArg);
				Frame();
				break;
			case "quit":
				bEnded = true;
				break;
			default:
				Out.WriteLine("unknown command: " + words[0]);
				break;
		}
	}

	// "TEXT#2" is the second button drawn with that text.
	static GUIControl FindButton(string sText)
	{
		int iWanted = 1, iHash = sText.LastIndexOf('#');
		// "Save#2" gives iHash 4, a count of 2 and the text "Save". A leading "#" or a suffix that
		// is not a number keeps the whole text, and the else resets the count that the failed
		// TryParse set to 0.
		if (iHash > 0 && int.TryParse(sText.Substring(iHash + 1), out iWanted)) sText = sText.Substring(0, iHash);
		else iWanted = 1;
		foreach (GUIControl c in Engine.LastControls)
		{
			// Counts down on each Button with the same text, in draw order.
			if (c.sKind == "Button" && c.sText == sText && --iWanted == 0) return c;
		}
		return null;
	}
}
