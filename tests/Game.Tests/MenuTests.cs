/*
 * Walks each main menu screen from a fresh Play and checks what is shown, what is saved and what
 * the log holds. Restart brings the options back from the save. Count counts every occurrence of a
 * part in the shown text, overlapping ones included.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class MenuTests
{
	[Fact]
	public void StartOpensTheMainMenu()
	{
		if (Play.Isolated(this)) return;
		Play play = new Play();
		string sShown = play.Run("show");
		Assert.Equal("MainMenu", Application.loadedLevelName);
		// The word list has finished loading by the time the menu shows.
		Assert.Contains("WORD LIST COMPLETE", play.Log.ToString());
		foreach (string s in new string[] { "Label \"Words\"", "Label \"for\"", "Label \"Evil\"", "Button \"New Game\"", "Button \"Monster Library\"", "Button \"Statistics\"", "Button \"Options\"", "Button \"Guide\"", "Button \"Quit\"" })
			Assert.Contains(s, sShown);
		Assert.DoesNotContain("Error", play.Log.ToString());
	}

	[Fact]
	public void NewGameTakesALevelAndAPartyToTheLevel()
	{
		if (Play.Isolated(this)) return;
		Play play = new Play();
		string sLevels = play.Run("click New Game", "show");
		Assert.Contains("Button \"The Farmlands\"", sLevels);
		// The level screen shows five "?" labels.
		Assert.Equal(5, Count(sLevels, "Label \"?\""));

		string sHeroes = play.Run("click The Farmlands", "show");
		Assert.Contains("Page 1 of 2", sHeroes);
		// The first page of two shows ten hero textures and no Start until a hero is picked.
		Assert.Equal(10, Count(sHeroes, "Texture \"Heroes/"));
		Assert.DoesNotContain("Button \"Start\"", sHeroes);
		Assert.Contains("Page 2 of 2", play.Run("click >>", "show"));

		play.Run("click <<", "clickat 80 160");
		Assert.Contains("Button \"Start\"", play.Run("show"));
		// X takes the pick back off, so Start disappears again.
		Assert.DoesNotContain("Button \"Start\"", play.Run("click X", "show"));
		play.Run("clickat 80 160", "click Start", "wait 0.1");
		Assert.Equal("Farmlands", Application.loadedLevelName);
		Assert.Equal(0, PartyManager.GetPartyMemberData(0).iHeroID);
	}

	[Fact]
	public void MonsterLibraryPagesTwelveAtATime()
	{
		if (Play.Isolated(this)) return;
		List<MonsterTemplate> monsters = new List<MonsterTemplate>(MonsterLibrary.GetAllMonsters());
		monsters.Sort(delegate(MonsterTemplate a, MonsterTemplate b) { return a.MonsterName.CompareTo(b.MonsterName); });
		MonsterLibrary.UnlockMonster(monsters[0].iMonsterID);
		Play play = new Play();
		string sShown = play.Run("click Monster Library", "show");
		Assert.Contains("Monsters Unlocked : 1/84", sShown);
		// Twelve monster buttons plus four other buttons; 84 monsters at twelve a page give seven
		// pages.
		Assert.Equal(12, Count(sShown, "Button \"") - 4);
		Assert.Contains("Button \"" + monsters[0].MonsterName + "\"", sShown);
		Assert.Contains("Page 2 of 7", play.Run("click >>", "show"));
	}

	[Fact]
	public void StatisticsShowWhatPlayAdded()
	{
		if (Play.Isolated(this)) return;
		// Two checks of one word give 2 created and 1 unique, which is 50%; 247 m is shown as
		// 0.2km.
		WordListManager.CheckWord("apple");
		WordListManager.CheckWord("apple");
		SaveData.DistanceRun(247);
		Play play = new Play();
		string sShown = play.Run("click Statistics", "show");
		Assert.Contains("Words Created : 2", sShown);
		Assert.Contains("Unique Words : 1 (50%)", sShown);
		Assert.Contains("Distance Run : 0.2km", sShown);
	}

	[Fact]
	public void OptionsAreStillSetAfterARestart()
	{
		if (Play.Isolated(this)) return;
		Play play = new Play();
		// The clicks set the sound slider to a quarter and two option buttons; the value is in
		// SaveData at once.
		play.Run("click Options", "clickat 240 552", "clickat 210 167", "clickat 280 332", "clickat 280 442");
		Assert.Equal(0.25f, SaveData.fAudioVolume, 2);

		// After Restart the slider value, the two selected buttons and colour-blind mode in
		// SaveData.xml are all still set.
		string sShown = Play.Restart("click Options", "show");
		Assert.Contains("Slider \"0.25\"", sShown);
		Assert.Contains("Texture \"DifficultyButtonSelected\" (540, 320, 24, 24)", sShown);
		Assert.Contains("Texture \"DifficultyButtonSelected\" (540, 430, 24, 24)", sShown);
		Assert.Contains("Label \"Game Options\" (312, 30", sShown);
		Assert.Contains("bColorBlindMode>true<", File.ReadAllText(Path.Combine(Application.persistentDataPath, "SaveData.xml")));
	}

	[Fact]
	public void GuideTurnsPagesByButtonAndArrow()
	{
		if (Play.Isolated(this)) return;
		Play play = new Play();
		Assert.Contains("Page 1 of 5", play.Run("click Guide", "show"));
		Assert.Contains("Page 2 of 5", play.Run("click >>", "show"));
		Assert.Contains("Page 3 of 5", play.Run("key RightArrow", "show"));
		Assert.Contains("Page 2 of 5", play.Run("click <<", "show"));
	}

	[Fact]
	public void QuitEndsTheRun()
	{
		if (Play.Isolated(this)) return;
		Play play = new Play();
		play.Run("click Quit");
		Assert.True(GameHost.bEnded);
	}

	[Fact]
	public void ArrowsAndReturnWorkTheHeroAndMonsterGrids()
	{
		if (Play.Isolated(this)) return;
		Play play = new Play();
		Assert.Contains("focus: Mon0", play.Run("click Monster Library", "key RightArrow", "show"));
		Assert.Contains("focus: Mon1", play.Run("key RightArrow", "show"));
		// Two left presses from the first page reach page 7 of 7.
		Assert.Contains("Page 7 of 7", play.Run("key LeftArrow", "key LeftArrow", "show"));

		play.Run("click Back", "click New Game", "click The Farmlands", "key RightArrow", "key Return");
		Assert.Contains("Button \"Start\"", play.Run("show"));
		Assert.True(Screen.lockCursor);
	}

	static int Count(string sText, string sPart)
	{
		int n = 0;
		// Searching again from i + 1 counts overlapping matches: "aa" occurs twice in "aaa".
		for (int i = sText.IndexOf(sPart); i >= 0; i = sText.IndexOf(sPart, i + 1)) n++;
		return n;
	}
}
