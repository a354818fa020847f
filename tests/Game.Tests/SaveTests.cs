/*
 * Checks that saved progress, the run snapshot and hero stat formulas hold up. Values are set
 * through the game's statics inside the isolated process. Play.Restart then starts the game as a
 * separate program on the same save folder, and its printed screen is checked. The snapshot test
 * also reloads the snapshot in this process and compares it field by field with the live party.
 */
using System.Collections.Generic;
using Xunit;

public class SaveTests
{
	[Fact]
	public void ProgressComesBackAfterARestart()
	{
		if (Play.Isolated(this)) return;
		HeroLibrary.UnlockHero(5);
		SaveData.MonsterKilled();
		SaveData.MonsterKilled();
		SaveData.SetDungeonUnlock(10);
		// A later, lower unlock of 2 must not pull the 6/6 reached after 10 back down.
		SaveData.SetDungeonUnlock(2);
		string sShown = Play.Restart("click Statistics", "show");
		Assert.Contains("Heroes Unlocked : 3/19", sShown);
		Assert.Contains("Monsters Killed : 2", sShown);
		Assert.Contains("Stages Completed : 6/6", sShown);
	}

	[Fact]
	public void TheRunSnapshotComesBackWhileItHasARoute()
	{
		if (Play.Isolated(this)) return;
		new Play();
		PartyManager.AddHeroToParty(0);
		PartyManager.AddHeroToParty(1);
		// Damages hero 1, so its saved HP ends up below its maximum.
		PartyManager.DamageHero(5, 1, false);
		PartyInventoryManager.SetPartyGold(123);
		PartyInventoryManager.GivePotion(PotionLibrary.HealingPotion);
		ContinueSaveData.SetContinueSaveData(true);
		ContinueSaveData.SetDungeonProgress(new List<string> { "Healer", "Exit" });
		Assert.Contains("Button \"Resume Game\"", Play.Restart("show"));

		// The in-memory snapshot is replaced before Load, so the checks below see only what came
		// back from disk.
		ContinueSaveData.Data = new ContinueSaveData.Snapshot();
		ContinueSaveLoad.Load();
		Assert.True(ContinueSaveData.bLoadedProperly);
		Assert.Equal(new List<int> { 0, 1 }, ContinueSaveData.HeroIDs);
		Assert.Equal(PartyManager.GetPartyMemberData(1).iCurrentHP, ContinueSaveData.PartyHPs[1]);
		Assert.True(ContinueSaveData.PartyHPs[1] < PartyManager.GetPartyMemberData(1).iMaxHP);
		Assert.Equal(123, ContinueSaveData.SaveDataiPartyGold);
		Assert.Equal(PotionLibrary.HealingPotion.PotionName, ContinueSaveData.PartyPotions[0].PotionName);
		Assert.Equal(new List<string> { "Healer", "Exit" }, ContinueSaveData.WorldMap);

		// With the flag cleared, the next start must not offer Resume Game.
		ContinueSaveData.SetContinueSaveData(false);
		Assert.DoesNotContain("Resume Game", Play.Restart("show"));
	}

	[Fact]
	public void HeroStatsFollowStrengthAndIntelligence()
	{
		if (Play.Isolated(this)) return;
		HeroTemplate hero = HeroLibrary.GetHero(0);
		int iHP = hero.iMaxHP, iMana = hero.iMana;
		hero.iBaseStrength += 10;
		hero.iBonusIntel += 40;
		hero = HeroLibrary.CalculateStats(hero, true);
		// HP rises by CalculateHP(10), and recalculating with true fills current HP to the new
		// maximum.
		Assert.Equal(iHP + HeroLibrary.CalculateHP(10), hero.iMaxHP);
		Assert.Equal(hero.iMaxHP, hero.iCurrentHP);
		Assert.True(hero.iMana > iMana);
		// Mana comes out at 2 for 0 and at 6 for 1000.
		Assert.Equal(2, HeroLibrary.CalculateMana(0));
		Assert.Equal(6, HeroLibrary.CalculateMana(1000));
	}
}
