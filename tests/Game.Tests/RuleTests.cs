/*
 * Sets up saved game states, drives the game through Play's typed commands, and checks rules by
 * reading both the printed log and the game's statics. Saved writes a profile and a run snapshot
 * to the save stores and then starts the game. Most tests then replay Resume to enter the first
 * room of the saved route. Words, Without and Cover solve letter puzzles from the shipped word
 * lists, so that tests can type valid answers.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// Rules the jobs rest on: each test fails when its rule breaks.
public class RuleTests
{
	// A saved run in the Ruins, tutorials done, at Pro difficulty (the monster attacks on its own
	// clock), with the route ahead and the party at iHP. Returns at the main menu.
	static Play Saved(string sRoute, int iHP, params int[] heroes)
	{
		// Both Save calls come before new Play() at the end, so the saves exist when the game
		// starts.
		SaveData.Profile save = SaveData.Data;
		save.iBattleTutorialProgress = 9;
		save.iDifficultySetting = 1;
		save.bChestTutComp = save.bControlsTutComp = save.bDeathTutComp = save.bLastStandTutComp = save.bTrapTutComp = true;
		SaveLoad.Save();
		ContinueSaveData.Snapshot run = ContinueSaveData.Data;
		run.World = "Ruins";
		// The route splits on single spaces, so "Battle Connector Battle Exit" becomes four rooms
		// in that order.
		run.WorldMap = new List<string>(sRoute.Split(' '));
		run.HeroIDs = new List<int>(heroes);
		run.StartingParty = new List<int>(heroes);
		// Adds one HP entry per hero, in HeroIDs order; only the number of heroes matters here,
		// not their IDs.
		foreach (int i in heroes) run.PartyHPs.Add(iHP);
		run.bValidGame = true;
		ContinueSaveLoad.Save();
		// Fixing the seed makes the game's random draws repeat from run to run.
		UnityEngine.Random.seed = 1;
		return new Play();
	}

	/// <summary>
	/// The 8-second wait gives the first room time to spawn and print its "SPAWNING ..." line,
	/// which tests check.
	/// </summary>
	static readonly string[] Resume = { "click Resume Game", "click Start", "wait 8" };

	// The words of the game's lists that can be spelt from these letters.
	static List<string> Words(string sLetters)
	{
		// Loads WordList_<letter>_<length> for every letter and for lengths 3 to 7. It keeps an
		// entry only if its length is exactly n, so lines carrying any extra character are
		// skipped, and only if Without can take all its letters from sLetters.
		List<string> words = new List<string>();
		for (char c = 'A'; c <= 'Z'; c++)
			for (int n = 3; n <= 7; n++)
				foreach (string w in ((TextAsset)Resources.Load("WordList/WordList_" + c + "_" + n, typeof(TextAsset))).text.Split('\n'))
					if (w.Length == n && Without(sLetters, w) != null) words.Add(w);
		return words;
	}

	static string Without(string s, string sWord)
	{
		// Removes one occurrence of each letter of sWord from s, working left to right, and
		// returns null as soon as a letter is missing. Without("tcax", "cat") returns "x", while
		// Without("ca", "cat") returns null. It is case-sensitive, so callers pass lower-case
		// letters.
		foreach (char c in sWord)
		{
			int i = s.IndexOf(c);
			if (i < 0) return null;
			s = s.Remove(i, 1);
		}
		return s;
	}

	// Words that together use every letter once.
	static List<string> Cover(string sLetters, List<string> words)
	{
		// A depth-first search in which an empty remainder counts as a finished cover. Each
		// candidate must contain the first remaining letter, so the same set of words isn't
		// retried in every order. For "catdog" with cat and dog, it picks cat, then dog on "dog",
		// and returns [dog, cat]: the first pick comes last. It returns null when no set of words
		// uses every letter exactly once.
		if (sLetters.Length == 0) return new List<string>();
		foreach (string w in words)
		{
			string sRest = Without(sLetters, w);
			if (w.IndexOf(sLetters[0]) < 0 || sRest == null) continue;
			List<string> cover = Cover(sRest, words);
			if (cover != null) { cover.Add(w); return cover; }
		}
		return null;
	}

	static void Type(Play play, string sWord)
	{
		// Each character is sent as an upper-case key press.
		foreach (char c in sWord) play.Run("key " + char.ToUpper(c));
	}

	[Fact]
	public void RestartAfterAResumedRunStartsAFreshRouteWithTheStartingParty()
	{
		// In the runner, Isolated reruns this method in a child process and returns true once it
		// passes; in the child it returns false and the body runs.
		if (Play.Isolated(this)) return;
		Play play = Saved("Battle Exit", 1, 0);
		// Only StartingParty gains hero 1, while HeroIDs keeps hero 0 alone, so the last assertion
		// shows which list Restart rebuilds the party from.
		ContinueSaveData.Data.StartingParty.Add(1); // the run started with a second hero
		Assert.Contains("SPAWNING AN EXIT", play.Run(Resume));
		// The monster kills the hero, the last stand runs out of time: game over.
		play.Run("click Start the Fight", "wait 20", "click I'm Ready", "wait 35", "click Continue", "wait 3");
		// The fresh route must open with a battle rather than the saved route's Exit.
		string sShown = play.Run("click Restart", "click Start", "wait 8");
		Assert.Contains("SPAWNING A BATTLE", sShown);
		Assert.DoesNotContain("SPAWNING AN EXIT", sShown);
		Assert.Equal(new List<int> { 0, 1 }, PartyManager.GetPartyHeroIDs());
	}

	[Fact]
	public void BattlePotionAndAbilitiesDoWhatTheirTextsSay()
	{
		if (Play.Isolated(this)) return;
		// In party order, hero 2 is index 0 and hero 8 is index 1; the captain lookup below relies
		// on this.
		Play play = Saved("Battle Exit", 400, 2, 8);
		ContinueSaveData.Data.PartyPotions[0] = PotionLibrary.GetSerPotionTemp(PotionLibrary.ManaPotion);
		HeroLibrary.LevelUpAbility("STRONG", HeroLibrary.GetHero(2)); // Triple Strike
		HeroLibrary.LevelUpAbility("ULTRA", HeroLibrary.GetHero(8)); // Rally
		play.Run(Resume);
		// Mana is read before drinking, so the check can demand a rise of exactly the potion's
		// first stat.
		int iIntel = PartyManager.GetPartyMemberData(0).iManaPoints;
		play.Run("click Use Potions", "clickat 176 410", "click Use", "clickat 192 530");
		Assert.Equal(iIntel + PotionLibrary.ManaPotion.PotionStats[0], PartyManager.GetPartyMemberData(0).iManaPoints);
		play.Run("click Ready", "click Start the Fight");
		// The log length is taken here, so only hits from this one attack are counted.
		int iStart = play.Log.ToString().Length;
		PartyManager.PartyAttack(new List<int> { 2, 3, 0 }); // as the board does for a strong and an ultra word
		play.Run("wait 2");
		Assert.Equal(3, Regex.Matches(play.Log.ToString().Substring(iStart), "Monster took").Count);
		HeroTemplate captain = PartyManager.GetPartyMemberData(1);
		// Rally must set the captain's bonus HP to the UltraA entry at its current ultra level.
		Assert.Equal(captain.UltraA[captain.iUltraAttackLevel], captain.iBonusHP);
	}

	[Fact]
	public void APotionPickedButNotDrunkIsNotOfferedAtTheNextBattle()
	{
		if (Play.Isolated(this)) return;
		Play play = Saved("Battle Connector Battle Exit", 400, 0);
		ContinueSaveData.Data.PartyPotions[0] = PotionLibrary.GetSerPotionTemp(PotionLibrary.ManaPotion);
		play.Run(Resume);
		// The potion is selected, but Use is never clicked before Ready.
		play.Run("click Use Potions", "clickat 176 410", "click Ready");
		// Kills the monster at once instead of fighting it.
		CombatManager.PureDamageMonster(100000, true);
		play.Run("wait 4", "click Continue");
		// Polls in half-second steps, for up to 20 seconds, until the next battle's PreBattle
		// scene appears.
		for (int i = 0; i < 40 && !GameManager.AreWeIn("PreBattle"); i++) play.Run("wait 0.5");
		Assert.DoesNotContain("Button \"Use\"", play.Run("click Use Potions", "show"));
	}

	[Fact]
	public void LastStandResultsWaitForAKeyAndTheKillCountsOnce()
	{
		if (Play.Isolated(this)) return;
		Play play = Saved("Battle Exit", 1, 0);
		string sLog = play.Run(Resume) + play.Run("click Start the Fight", "wait 20", "click I'm Ready");
		// Takes the last-stand answer from the log text before the @ and lower-cases it, so it
		// matches the word lists and Without.
		string sAnagram = Regex.Match(sLog, @"LastStand Word is : (\w+)@").Groups[1].Value.ToLower();
		MonsterTemplate monster = MonsterManager.GetCurrentMonster();
		// The monster is handed back at 1 HP, so any accepted word should kill it.
		monster.iCurrentHP = 1;
		MonsterManager.GiveNewMonster(monster);
		// Types the first three-letter listed word that can be spelt from the anagram.
		Type(play, Words(sAnagram).Find(delegate(string w) { return w.Length == 3; }));
		// Continue must still be on screen after Return, which shows that the results wait for a
		// key.
		Assert.Contains("Button \"Continue\"", play.Run("key Return", "show"));
		play.Run("click Continue", "wait 3");
		Assert.Equal(1, SaveData.SaveDataMonstersKilled);
	}

	[Fact]
	public void TheFountainCardShowsTheHealedHP()
	{
		if (Play.Isolated(this)) return;
		Play play = Saved("Fountain Exit", 100, 0);
		HeroLibrary.AddXPToHero(HeroLibrary.GetHero(0), 1000);
		play.Run(Resume);
		string sShown = play.Run("click Great", "clickat 240 530", "show");
		Assert.Contains("Label \"" + PartyManager.GetPartyMemberData(0).iMaxHP + "\"", sShown);
	}

	[Fact]
	public void APerfectTrapPaysItsGoldOnce()
	{
		if (Play.Isolated(this)) return;
		Play play = Saved("Trap Exit", 400, 0);
		play.Run(Resume);
		play.Run("click Ready");
		// Each tile's letter is its place on the 8-wide letter sheet: "a" at (0, 0.75).
		string sLetters = "";
		// x * 8 gives the column and (0.75 - y) * 4 gives the row, with 8 letters to a row. A tile
		// at (0.25, 0.5) gives column 2 and row 1, which is index 10, the letter 'k'.
		foreach (Match m in Regex.Matches(play.Run("objects"), @"TrapTile.*\(([\d.]+), ([\d.]+)\)"))
			sLetters += (char)('a' + (int)System.Math.Round(float.Parse(m.Groups[1].Value) * 8) + 8 * (int)System.Math.Round((0.75f - float.Parse(m.Groups[2].Value)) * 4));
		// A perfect trap needs words that use every tile letter exactly once.
		List<string> cover = Cover(sLetters, Words(sLetters));
		Assert.NotNull(cover);
		for (int i = 0; i < cover.Count; i++)
		{
			Type(play, cover[i]);
			play.Run(i < cover.Count - 1 ? "key Return" : "key Tab"); // Tab submits the last word and ends the trap
		}
		Assert.Contains("Label \"Perfect\"", play.Run("wait 3", "show"));
		// A total of exactly 200 gold after the Perfect result; a second payment would raise it.
		Assert.Equal(200, PartyInventoryManager.GetPartyGold());
	}

	[Fact]
	public void ReturnAtTheExitOnlyGoesOn()
	{
		if (Play.Isolated(this)) return;
		Play play = Saved("Exit", 400, 0);
		play.Run(Resume);
		play.Run("key Return", "wait 3"); // past the book's story page
		Assert.Contains("Button \"Stay Here\"", play.Run("show"));
		// Stay Here would start the run going again in the world being left.
		Assert.DoesNotContain("GAME MANAGER : RUNNING", play.Run("key Return"));
		// Return must lead on to the next scene, Castle, instead of choosing Stay Here.
		Assert.Equal("Castle", Application.loadedLevelName);
	}

	[Fact]
	public void MonsterLibraryHighlightsOnPageTwo()
	{
		if (Play.Isolated(this)) return;
		Play play = new Play();
		play.Run("click Monster Library");
		// Column 1 of page 1, then four steps right wrap to column 1 of page 2.
		string sShown = play.Run("key RightArrow", "key RightArrow", "key RightArrow", "key RightArrow", "key RightArrow", "show");
		Assert.Contains("Label \"Page 2 of", sShown);
		Assert.Contains("focus: Mon0", sShown);
	}

	[Fact]
	public void StatsShowHoursPastADay()
	{
		if (Play.Isolated(this)) return;
		// 25 × 3600 + 61 = 90061 seconds, shown as 25:01:01, so the hours go past 24 instead of
		// wrapping. The time is added before the game starts.
		SaveData.AddPlayTime(25 * 3600 + 61);
		Play play = new Play();
		Assert.Contains("Label \"Play Time : 25:01:01\"", play.Run("click Statistics", "show"));
	}

	[Fact]
	public void ShopPotionSizesAreEquallyLikely()
	{
		if (Play.Isolated(this)) return;
		new Play();
		PartyManager.AddHeroToParty(0);
		Dictionary<string, int> sizes = new Dictionary<string, int>();
		foreach (string s in new string[] { "Tiny", "Small", "Large", "Bulk" }) sizes[s] = 0;
		for (int iSeed = 0; iSeed < 200; iSeed++)
		{
			UnityEngine.Random.seed = iSeed;
			// Indexing throws if a potion's size name is not one of the four keys.
			foreach (PotionTemplate potion in PotionLibrary.GetFourRandomPotions()) sizes[potion.PotionSizeName]++;
		}
		// 800 potions: about 200 of each size.
		foreach (KeyValuePair<string, int> size in sizes) Assert.InRange(size.Value, 140, 260);
	}

	[Fact]
	public void CatalogueMonsterKeepsArmourAndDamageFollowsBonuses()
	{
		if (Play.Isolated(this)) return;
		new Play();
		PartyManager.AddHeroToParty(0);
		// Find returns null if no monster has that name.
		MonsterTemplate slime = MonsterLibrary.GetAllMonsters().Find(delegate(MonsterTemplate m) { return m.MonsterName == "Vicious Slime"; });
		MonsterManager.GiveNewMonster(MonsterLibrary.CalculateSecondaryStats(slime, true));
		Assert.Equal(20, MonsterManager.GetCurrentMonster().iArmor);
		int iDamage = MonsterManager.GetCurrentMonster().iDamage;
		MonsterBuffManager.GiveBuff("BONUSDMG", "ACTIVE", 10, 40);
		// A BONUSDMG buff of 40 adds 20, half of it.
		Assert.Equal(iDamage + 20, MonsterManager.GetCurrentMonster().iDamage); // halved at difficulty 0
		MonsterBuffManager.GiveBuff("BONUSARMOR", "ACTIVE", 10, 5);
		// Armour adds in full: 20 + 5 = 25.
		Assert.Equal(25, MonsterManager.GetCurrentMonster().iArmor);
	}

	[Fact]
	public void LootPriceAndColourFollowTheGrade()
	{
		if (Play.Isolated(this)) return;
		Screen.SetResolution(1024, 640, false); // the window a player on the wide setting starts in
		new Play();
		PartyManager.AddHeroToParty(0);
		PartyManager.GiveIndividualXP(20000, 0);
		// Colours are given on a 0–255 scale and divided by 255 into Unity's 0–1 range.
		Color purple = new Color(218, 128, 255, 255) / 255, yellow = new Color(250, 255, 164, 255) / 255;
		int iRings = 0, iTopGrades = 0;
		for (int iSeed = 0; iSeed < 300; iSeed++)
		{
			UnityEngine.Random.seed = iSeed;
			foreach (LootTemplate loot in LootLibrary.GetThreeRandomLoots())
			{
				if (loot.LootName == "Charged Ring" && loot.LootQuality == 2)
				{
					iRings++;
					// A grade-2 Charged Ring must cost between 441 and 559.
					Assert.InRange(loot.iLootCost, 441, 559);
				}
				if (loot.LootQuality > 2)
				{
					iTopGrades++;
					// Above grade 2, magic loot must be purple and other loot yellow.
					Assert.Equal(loot.bMagic ? purple : yellow, loot.LootColor);
				}
			}
		}
		// Both cases must occur at least once across the 300 seeds; otherwise the checks in the
		// loop would never have run.
		Assert.True(iRings > 0 && iTopGrades > 0);
	}

	[Fact]
	public void CameraShakeEndsAtItsHomeRotation()
	{
		if (Play.Isolated(this)) return;
		Play play = Saved("Battle Exit", 400, 0);
		play.Run(Resume);
		Transform camera = GameObject.Find("GameCamera").transform;
		// The home rotation is taken before any shake starts.
		Vector3 home = camera.eulerAngles;
		// A second shake lands while the first still jitters the camera.
		EventHandler.TriggerCameraShake(2f, 2, 0.2f);
		play.Run("wait 0.1");
		EventHandler.TriggerCameraShake(2f, 2, 0.2f);
		play.Run("wait 1");
		// After both shakes and the waits, the angles must equal home exactly.
		Assert.Equal(home, camera.eulerAngles);
	}
}
