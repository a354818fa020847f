using System;
using UnityEngine;

// The six level scenes: one object set, with the Exit's book title per level.
public static partial class Scenes
{
	const string Blood = "Blood_Low Blood_Med Blood_High Slime_Low Slime_Med Slime_High Slime_Orange Slime_Teal Splinters Etherial FireBlood IceBlood StoneBlood";
	const string HeroEffects = "Critical Blood_Low Blood_Med Blood_High Heal_Basic Level Potion_Basic Armor Damage FullLevel";
	static bool bResources;

	public static void Level(string sName)
	{
		RegisterResources();
		Put<WorldManager>(Obj("WorldManager", null));
		Sound();
		Add<HeroCard>(Obj("HeroCard", null));
		Stages(Put<StageHolder>(Obj("StageHolder", null)));

		GameObject camera = Obj("GameCamera", null, 0, 2, -20);
		Add<Camera>(camera);
		Add<CameraManager>(camera);

		GameObject damageNumbers = Engine.Prefab(Obj("DamageNumbers", null));
		Add<GUIText>(damageNumbers);
		Add<DamageNumbers>(damageNumbers);

		// The party stands left of x = 0, the monster and every platform stop at x = 6.
		PartyPlatform party = Put<PartyPlatform>(Obj("PartyPlatform", null, -6, 0, 0));
		party.DamageNumbersPrefab = damageNumbers;
		string[] markers = { "HeroAMarker", "HeroBMarker", "HeroCMarker" };
		for (int i = 0; i < 3; i++)
		{
			PartyMarkerPositioner marker = Put<PartyMarkerPositioner>(Obj(markers[i], party.gameObject));
			marker.iID = i;
			marker.bRunningBob = true;
			Effects(marker.gameObject, HeroEffects);
		}
		Obj("EffectSpawnPoint", party.gameObject, 1.5f, 1.5f, 0);
		Effects(Obj("LSHeroMarker", null, -4, -53, 0), "Heal_Basic LastStandExplode");
		Effects(Obj("LSMonsterMarker", null, 4, -53, 0), Blood + " Heal_Basic");
		Effects(Obj("ScreenEffects", null, 0, 0, 0), "UltraParticle StrongParticle MaxLevel NewMonsterUnlocked AllMonstersUnlocked NewHeroUnlocked");

		BoardManager board = Put<BoardManager>(Obj("BoardManager", null, 0, -1000, 0));
		board.TilePrefab = Tile<BattleTileBehaviour>("BattleTile", "TileExplode TileExplodeRed TileExplodeGreen TileExplodeBlue");

		MonsterPlatform monster = Platform<MonsterPlatform>("MonsterPlatform");
		monster.DamageNumbersPrefab = damageNumbers;
		Obj("AttackSpawn", monster.gameObject, -2, 2, 0);
		Shown(Obj("Chicken", monster.gameObject)).renderer.enabled = false;
		Effects(monster.gameObject, "Critical LeechLife DMG_Burn DMG_Poison DMG_Shock DMG_Cold DMG_Holy Miss " + Blood + " Heal_Basic StunBasic StunFrozen StunEntangle StunCharm StunSleep Hex ImpactFlare ImpactFlareBig");

		ChestPlatform chest = Platform<ChestPlatform>("ChestPlatform", "ChestOpen");
		chest.TilePrefab = Tile<ChestTileBehaviour>("ChestTile", "");
		chest.lrenderprefab = Add<LineRenderer>(Engine.Prefab(Obj("Line", null)));
		Shown(Obj("Prop_Chest", chest.gameObject));
		Shown(Obj("Black", chest.gameObject));

		TrapPlatform trap = Platform<TrapPlatform>("TrapPlatform", "Arrow");
		trap.TilePrefab = Tile<TrapTileBehaviour>("TrapTile", "TileExplode");
		Shown(Obj("Black", trap.gameObject));

		Platform<FountainPlatform>("FountainPlatform");
		Platform<NewHeroPlatform>("NewHeroPlatform");
		Platform<HealerPlatform>("HealerPlatform", "Healer_Particle");
		Platform<PotionShopPlatform>("PotionShopPlatform");
		Platform<ShrinePlatform>("ShrinePlatform", "STR_Bonus AGI_Bonus INT_Bonus LUCK_Bonus");
		Platform<BlacksmithPlatform>("BlacksmithPlatform");
		Platform<ExitPlatform>("ExitPlatform", "BookActivate").BookName = "Book of the " + (sName == "Forge" ? "Depths" : sName);

		// The last stand's tiles are centred on it, below the camera's last-stand height.
		LastStandManager lastStand = Put<LastStandManager>(Obj("LastStandManager", null, 0, -56, 0));
		lastStand.TilePrefab = Tile<LastStandTileBehaviour>("LastStandTile", "");
		lastStand.DeadMonster = Shown(Engine.Prefab(Obj("DeadMonster", null)));
		lastStand.DamageNumbersPrefab = damageNumbers;
		Shown(Obj("Black", lastStand.gameObject));
		Shown(Obj("LightGrey", lastStand.gameObject));

		Put<PreBattleGUI>(Shown(Obj("PreBattleGUI", null)));
		Put<PostBattleGUI>(Obj("PostBattleGUI", null));
		Put<FakeFrontEnd>(Obj("FakeFrontEnd", null));
		Put<FrameTicker>(Obj("FrameTicker", null));
		Put<GameOverScreen>(Obj("GameOverScreen", null));
		Put<PauseMenu>(Obj("PauseMenu", null));
		Put<TutorialControl>(Obj("TutorialControl", null));
		Put<ScreenFade>(Obj("ScreenFade", null));
		for (int i = 0; i < 3; i++) Bar(Put<HealthBar>(Obj("HealthBar" + i, null))).ID = i;
		Bar(Put<HealthBarEnemy>(Obj("HealthBarEnemy", null)));

		// Scenery
		Put<CameraFade>(Shown(Obj("CameraFade", null, 0, 0, -19)));
		Put<TreeScroller>(Obj("Trees", null, 20, -2, 10));
		Put<SimpleScroller>(Shown(Obj("Clouds", null, 0, 10, 30))).fSpeed = 0.02f;
		SimplePendulum sign = Put<SimplePendulum>(Obj("Sign", null, -14, 1, 2));
		sign.fSpeed = 2;
		sign.fAngle = 5;
		Put<OrbitScript>(Obj("Firefly", null, 8, 3, 2));
		SimpleAnimator torch = Put<SimpleAnimator>(Shown(Obj("Torch", null, -18, 1, 4)));
		torch.iNumberOfFrames = torch.iXFrames = 4;
		torch.fFrameRate = 0.1f;
	}

	// Four connectors, four special tiles and four backgrounds, set as the inspector would (by field name). The route stays flat: no rise.
	static void Stages(StageHolder holder)
	{
		holder.StartPrefab = Stage("Start", 32);
		for (int i = 1; i <= 4; i++)
		{
			int iWidth = 12 + 4 * i;
			Set(holder, "Connector0" + i + "Prefab", Stage("Connector0" + i, iWidth));
			Set(holder, "Connector0" + i + "Width", iWidth);
			// The platform lands mid-tile; the board sits below it.
			GameObject special = Stage("Special0" + i, 32);
			Obj("LandMark", special, 16, 0, 0);
			Obj("TileMarker", special, 12, -14, -4);
			Set(holder, "Special0" + i + "Prefab", special);
			Set(holder, "fSpecial0" + i + "BGOffset", 4f);
			Set(holder, "Background0" + i, Shown(Engine.Prefab(Obj("Background0" + i, null))));
		}
	}

	static void Set(object o, string sField, object value) { o.GetType().GetField(sField).SetValue(o, value); }

	// A stage tile, pivot at its left edge, with ground under its whole width for the hero markers to stand on.
	static GameObject Stage(string sName, float fWidth)
	{
		GameObject stage = Shown(Engine.Prefab(Obj(sName, null)));
		Add<BoxCollider>(Obj("Ground", stage, fWidth / 2, -0.5f, 0)).size = new Vector3(fWidth, 1, 10);
		return stage;
	}

	// Prefabs the code loads by path. Ranged monster attacks fly left until they pass the hero and tell the monster they landed.
	static void RegisterResources()
	{
		if (bResources) return;
		bResources = true;
		foreach (string s in "Spit SpitYellow SpitFire SpitMini SpitOrange Arrow ArrowIce ArrowGreen Curse RedCurse BlueCurse PurpleCurse FlameSpray".Split(' '))
		{
			GameObject go = Engine.Prefab(Obj(s, null));
			Add<ParticleSystem>(go);
			AttackEffectScript attack = Put<AttackEffectScript>(go);
			attack.bEnemyAttack = attack.bProjectile = attack.bFreezeOnStopEmit = true;
			attack.fVelocity = -20;
			attack.fDestroyTime = 3;
			Resources.Register("Attacks/Monster/" + s, go);
		}
	}

	// Gives an object its script and an AudioSource, as every scripted object may play a sound.
	static T Put<T>(GameObject go) where T : Component
	{
		Add<AudioSource>(go);
		return Add<T>(go);
	}

	// Gives an object a Renderer with a blank material (tiles and scrollers write its texture offset).
	static GameObject Shown(GameObject go)
	{
		Add<Renderer>(go).material = Blank<Material>(go.name);
		return go;
	}

	static void Particles(GameObject parent, string sNames)
	{
		foreach (string s in sNames.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)) Add<ParticleSystem>(Obj(s, parent));
	}

	// EffectPlayers are named by their effect; the parent's name picks the unit they play for.
	static void Effects(GameObject parent, string sNames)
	{
		foreach (string s in sNames.Split(' '))
		{
			GameObject go = Obj(s, parent);
			Add<ParticleSystem>(go);
			Put<EffectPlayer>(go);
		}
	}

	// A platform waits off-screen until the route moves it onto a stage.
	static T Platform<T>(string sName, string sParticles = "") where T : Component
	{
		T platform = Put<T>(Shown(Obj(sName, null, 0, -1000, 0)));
		Particles(platform.gameObject, sParticles);
		return platform;
	}

	static GameObject Tile<T>(string sName, string sParticles) where T : Component
	{
		GameObject tile = Shown(Engine.Prefab(Obj(sName, null)));
		Add<BoxCollider>(tile);
		Put<T>(tile);
		Particles(tile, sParticles);
		return tile;
	}

	static T Bar<T>(T bar) where T : Component
	{
		GameObject hp = Obj("HPBar", bar.gameObject);
		Add<GUITexture>(hp).pixelInset = new Rect(0, 0, 64, 8);
		return bar;
	}
}
