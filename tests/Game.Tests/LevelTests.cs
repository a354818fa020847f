/*
 * Tests the stages of a level: each test starts a fresh run with NewRun, and most then jump to one
 * stage through Resume. Resume writes a continue save whose route begins with that stage, quits to
 * the menu and resumes. HP, gold, buffs and XP set on the static managers before Resume are
 * checked on the far side of the quit, and Resume fails the test when the log holds "Error:". The
 * helpers look at hero 0 only.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The level jobs, played through the level scenes. A platform is reached as the game joins a
// resumed run: the saved route ahead starts with it.
public class LevelTests
{
	static Play NewRun(string sLevel, int iHeroes)
	{
		Play play = new Play();
		play.Run("wait 0.1");
		play.NewRun(sLevel, iHeroes);
		return play;
	}

	// Saves the run as the game does, with the route ahead, quits to the menu from the pause
	// menu, resumes it and runs to the first stage, with no script failing. Returns what was shown there.
	static string Resume(Play play, params string[] route)
	{
		// The flag and route are written before the quit, so the Resume Game click finds a save
		// with this route.
		ContinueSaveData.SetContinueSaveData(true);
		ContinueSaveData.SetDungeonProgress(new List<string>(route));
		// After Start, the 4 s wait lets the party reach the first stage on the route, and what is
		// shown there is returned.
		string sShown = play.Run("key Escape", "wait 0.1", "click Quit", "wait 0.2", "click Resume Game", "wait 0.2", "click Start", "wait 4", "show");
		Assert.DoesNotContain("Error:", play.Log.ToString());
		return sShown;
	}

	/// <summary>
	/// Index 0 is the current HP; the tests compare it with index 1, the value a full heal reaches.
	/// </summary>
	static int HP() { return PartyManager.GetPartyMemberCurrentHP(0)[0]; }

	static int Gold() { return PartyInventoryManager.GetPartyGold(); }

	static bool HasBuff(string sName)
	{
		// Matches either name or type, so "LOOT" finds any buff of that type.
		foreach (PartyBuffTemplate buff in PartyBuffManager.GetHeroBuffs(0)) if (buff.BuffName == sName || buff.BuffType == sName) return true;
		return false;
	}

	[Fact]
	public void ARunScrollsToItsFirstStageAndStops()
	{
		if (Play.Isolated(this)) return;
		Play play = NewRun("The Farmlands", 1);
		Assert.Equal("Farmlands", Application.loadedLevelName);
		string sShown = play.Run("click Start", "wait 4", "show");
		Assert.Contains("SPAWNING A BATTLE", sShown);
		// The run stops in PreBattle at the first battle rather than going on into the fight.
		Assert.Equal(GameManager.GS.PreBattle, GameManager.GameState);
		Assert.Contains("Button \"Start the Fight\"", sShown);
		Assert.DoesNotContain("Error:", play.Log.ToString());
	}

	[Fact]
	public void ARangedMonsterKeepsAttacking()
	{
		if (Play.Isolated(this)) return;
		SaveData.SetDungeonUnlock(6);
		SaveData.SetGameOptions(1, 0, false, 1, 1, true); // Pro: the monster attacks on its own clock
		Play play = NewRun("The Depths", 3);
		Resume(play, "Battle");
		play.Run("click Start the Fight", "wait 0.1");
		MonsterTemplate monster = MonsterManager.GetCurrentMonster();
		// The current monster's main attack is set to Arrow and handed back to the manager before
		// the wait.
		monster.MainAttack = "Arrow";
		MonsterManager.GiveNewMonster(monster);
		// Each arrow must land before the monster attacks again.
		Assert.True(Regex.Matches(play.Run("wait 20"), "TOOK \\d+ DAMAGE|ATTACK MISSED").Count >= 2);
	}

	[Fact]
	public void PauseQuitsToTheMenuAndResumeBringsTheRunBack()
	{
		if (Play.Isolated(this)) return;
		Play play = NewRun("The Farmlands", 1);
		string sShown = play.Run("click Start", "wait 0.3", "key Escape", "wait 0.1", "show");
		Assert.Contains("Label \"Pause\"", sShown);
		// Pause sets timeScale to 0 and Resume sets it back to 1.
		Assert.Equal(0, Time.timeScale);
		play.Run("click Resume", "wait 0.1");
		Assert.Equal(1, Time.timeScale);
		PartyManager.DamageHero(200, 0, false);
		PartyInventoryManager.GivePartyGold(77, false);
		PartyBuffManager.GiveBuff(0, "BONUSAGI", "LOOT", 0, 3);
		int iHP = HP();
		// Damage, gold and a LOOT buff are set before the save, so each check after Resume proves
		// it survived.
		Assert.True(iHP < PartyManager.GetPartyMemberCurrentHP(0)[1]);
		sShown = Resume(play, "Shrine", "Connector", "Battle");
		Assert.Contains("Label \"Ancient Shrine\"", sShown);
		Assert.Equal(new List<int> { 0 }, PartyManager.GetPartyHeroIDs());
		Assert.Equal(iHP, HP());
		Assert.Equal(77, Gold());
		Assert.True(HasBuff("BONUSAGI"));
		// The route comes back as saved, in the same order.
		Assert.Equal(new List<string> { "Shrine", "Connector", "Battle" }, ContinueSaveData.WorldMap);
	}

	[Fact]
	public void TheHealerHealsAHeroForGold()
	{
		if (Play.Isolated(this)) return;
		SaveData.SetDungeonUnlock(2);
		Play play = NewRun("The Farmlands", 2);
		PartyManager.DamageHero(300, 0, false);
		// The second hero wears bonus HP and has just levelled up, which fills its HP past the bonus.
		PartyBuffManager.GiveBuff(1, "BONUSHP", "LOOT", 0, 50);
		PartyManager.GiveIndividualXP(1000, 1);
		PartyInventoryManager.GivePartyGold(500, false);
		Assert.Contains("Medicine Man", Resume(play, "Healer"));
		// The first click leaves the gold at 500; only the second heals hero 0 to full and charges
		// gold.
		play.Run("click Please", "wait 0.2", "clickat 315 450", "wait 0.2");
		Assert.Equal(500, Gold());
		play.Run("clickat 165 450", "wait 0.2");
		Assert.Equal(PartyManager.GetPartyMemberCurrentHP(0)[1], HP());
		Assert.True(Gold() < 500);
	}

	[Fact]
	public void ThePotionShopSellsAPotionAHeroDrinks()
	{
		if (Play.Isolated(this)) return;
		Play play = NewRun("The Farmlands", 1);
		PartyManager.DamageHero(300, 0, false);
		PartyInventoryManager.GivePartyGold(500, false);
		Resume(play, "PotionShop");
		play.Run("click Enter the Store", "wait 0.2", "clickat 336 336", "wait 0.1", "click Buy", "wait 0.1");
		Assert.True(Gold() < 500);
		// A bought potion fills slot 0 with a texture, and using it on hero 0 empties the slot and
		// raises HP.
		Assert.NotNull(PartyInventoryManager.GetPartyPotions()[0].PotionTexture);
		int iHP = HP();
		play.Run("clickat 80 380", "wait 0.1", "click Use", "wait 0.1", "clickat 240 520", "wait 0.1");
		Assert.Null(PartyInventoryManager.GetPartyPotions()[0].PotionTexture);
		Assert.True(HP() > iHP);
	}

	[Fact]
	public void TheShrineGivesThePartyItsGodsBonus()
	{
		if (Play.Isolated(this)) return;
		Play play = NewRun("The Farmlands", 1);
		Resume(play, "Shrine");
		// The chosen gift shows as a BONUSSTR buff on hero 0.
		Assert.Contains("gift of Strength", play.Run("clickat 72 500", "wait 0.2", "show"));
		Assert.True(HasBuff("BONUSSTR"));
	}

	[Fact]
	public void TheFountainHealsAndSpendsSkillPoints()
	{
		if (Play.Isolated(this)) return;
		Play play = NewRun("The Farmlands", 1);
		PartyManager.DamageHero(300, 0, false);
		PartyManager.GiveXPToParty(2000, false);
		Resume(play, "Fountain");
		// The fountain heals to full on arrival, before any click; spending the points raises
		// iStrongAttackLevel to 1.
		Assert.Equal(PartyManager.GetPartyMemberCurrentHP(0)[1], HP());
		Assert.Contains("Upgrades Available", play.Run("click Great", "wait 0.2", "show"));
		play.Run("clickat 240 520", "wait 0.2", "clickat 240 370", "wait 0.2");
		Assert.Equal(1, PartyManager.GetPartyMemberData(0).iStrongAttackLevel);
	}

	[Fact]
	public void TheBlacksmithSellsAnItemAHeroWears()
	{
		if (Play.Isolated(this)) return;
		Play play = NewRun("The Farmlands", 1);
		PartyInventoryManager.GivePartyGold(2000, false);
		Resume(play, "Blacksmith");
		play.Run("click Browse his Stock", "wait 0.2", "clickat 144 350", "wait 0.1", "click Buy", "wait 0.1", "clickat 240 520", "wait 0.1");
		Assert.True(Gold() < 2000);
		// The bought item shows as a LOOT-type buff.
		Assert.True(HasBuff("LOOT"));
	}

	[Fact]
	public void AChestTeachesItselfAndOpensWithItsWord()
	{
		if (Play.Isolated(this)) return;
		Play play = NewRun("The Farmlands", 1);
		string sShown = Resume(play, "Chest");
		Assert.Contains("You found a treasure chest!", sShown);
		// Four Next pages finish the chest lesson and set bChestTutComp.
		play.Run("click Next", "wait 0.1", "click Next", "wait 0.1", "click Next", "wait 0.1", "click Next", "wait 0.1");
		Assert.True(SaveData.bChestTutComp);
		play.Run("click Ready", "wait 0.2");
		// The chest word is read from the log line and typed letter by letter.
		foreach (char c in Regex.Match(play.Log.ToString(), "The Chest Word is : (\\w+)").Groups[1].Value) play.Run("key " + char.ToUpper(c));
		play.Run("key Return", "wait 3", "click Continue", "wait 3");
		Assert.Equal(1, SaveData.SaveDataChestsOpened);
		Assert.True(Gold() > 0);
	}

	[Fact]
	public void ATrapTeachesItselfTakesWordsAndLeftoverTilesHurt()
	{
		if (Play.Isolated(this)) return;
		Play play = NewRun("The Farmlands", 1);
		string sShown = Resume(play, "Trap");
		Assert.Contains("You've stumbled onto a trap!", sShown);
		play.Run("click Next", "wait 0.1", "click Next", "wait 0.1", "click Next", "wait 0.1", "click Next", "wait 0.1");
		Assert.True(SaveData.bTrapTutComp);
		int iHP = HP();
		play.Run("click Ready", "wait 0.2");
		Assert.True(SpellATrapWord(play));
		Assert.Equal(1, SaveData.SaveDataWordsCreated);
		Assert.Contains("Bad News", play.Run("click Finished", "wait 3", "show"));
		Assert.True(HP() < iHP);
	}

	// Reads the trap's letters off its tiles' atlas offsets (as "objects" prints them), taps the
	// tiles of a 3-letter word from the word lists and submits it. False when none is there.
	static bool SpellATrapWord(Play play)
	{
		List<string> tiles = new List<string>(); // letter, then the tile's number
		// Each TrapTile clone gives its number and two atlas offsets; the column is round(x * 8),
		// the row is 3 - round(y * 4), and the index is row * 8 + column: offsets (0.25, 0.75)
		// give row 0, column 2, index 2.
		foreach (Match m in Regex.Matches(play.Run("objects"), @"(\d+) TrapTile\(Clone\) \([^)]*\) \S+ \(([\d.]+), ([\d.]+)\)"))
			tiles.Add("abcdefghijklmnop&rstuvwxyz"[(3 - (int)Math.Round(double.Parse(m.Groups[3].Value) * 4)) * 8 + (int)Math.Round(double.Parse(m.Groups[2].Value) * 8)] + m.Groups[1].Value);
		foreach (string sTile in tiles)
		{
			// For each tile's letter, the 3-letter list for that letter is read; '&' maps to the Q
			// list.
			foreach (string sWord in File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Resources/WordList/WordList_" + (sTile[0] == '&' ? "Q" : sTile.Substring(0, 1).ToUpper()) + "_3.txt")))
			{
				List<string> free = new List<string>(tiles), taps = new List<string>();
				foreach (char c in sWord)
				{
					// Each letter of the word takes a different free tile; the break leaves fewer
					// than three taps, so the word is skipped.
					string sFound = free.Find(delegate(string t) { return t[0] == c; });
					if (sFound == null) break;
					free.Remove(sFound);
					taps.Add("tap " + sFound.Substring(1));
				}
				if (taps.Count < 3) continue;
				taps.Add("key Return");
				play.Run(taps.ToArray());
				return true;
			}
		}
		return false;
	}

	[Fact]
	public void ANewHeroJoinsTheParty()
	{
		if (Play.Isolated(this)) return;
		Play play = NewRun("The Farmlands", 1);
		SaveData.SetDungeonUnlock(2); // a party of two meets a second recruit, not a fountain
		Assert.Contains("would like to join your party", Resume(play, "NewHero", "Connector", "NewHero"));
		// Return on the hero picked with the arrow keys recruits it once.
		Assert.Single(Regex.Matches(play.Run("key RightArrow", "key Return"), "GAME MANAGER : RUNNING"));
		Assert.Equal(2, PartyManager.GetPartySize());
		play.Run("wait 4", "click Absolutely", "wait 0.2");
		// Absolutely adds the third hero.
		Assert.Equal(3, PartyManager.GetPartySize());
	}

	[Fact]
	public void TheExitUnlocksAndLoadsTheNextLevel()
	{
		if (Play.Isolated(this)) return;
		Play play = NewRun("The Farmlands", 1);
		Assert.Contains("Label \"Book of the Farmlands\"", Resume(play, "Exit"));
		// Reaching the Farmlands exit raises the unlock count to 2 before any click.
		Assert.Equal(2, SaveData.iSaveDataDungeonsUnlocked);
		play.Run("wait 4", "click Continue", "wait 1.5", "click Done", "wait 0.2", "click Let's Go", "wait 0.5");
		Assert.Equal("Ruins", Application.loadedLevelName);
		Assert.Contains("Button \"Start\"", play.Run("show"));
		Assert.DoesNotContain("Error:", play.Log.ToString());
	}

	[Fact]
	public void TheForgeExitLevelsThePartyFully()
	{
		if (Play.Isolated(this)) return;
		SaveData.SetDungeonUnlock(6);
		Play play = NewRun("The Depths", 3);
		// Starting The Depths loads the Forge scene.
		Assert.Equal("Forge", Application.loadedLevelName);
		Resume(play, "Exit");
		Assert.Equal(3, PartyManager.GetPartySize());
		foreach (HeroTemplate hero in PartyManager.GetPartyList()) Assert.Equal(9, hero.iLevel); // the top of the XP table
		Assert.Equal(10, SaveData.iSaveDataDungeonsUnlocked);
	}
}
