/*
 * Checks parts that react to input and game events: the hero card on hover, the menu click sound
 * and the volumes, the cursor lock after arrow keys, Reset deleting the saves, and thorn damage.
 * PartySelect opens New Game and The Farmlands, so the hero grid is on screen.
 */
using System.IO;
using UnityEngine;
using Xunit;

// The parts that listen for the game's events: hero card, sounds, cursor unlock, Reset, thorns.
public class ListenerTests
{
	static Play PartySelect()
	{
		Play play = new Play();
		play.Run("show", "click New Game", "wait 0.05", "click The Farmlands", "wait 0.05");
		return play;
	}

	[Fact]
	public void HoveringAHeroShowsItsCard()
	{
		if (Play.Isolated(this)) return;
		Play play = PartySelect();
		string sShown = play.Run("hover 80 150", "show");
		foreach (string s in new string[] { "Arcwood Ranger", "Arrow", "Hits enemy for 100% damage", "Quickfire (Locked)", "Party gains 60% evasion for 2 turns" })
			Assert.Contains("Label \"" + s + "\"", sShown);
		// Hovering away from the heroes hides the card, so no "(Locked)" label is left.
		Assert.DoesNotContain("(Locked)", play.Run("hover 5 5", "wait 0.1", "show"));
	}

	[Fact]
	public void MenuClickSoundPlaysAtTheSetVolume()
	{
		if (Play.Isolated(this)) return;
		Play play = new Play();
		play.Run("show", "click Options", "wait 0.05");
		// Sound slider 180..300 and music slider at y 235: a quarter and three quarters along.
		play.Run("clickat 210 167", "clickat 270 247", "hover 240 625");
		MusicController music = GameObject.Find("MusicController").GetComponent<MusicController>();
		int iPlayed = music.audio.iPlayCount;
		play.Run("click Back");
		// Back plays exactly one more clip, the mouse-down clip, at the sound volume set.
		Assert.Equal(iPlayed + 1, music.audio.iPlayCount);
		Assert.Equal("MouseDownClip", music.audio.lastPlayed.name);
		// The two slider clicks set 0.25 for sound and 0.75 for music.
		Assert.Equal(0.25f, music.audio.volume, 3);
		Assert.Equal(0.75f, music.MusicSource.volume, 3);
		Assert.InRange(music.audio.pitch, 0.9f, 1.1f);
	}

	[Fact]
	public void MovingTheMouseAfterAnArrowKeyUnlocksIt()
	{
		if (Play.Isolated(this)) return;
		Play play = PartySelect();
		int iUnlocked = 0;
		EventHandler.MouseUnlocked += delegate { iUnlocked++; };
		Assert.Contains("focus: Hero0", play.Run("key RightArrow", "show"));
		// The arrow key focuses Hero0 and locks the cursor; a mouse move clears focus, unlocks and
		// raises MouseUnlocked exactly once.
		Assert.True(Screen.lockCursor);
		Assert.Contains("focus: !", play.Run("hover 10 10", "show"));
		Assert.False(Screen.lockCursor);
		Assert.Equal(1, iUnlocked);
	}

	[Fact]
	public void ResetDeletesBothSavesAndQuits()
	{
		if (Play.Isolated(this)) return;
		Play play = new Play();
		play.Run("show", "click Options", "wait 0.05");
		string sSave = Path.Combine(Application.persistentDataPath, "SaveData.xml");
		string sContinue = Path.Combine(Application.persistentDataPath, "ContinueSave.xml");
		// Writing the continue save ensures both files exist before Reset.
		ContinueSaveData.SetContinueSaveData(false);
		Assert.True(File.Exists(sSave) && File.Exists(sContinue));
		// The second click confirms; both files go and GameHost.bEnded is set.
		play.Run("click Reset", "wait 0.05", "clickat 240 386");
		Assert.False(File.Exists(sSave) || File.Exists(sContinue));
		Assert.True(GameHost.bEnded);
	}

	[Fact]
	public void ThornsHurtTheAttackingMonster()
	{
		if (Play.Isolated(this)) return;
		SaveData.SetGameOptions(1, 0, false, 1, 1, true); // Pro: the monster attacks on its own clock
		SaveData.MonsterKilled();
		SaveData.MonsterKilled(); // past the practice dummies
		Play play = PartySelect();
		// Picks the first hero and starts two screens, then starts the fight against the monster
		// after the dummies.
		play.Run("seed 1", "clickat 80 160", "wait 0.1", "click Start", "wait 0.1", "click Start", "wait 4", "click Start the Fight", "wait 0.1");
		// The Thorn Helm as the Blacksmith equips it.
		PartyBuffManager.GiveBuff(0, "DMGRFLCTAMT", "LOOT", 0, 10);
		int iHP = MonsterManager.GetCurrentMonsterStats("HP");
		int iHits = System.Text.RegularExpressions.Regex.Matches(play.Run("wait 8"), "HERO 0 TOOK").Count;
		Assert.True(iHits > 0);
		// Each hit on hero 0 costs the monster 10 HP, the buff's amount: 3 hits give HP - 30.
		Assert.Equal(iHP - 10 * iHits, MonsterManager.GetCurrentMonsterStats("HP"));
		Assert.DoesNotContain("Error:", play.Log.ToString());
	}
}
