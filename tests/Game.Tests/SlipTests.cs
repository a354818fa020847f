using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The plain slips mended from slips.md (MEND): each test fails on the first commit's line.
public class SlipTests
{
	[Fact]
	public void MonsterLibraryHighlightsOnPageTwo() // M3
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
	public void StatsShowHoursPastADay() // M5
	{
		if (Play.Isolated(this)) return;
		SaveData.AddPlayTime(25 * 3600 + 61);
		Play play = new Play();
		Assert.Contains("Label \"Play Time : 25:01:01\"", play.Run("click Statistics", "show"));
	}

	[Fact]
	public void ShopPotionSizesAreEquallyLikely() // M16
	{
		if (Play.Isolated(this)) return;
		new Play();
		PartyManager.AddHeroToParty(0);
		Dictionary<string, int> sizes = new Dictionary<string, int>();
		foreach (string s in new string[] { "Tiny", "Small", "Large", "Bulk" }) sizes[s] = 0;
		for (int iSeed = 0; iSeed < 200; iSeed++)
		{
			UnityEngine.Random.seed = iSeed;
			foreach (PotionTemplate potion in PotionLibrary.GetFourRandomPotions()) sizes[potion.PotionSizeName]++;
		}
		// 800 potions: about 200 of each size.
		foreach (KeyValuePair<string, int> size in sizes) Assert.InRange(size.Value, 140, 260);
	}

	[Fact]
	public void CatalogueMonsterKeepsArmourAndDamageFollowsBonuses() // M12, M13
	{
		if (Play.Isolated(this)) return;
		new Play();
		PartyManager.AddHeroToParty(0);
		MonsterTemplate slime = MonsterLibrary.GetAllMonsters().Find(delegate(MonsterTemplate m) { return m.MonsterName == "Vicious Slime"; });
		MonsterManager.GiveNewMonster(MonsterLibrary.CalculateSecondaryStats(slime, true));
		Assert.Equal(20, MonsterManager.GetCurrentMonster().iArmor);
		int iDamage = MonsterManager.GetCurrentMonster().iDamage;
		MonsterBuffManager.GiveBuff("BONUSDMG", "ACTIVE", 10, 40);
		Assert.Equal(iDamage + 20, MonsterManager.GetCurrentMonster().iDamage); // halved at difficulty 0
		MonsterBuffManager.GiveBuff("BONUSARMOR", "ACTIVE", 10, 5);
		Assert.Equal(25, MonsterManager.GetCurrentMonster().iArmor);
	}

	[Fact]
	public void LootPriceAndColourFollowTheGrade() // M14, M15
	{
		if (Play.Isolated(this)) return;
		Screen.SetResolution(1024, 640, false); // the window a player on the wide setting starts in
		new Play();
		PartyManager.AddHeroToParty(0);
		PartyManager.GiveIndividualXP(20000, 0);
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
					Assert.InRange(loot.iLootCost, 441, 559);
				}
				if (loot.LootQuality > 2)
				{
					iTopGrades++;
					Assert.Equal(loot.bMagic ? purple : yellow, loot.LootColor);
				}
			}
		}
		Assert.True(iRings > 0 && iTopGrades > 0);
	}

	[Fact]
	public void LastStandKillCountsOnce() // M11
	{
		if (Play.Isolated(this)) return;
		new Play();
		PartyManager.AddHeroToParty(0);
		MonsterManager.GiveNewMonster(MonsterLibrary.CalculateSecondaryStats(MonsterLibrary.GetMonster("Ruins"), true));
		GameManager.StartLastStand();
		MonsterManager.DamageMonster(99999, false, false, true);
		// The last stand's end returns to battle, which checks the dead monster again.
		GameManager.StartBattle();
		Assert.Equal(1, SaveData.SaveDataMonstersKilled);
		Assert.Equal(1, MiscValues.GetMonstersKilled());
	}

	[Fact]
	public void CameraShakeEndsAtItsHomeRotation() // M21
	{
		if (Play.Isolated(this)) return;
		Play play = new Play();
		GameObject camera = new GameObject("GameCamera");
		camera.AddComponent<Camera>();
		camera.AddComponent<CameraManager>();
		play.Run("wait 0.05");
		EventHandler.TriggerCameraShake(2f, 2, 0.2f);
		play.Run("wait 0.1");
		EventHandler.TriggerCameraShake(2f, 2, 0.2f);
		play.Run("wait 1");
		Assert.Equal(new Vector3(0, 0, 0), camera.transform.eulerAngles);
	}
}
