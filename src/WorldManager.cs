/*
 * Builds a randomized list of stage names for the current level, then scrolls a chain of pooled
 * stage objects to the left. Whenever the newest stage's right edge comes into view, it takes the
 * next name off that list. Start must run CreateRandomizedWorld before asking StageHolder for the
 * start stage, the connector and special pools, and the backgrounds. Each frame while running,
 * ScrollTheWorld moves every active stage. SpawnNextStage then hands the head of SpawnMap to a
 * Spawn method that places a pooled stage and queues it on its platform script. RemoveStage
 * returns the oldest stage to its pool and deactivates that platform.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class WorldManager : MonoBehaviour
{
	private StageHolder StageHolderScript;
	private Transform StageHolderTransform;
	
	private MonsterPlatform MonsterPlatformScript;
	private ChestPlatform ChestPlatformScript;
	private TrapPlatform TrapPlatformScript;	
	
	private NewHeroPlatform NewHeroPlatformScript;
	private HealerPlatform HealerPlatformScript;
	private PotionShopPlatform PotionShopPlatformScript;
	private ShrinePlatform ShrinePlatformScript;	
	private FountainPlatform FountainPlatformScript;
	private BlacksmithPlatform BlacksmithPlatformScript;
	
	private ExitPlatform ExitPlatformScript;
	
	/// <summary>
	/// Ordered newest first: spawns insert at index 0, which is the rightmost stage, and removal
	/// takes the last element, which is the leftmost.
	/// </summary>
	private List<StageData> ActiveStages = new List<StageData>();
	private List<StageData> ConnectorStages = new List<StageData>();
	private List<StageData> SpecialStages = new List<StageData>();
	private List<Transform> Backgrounds = new List<Transform>();
	
	/// <summary>
	/// Static so that the boss and exit queries can read it without an instance. It is consumed
	/// from the front as stages spawn and is refilled from SpawnMapStatic when empty.
	/// </summary>
	private static List<string> SpawnMap = new List<string>();
	/// <summary>
	/// The generated layout without the closing Connector and Exit, so a refill after the map runs
	/// out contains no Exit.
	/// </summary>
	private List<string> SpawnMapStatic = new List<string>();
	/// <summary>
	/// Each Static list holds the full set of choices. Its working copy is drawn from without
	/// replacement and refilled only when empty, so every entry is used before any repeats.
	/// </summary>
	private List<string> ShopsListStatic = new List<string>()
	{
		"PotionShop","Healer","Blacksmith","Shrine"
	};
	private List<string> ShopsList = new List<string>();
	/// <summary>
	/// Chest is listed twice, so each refill of three draws yields Chest twice and Trap once.
	/// </summary>
	private List<string> GamesListStatic = new List<string>()
	{
		"Chest","Trap","Chest"
	};
	private List<string> GamesList = new List<string>();
	private List<string> SpecialListStatic = new List<string>()
	{
		"Fountain","NewHero"
	};
	private List<string> SpecialList = new List<string>();
		
	/// <summary>
	/// Units per second along x; the negative value moves stages to the left.
	/// </summary>
	private float fScrollSpeed = -16f;
	/// <summary>
	/// A stage spawns when the newest stage's right edge is left of fXToSpawn, and the oldest stage
	/// is removed when its right edge passes fXToRemove.
	/// </summary>
	private float fXToSpawn = 22f;
	private float fXToRemove = -24f;
	
	/// <summary>
	/// Set and cleared by the StartRunning and StopRunning events and by DeActivateScrolling. The
	/// world scrolls only while this is true.
	/// </summary>
	private bool bActive;
	
	void Start ()
	{
		// Always do this first
		CreateRandomizedWorld();
		// Then we can setup the StageHolder
		GameObject tempSH = GameObject.Find("StageHolder");
		StageHolderScript = tempSH.GetComponent<StageHolder>();
		StageHolderTransform = tempSH.transform;		
		
		// SpawnStages needs StageHolderScript, which is why the lookup above must come first.
		SpawnStages();
		SpawnBackgrounds();
		PlaySound();
		
		// These handlers are removed again in OnDestroy so that the static events stop calling
		// this object once it is gone.
		EventHandler.StartRunning += StartRunning;
		EventHandler.StopRunning += StopRunning;
		EventHandler.NewVolumeSettings += NewVolumeSettings;
	}
	
	void OnDestroy()
	{
		EventHandler.StartRunning -= StartRunning;
		EventHandler.StopRunning -= StopRunning;	
		EventHandler.NewVolumeSettings -= NewVolumeSettings;
	}

	void Update ()
	{
		// The count check keeps ScrollTheWorld from indexing an empty list.
		if (bActive && ActiveStages.Count > 0)
		{
			ScrollTheWorld();
		}
	}
	
	private void CreateRandomizedWorld()
	{
		SpawnMapStatic.Clear();
		SpawnMap.Clear();

		// On Farmlands, while fewer than two monsters have been killed, an extra Connector and
		// Battle go at the very front.
		if (Application.loadedLevelName == "Farmlands" && SaveData.SaveDataMonstersKilled < 2)
		{
			SpawnMapStatic.Add("Connector");
			SpawnMapStatic.Add("Battle");
		}
		
		// Number of loops per level. A level name not listed leaves this at 0, so the map is then
		// only the optional prefix and the closing three battles.
		int iLoops = 0;
		switch (Application.loadedLevelName)
		{
		case "Farmlands" :
			iLoops = 3;
			break;
		case "Ruins" :
			iLoops = 3;
			break;	
		case "Castle" :
			iLoops = 4;
			break;
		case "Outlands" :
			iLoops = 4;
			break;	
		case "Pass" :
			iLoops = 5;
			break;
		case "Forge" :
			iLoops = 5;
			break;
		}
		
		for (int i = 0; i < iLoops; i++)
		{
			// Counts the NewHero entries placed by earlier loops. This count decides the special
			// slot at the end of this loop.
			int iHero = 0;
			foreach (string s in SpawnMapStatic)
			{
				if (s == "NewHero")
				{
					iHero++;
				}
			}
	
			// Each loop appends 20 entries: five battles, two shops, two games and one fountain or
			// special slot, each preceded by a Connector. For example, Farmlands has 3 loops,
			// giving 60 entries plus the 6 closing entries below, plus 2 if the prefix was added.
			SpawnMapStatic.Add("Connector");
			SpawnMapStatic.Add("Battle");
			SpawnMapStatic.Add("Connector");
			SpawnMapStatic.Add("Battle");
			SpawnMapStatic.Add("Connector");
	
			AddShop();
			
			SpawnMapStatic.Add("Connector");
	
			AddGame();
			
			SpawnMapStatic.Add("Connector");
			SpawnMapStatic.Add("Battle");
			SpawnMapStatic.Add("Connector");
			
			AddGame();
			
			SpawnMapStatic.Add("Connector");
			SpawnMapStatic.Add("Battle");
			SpawnMapStatic.Add("Connector");
	
			AddShop();
			
			SpawnMapStatic.Add("Connector");
			SpawnMapStatic.Add("Battle");
			
			// The first Farmlands loop always ends in a Fountain without drawing from the special
			// deck. Otherwise a Fountain replaces the draw once more than one NewHero is on the
			// map. With five loops and no prefix, loops 0–1 and loops 2–3 each use both deck
			// entries, so loop 4 gets a Fountain.
			if (Application.loadedLevelName == "Farmlands" && i == 0)
			{
				SpawnMapStatic.Add("Connector");
				SpawnMapStatic.Add("Fountain");
			}
			else
			{
				if (iHero > 1)
				{
					SpawnMapStatic.Add("Connector");
					SpawnMapStatic.Add("Fountain");
				}
				else
				{
					SpawnMapStatic.Add("Connector");
					AddSpecial();
				}			
			}
		}
		
		SpawnMapStatic.Add("Connector");
		SpawnMapStatic.Add("Battle");
		SpawnMapStatic.Add("Connector");
		SpawnMapStatic.Add("Battle");
		SpawnMapStatic.Add("Connector");
		SpawnMapStatic.Add("Battle");

		SpawnMap.Clear();
		
		// A continued game uses the saved remaining map, but SpawnMapStatic is still built above
		// because refills come from it. The saved map must hold at least one entry, and a
		// Connector is put at its front if one is not already there.
		if (MiscValues.IsContinueGame())
		{
			SpawnMap.AddRange(ContinueSaveData.WorldMap);
			if (SpawnMap[0] != "Connector")
			{
				SpawnMap.Insert(0, "Connector");
			}
		}
		else
		{
			// A new game appends the closing Connector and Exit only to the working map.
			SpawnMap.AddRange(SpawnMapStatic);
			SpawnMap.Add("Connector");
			SpawnMap.Add("Exit");
		}
	}

	/// <summary>
	/// Draws a random shop from those remaining. With four shops and two draws per loop, each pair
	/// of loops gets all four once. Integer Random.Range excludes its upper bound, so iThis is
	/// always a valid index.
	/// </summary>
	private void AddShop()
	{
		if (ShopsList.Count == 0)
		{
			ShopsList.AddRange(ShopsListStatic);
		}
		int iThis = Random.Range(0, ShopsList.Count);
		SpawnMapStatic.Add(ShopsList[iThis]);
		ShopsList.RemoveAt(iThis);
	}
	
	private void AddGame()
	{
		// Refills from the three-entry game list once every game has been drawn.
		if (GamesList.Count == 0)
		{
			GamesList.AddRange(GamesListStatic);
		}
		int iThis = Random.Range(0, GamesList.Count);
		SpawnMapStatic.Add(GamesList[iThis]);
		GamesList.RemoveAt(iThis);
	}
	
	private void AddSpecial()
	{
		// The special deck holds two entries, so one NewHero turns up in every two draws.
		if (SpecialList.Count == 0)
		{
			SpecialList.AddRange(SpecialListStatic);
		}
		int iThis = Random.Range(0, SpecialList.Count);
		SpawnMapStatic.Add(SpecialList[iThis]);
		SpecialList.RemoveAt(iThis);
	}
	
	private void SpawnStages()
	{	
		// The start stage becomes the first active stage. The connector and special lists are
		// pools that spawns take from and RemoveStage returns to.
		ActiveStages.Add(StageHolderScript.Setup("Start")[0]);
		ConnectorStages = StageHolderScript.Setup("Connectors");	
		SpecialStages = StageHolderScript.Setup("Special");	
	}
	
	private void SpawnBackgrounds()
	{
		Backgrounds = StageHolderScript.SetupBackgrounds();
	}
	
	private void StartRunning()
	{
		bActive = true;
	}
	
	private void StopRunning()
	{
		bActive = false;
	}
	
	public void DeActivateScrolling(float f)
	{
		// Stops scrolling. If f is nonzero, it shifts every active stage by f along x in one step,
		// then reports the run distance with a fixed argument.
		bActive = false;
		if (f != 0)
		{
			foreach (StageData sd in ActiveStages)
			{
				sd.StageTransform.Translate(new Vector3(f,0,0));
			}
		}
		
		SaveData.DistanceRun(247);
	}
	
	private void ScrollTheWorld()
	{
		foreach (StageData sd in ActiveStages)
		{
			// At -16 units per second, one frame at 60 fps moves each stage about 0.27 units to
			// the left.
			sd.StageTransform.Translate(new Vector3(fScrollSpeed * Time.deltaTime,0,0));
		}
		
		// ActiveStages[0] is the newest, rightmost stage. Once its right edge (x + Width) drops
		// below 22, the next stage is placed flush against that edge and raised by Rise. For
		// example, x 10 and Width 10 give 20 < 22, so the next stage starts at x 20.
		if ((ActiveStages[0].StageTransform.position.x + (ActiveStages[0].Width - 0)) < fXToSpawn)
		{
			SpawnNextStage(ActiveStages[0].StageTransform.position.x + ActiveStages[0].Width, ActiveStages[0].StageTransform.position.y + ActiveStages[0].Rise);
		}
		
		// The last element is the oldest stage and is recycled once its right edge passes -24. At
		// most one spawn and one removal happen per frame.
		if ((ActiveStages[ActiveStages.Count - 1].StageTransform.position.x + (ActiveStages[ActiveStages.Count - 1].Width - 0)) < fXToRemove)
		{
			RemoveStage(ActiveStages[ActiveStages.Count - 1]);
		}
	}
	
	private void SpawnNextStage(float x, float y)
	{
		// An unknown name is only logged, yet the entry is still removed below, so it is skipped.
		switch (SpawnMap[0])
		{
		case "Connector" :
			SpawnConnector(x, y);
			break;
		case "Battle" :
			SpawnBattle(x, y);
			break;
		case "Chest" :
			SpawnChest(x, y);
			break;
		case "Trap" :
			SpawnTrap(x, y);
			break;		
		case "Shrine" :
			SpawnShrine(x, y);
			break;
		case "Fountain" :
			SpawnFountain(x, y);
			break;
		case "NewHero" :
			SpawnNewHero(x, y);
			break;
		case "Healer" :
			SpawnHealer(x, y);
			break;
		case "PotionShop" :
			SpawnPotionShop(x, y);
			break;
		case "Blacksmith" :
			SpawnBlacksmith(x, y);
			break;
		case "Exit" :
			SpawnExit(x, y);
			break;
		default :
			Debug.Log("UNKNOWN SPAWN TYPE : " + SpawnMap[0] + "\n");
			break;
		}
		
		// Progress is saved before the head is removed, so the saved map still starts with the
		// stage just spawned. Spawning a Connector does not save.
		if (SpawnMap[0] != "Connector")
		{
			ContinueSaveData.SetDungeonProgress(SpawnMap);
		}
		
		SpawnMap.RemoveAt(0);
		
		// When the map runs out it is refilled from SpawnMapStatic, which holds no Exit, so the
		// same layout repeats.
		if (SpawnMap.Count == 0)
		{
			SpawnMap.AddRange(SpawnMapStatic);
		}
	}
	
	public static bool SpawnABoss()
	{
		// True only when Exit sits at index 1 or 2; for example, [Battle, Connector, Exit] gives
		// 2. IndexOf returns -1 once Exit is gone, which also gives false.
		if (SpawnMap.IndexOf("Exit") < 3 && SpawnMap.IndexOf("Exit") > 0)
		{
			return true;
		}
		return false;
	}
	
	public static bool HasBossBeenDefeated()
	{
		// Exit leaves the map only when SpawnNextStage spawns it, and refills never add it back.
		// So this turns true after the exit stage spawns, or when a restored map lacked Exit.
		if (SpawnMap.IndexOf("Exit") >= 0)
		{
			return false;
		}
		return true;
	}

	public static int GetExitIndex()
	{
		// Returns -1 when Exit is no longer in the map.
		return SpawnMap.IndexOf("Exit");		
	}

	private void SpawnConnector(float x, float y)
	{
		// With an empty pool nothing is placed and ActiveStages[0] stays the same, so the next
		// frame spawns the following map entry against the same edge.
		if (ConnectorStages.Count > 0)
		{
			int iStage = Random.Range(0, ConnectorStages.Count);
			ConnectorStages[iStage].StageTransform.position = new Vector3(x,y,0);
			ActiveStages.Insert(0,ConnectorStages[iStage]);
			ConnectorStages.RemoveAt(iStage);
			Debug.Log("SPAWNING A CONNECTOR\n");
		}
		else
		{
			Debug.Log("ERROR : NOT ENOUGH TILES TO SPAWN\n");
		}
	}
	
	private void SpawnBattle(float x, float y)
	{
		// The platform script is looked up on first use and cached. RemoveStage relies on this
		// field being set for any stage typed Battle.
		if (MonsterPlatformScript == null)
		{
			GameObject tempMP = GameObject.Find("MonsterPlatform");
			MonsterPlatformScript = tempMP.GetComponent<MonsterPlatform>();
		}
		
		// Every non-connector stage type draws from the shared SpecialStages and Backgrounds
		// pools. StageType records which platform this stage belongs to, and RemoveStage uses it
		// to pick the platform to deactivate.
		if (SpecialStages.Count > 0)
		{
			MonsterPlatformScript.enabled = true;
			int iStage = Random.Range(0, SpecialStages.Count);
			StageData sd = SpecialStages[iStage];
			SpecialStages.RemoveAt(iStage);
			
			// Borrows a background and parents it to the stage so that it scrolls with it, at
			// local height fBGOffset and z 6. This expects at least one background in the pool,
			// and RemoveStage gives it back.
			int iThis = Random.Range(0, Backgrounds.Count);		
			sd.BackgroundTransform = Backgrounds[iThis];
			sd.BackgroundTransform.parent = sd.StageTransform;
			sd.BackgroundTransform.localPosition = new Vector3(0,sd.fBGOffset,6);
			Backgrounds.RemoveAt(iThis);		
		
			// The world position is set after parenting, so the background keeps its local offset
			// relative to the stage.
			sd.StageTransform.position = new Vector3(x,y,0);	
			sd.StageType = "Battle";
			ActiveStages.Insert(0,sd);
			MonsterPlatformScript.Queue(sd);
			Debug.Log("SPAWNING A BATTLE\n");
		}
		else
		{
			Debug.Log("ERROR : NOT ENOUGH TILES TO SPAWN\n");
		}			
	}
	
	/// <summary>
	/// Same steps as SpawnBattle, using the chest platform and the Chest type.
	/// </summary>
	private void SpawnChest(float x, float y)
	{
		if (ChestPlatformScript == null)
		{
			GameObject tempCP = GameObject.Find("ChestPlatform");
			ChestPlatformScript = tempCP.GetComponent<ChestPlatform>();
		}
		
		if (SpecialStages.Count > 0)
		{
			ChestPlatformScript.enabled = true;
			int iStage = Random.Range(0, SpecialStages.Count);
			StageData sd = SpecialStages[iStage];
			SpecialStages.RemoveAt(iStage);
			
			int iThis = Random.Range(0, Backgrounds.Count);		
			sd.BackgroundTransform = Backgrounds[iThis];
			sd.BackgroundTransform.parent = sd.StageTransform;
			sd.BackgroundTransform.localPosition = new Vector3(0,sd.fBGOffset,6);
			Backgrounds.RemoveAt(iThis);		
		
			sd.StageTransform.position = new Vector3(x,y,0);	
			sd.StageType = "Chest";
			ActiveStages.Insert(0,sd);
			ChestPlatformScript.Queue(sd);
			Debug.Log("SPAWNING A CHEST\n");
		}
		else
		{
			Debug.Log("ERROR : NOT ENOUGH TILES TO SPAWN\n");
		}			
	}
	
	private void SpawnTrap(float x, float y)
	{
		if (TrapPlatformScript == null)
		{
			GameObject tempTP = GameObject.Find("TrapPlatform");
			TrapPlatformScript = tempTP.GetComponent<TrapPlatform>();
		}
		
		if (SpecialStages.Count > 0)
		{
			TrapPlatformScript.enabled = true;
			int iStage = Random.Range(0, SpecialStages.Count);
			StageData sd = SpecialStages[iStage];
			SpecialStages.RemoveAt(iStage);
			
			int iThis = Random.Range(0, Backgrounds.Count);		
			sd.BackgroundTransform = Backgrounds[iThis];
			sd.BackgroundTransform.parent = sd.StageTransform;
			sd.BackgroundTransform.localPosition = new Vector3(0,sd.fBGOffset,6);
			Backgrounds.RemoveAt(iThis);		
		
			sd.StageTransform.position = new Vector3(x,y,0);	
			sd.StageType = "Trap";
			ActiveStages.Insert(0,sd);
			TrapPlatformScript.Queue(sd);
			Debug.Log("SPAWNING A TRAP\n");
		}
		else
		{
			Debug.Log("ERROR : NOT ENOUGH TILES TO SPAWN\n");
		}			
	}
	
	private void SpawnFountain(float x, float y)
	{
		if (FountainPlatformScript == null)
		{
			GameObject tempFP = GameObject.Find("FountainPlatform");
			FountainPlatformScript = tempFP.GetComponent<FountainPlatform>();
		}
		
		if (SpecialStages.Count > 0)
		{
			FountainPlatformScript.enabled = true;
			int iStage = Random.Range(0, SpecialStages.Count);
			StageData sd = SpecialStages[iStage];
			SpecialStages.RemoveAt(iStage);
			
			int iThis = Random.Range(0, Backgrounds.Count);		
			sd.BackgroundTransform = Backgrounds[iThis];
			sd.BackgroundTransform.parent = sd.StageTransform;
			sd.BackgroundTransform.localPosition = new Vector3(0,sd.fBGOffset,6);
			Backgrounds.RemoveAt(iThis);		
		
			sd.StageTransform.position = new Vector3(x,y,0);	
			sd.StageType = "Fountain";
			ActiveStages.Insert(0,sd);
			FountainPlatformScript.Queue(sd);
			Debug.Log("SPAWNING A FOUNTAIN\n");
		}
		else
		{
			Debug.Log("ERROR : NOT ENOUGH TILES TO SPAWN\n");
		}					
	}
	
	private void SpawnNewHero(float x, float y)
	{
		// With exactly one dungeon unlocked and a party of two or more, the NewHero slot spawns a
		// Fountain instead, and the stage is typed Fountain.
		if (SaveData.iSaveDataDungeonsUnlocked == 1 && PartyManager.GetPartySize() >= 2)
		{
			SpawnFountain(x, y);
			return;
		}
		if (NewHeroPlatformScript == null)
		{
			GameObject tempNH = GameObject.Find("NewHeroPlatform");
			NewHeroPlatformScript = tempNH.GetComponent<NewHeroPlatform>();
		}
		
		if (SpecialStages.Count > 0)
		{
			NewHeroPlatformScript.enabled = true;
			int iStage = Random.Range(0, SpecialStages.Count);
			StageData sd = SpecialStages[iStage];
			SpecialStages.RemoveAt(iStage);
			
			int iThis = Random.Range(0, Backgrounds.Count);		
			sd.BackgroundTransform = Backgrounds[iThis];
			sd.BackgroundTransform.parent = sd.StageTransform;
			sd.BackgroundTransform.localPosition = new Vector3(0,sd.fBGOffset,6);
			Backgrounds.RemoveAt(iThis);		
		
			sd.StageTransform.position = new Vector3(x,y,0);	
			sd.StageType = "NewHero";
			ActiveStages.Insert(0,sd);
			NewHeroPlatformScript.Queue(sd);
			Debug.Log("SPAWNING A NEW HERO\n");
		}
		else
		{
			Debug.Log("ERROR : NOT ENOUGH TILES TO SPAWN\n");
		}					
	}
	
	private void SpawnHealer(float x, float y)
	{
		if (HealerPlatformScript == null)
		{
			GameObject tempHP = GameObject.Find("HealerPlatform");
			HealerPlatformScript = tempHP.GetComponent<HealerPlatform>();
		}
		
		if (SpecialStages.Count > 0)
		{
			HealerPlatformScript.enabled = true;
			int iStage = Random.Range(0, SpecialStages.Count);
			StageData sd = SpecialStages[iStage];
			SpecialStages.RemoveAt(iStage);
			
			int iThis = Random.Range(0, Backgrounds.Count);		
			sd.BackgroundTransform = Backgrounds[iThis];
			sd.BackgroundTransform.parent = sd.StageTransform;
			sd.BackgroundTransform.localPosition = new Vector3(0,sd.fBGOffset,6);
			Backgrounds.RemoveAt(iThis);		
		
			sd.StageTransform.position = new Vector3(x,y,0);	
			sd.StageType = "Healer";
			ActiveStages.Insert(0,sd);
			HealerPlatformScript.Queue(sd);
			Debug.Log("SPAWNING A HEALER\n");
		}
		else
		{
			Debug.Log("ERROR : NOT ENOUGH TILES TO SPAWN\n");
		}			
	}
	
	private void SpawnPotionShop(float x, float y)
	{
		if (PotionShopPlatformScript == null)
		{
			GameObject tempPS = GameObject.Find("PotionShopPlatform");
			PotionShopPlatformScript = tempPS.GetComponent<PotionShopPlatform>();
		}
		
		if (SpecialStages.Count > 0)
		{
			PotionShopPlatformScript.enabled = true;
			int iStage = Random.Range(0, SpecialStages.Count);
			StageData sd = SpecialStages[iStage];
			SpecialStages.RemoveAt(iStage);
			
			int iThis = Random.Range(0, Backgrounds.Count);		
			sd.BackgroundTransform = Backgrounds[iThis];
			sd.BackgroundTransform.parent = sd.StageTransform;
			sd.BackgroundTransform.localPosition = new Vector3(0,sd.fBGOffset,6);
			Backgrounds.RemoveAt(iThis);		
		
			sd.StageTransform.position = new Vector3(x,y,0);	
			sd.StageType = "PotionShop";
			ActiveStages.Insert(0,sd);
			PotionShopPlatformScript.Queue(sd);
			Debug.Log("SPAWNING A POTION SHOP\n");
		}
		else
		{
			Debug.Log("ERROR : NOT ENOUGH TILES TO SPAWN\n");
		}			
	}
	
	private void SpawnShrine(float x, float y)
	{
		if (ShrinePlatformScript == null)
		{
			GameObject tempSP = GameObject.Find("ShrinePlatform");
			ShrinePlatformScript = tempSP.GetComponent<ShrinePlatform>();
		}
		
		if (SpecialStages.Count > 0)
		{
			ShrinePlatformScript.enabled = true;
			int iStage = Random.Range(0, SpecialStages.Count);
			StageData sd = SpecialStages[iStage];
			SpecialStages.RemoveAt(iStage);
			
			int iThis = Random.Range(0, Backgrounds.Count);		
			sd.BackgroundTransform = Backgrounds[iThis];
			sd.BackgroundTransform.parent = sd.StageTransform;
			sd.BackgroundTransform.localPosition = new Vector3(0,sd.fBGOffset,6);
			Backgrounds.RemoveAt(iThis);		
		
			sd.StageTransform.position = new Vector3(x,y,0);	
			sd.StageType = "Shrine";
			ActiveStages.Insert(0,sd);
			ShrinePlatformScript.Queue(sd);
			Debug.Log("SPAWNING A SHRINE\n");
		}
		else
		{
			Debug.Log("ERROR : NOT ENOUGH TILES TO SPAWN\n");
		}			
	}
	
	private void SpawnBlacksmith(float x, float y)
	{
		if (BlacksmithPlatformScript == null)
		{
			GameObject tempBS = GameObject.Find("BlacksmithPlatform");
			BlacksmithPlatformScript = tempBS.GetComponent<BlacksmithPlatform>();
		}
		
		if (SpecialStages.Count > 0)
		{
			BlacksmithPlatformScript.enabled = true;
			int iStage = Random.Range(0, SpecialStages.Count);
			StageData sd = SpecialStages[iStage];
			SpecialStages.RemoveAt(iStage);
			
			int iThis = Random.Range(0, Backgrounds.Count);		
			sd.BackgroundTransform = Backgrounds[iThis];
			sd.BackgroundTransform.parent = sd.StageTransform;
			sd.BackgroundTransform.localPosition = new Vector3(0,sd.fBGOffset,6);
			Backgrounds.RemoveAt(iThis);		
		
			sd.StageTransform.position = new Vector3(x,y,0);	
			sd.StageType = "Blacksmith";
			ActiveStages.Insert(0,sd);
			BlacksmithPlatformScript.Queue(sd);
			Debug.Log("SPAWNING A BLACKSMITH\n");
		}
		else
		{
			Debug.Log("ERROR : NOT ENOUGH TILES TO SPAWN\n");
		}			
	}
	
	/// <summary>
	/// Same steps as the other special spawns. Once this runs, Exit has left SpawnMap, and
	/// HasBossBeenDefeated turns true.
	/// </summary>
	private void SpawnExit(float x, float y)
	{
		if (ExitPlatformScript == null)
		{
			GameObject tempEP = GameObject.Find("ExitPlatform");
			ExitPlatformScript = tempEP.GetComponent<ExitPlatform>();
		}
		
		if (SpecialStages.Count > 0)
		{
			ExitPlatformScript.enabled = true;
			int iStage = Random.Range(0, SpecialStages.Count);
			StageData sd = SpecialStages[iStage];
			SpecialStages.RemoveAt(iStage);
			
			int iThis = Random.Range(0, Backgrounds.Count);		
			sd.BackgroundTransform = Backgrounds[iThis];
			sd.BackgroundTransform.parent = sd.StageTransform;
			sd.BackgroundTransform.localPosition = new Vector3(0,sd.fBGOffset,6);
			Backgrounds.RemoveAt(iThis);		
		
			sd.StageTransform.position = new Vector3(x,y,0);	
			sd.StageType = "Exit";
			ActiveStages.Insert(0,sd);
			ExitPlatformScript.Queue(sd);
			Debug.Log("SPAWNING AN EXIT\n");
		}
		else
		{
			Debug.Log("ERROR : NOT ENOUGH TILES TO SPAWN\n");
		}					
	}
	
	/// <summary>
	/// Expects sd to be the last entry of ActiveStages, as ScrollTheWorld passes it. The final
	/// RemoveAt drops that slot whatever its type.
	/// </summary>
	private void RemoveStage(StageData sd)
	{
		// sType names the pool the stage came from. Connectors and specials go back to their
		// pools, and a special also returns its background, re-parented to StageHolder so it stops
		// following the stage. The start stage is destroyed, and any other value is simply
		// dropped.
		switch (sd.sType)
		{
		case "Connector" :
			ConnectorStages.Add(sd);
			break;
		case "Special" :
			SpecialStages.Add(sd);
			Backgrounds.Add(sd.BackgroundTransform);
			sd.BackgroundTransform.parent = StageHolderTransform;
			break;
		case "Start" :
			Destroy(sd.Stage);
			break;
		default :
			break;
		}
		switch (sd.StageType)
		{
		case "Battle" :
			MonsterPlatformScript.Deactivate();
			break;
		case "Chest" :
			ChestPlatformScript.Deactivate();
			break;
		case "Trap" :
			TrapPlatformScript.Deactivate();
			break;
		case "NewHero" :
			NewHeroPlatformScript.Deactivate();
			break;			
		case "Fountain" :
			FountainPlatformScript.Deactivate();
			break;
		case "Healer" :
			HealerPlatformScript.Deactivate();
			break;
		case "PotionShop" :
			PotionShopPlatformScript.Deactivate();
			break;				
		case "Shrine" :
			ShrinePlatformScript.Deactivate();
			break;				
		case "Blacksmith" :
			BlacksmithPlatformScript.Deactivate();
			break;				
		case "Exit" :
			ExitPlatformScript.Deactivate();
			break;				
		default :
			break;
		}
		ActiveStages.RemoveAt(ActiveStages.Count - 1);
	}

	private void NewVolumeSettings(float fAudio, float fMusic)
	{
		// Only fAudio is applied to this object's AudioSource; fMusic is not used here.
		audio.volume = fAudio;
	}
	
	private void PlaySound()
	{
		// Starts at the saved volume; later changes arrive through NewVolumeSettings.
		audio.volume = SaveData.fAudioVolume;
		audio.Play();
	}
}
