/*
 * Tracks the active phase of the game in the static GameState and moves between phases. Most Start
 * methods call DeActivateAll, which raises StopRunning and clears the tutorial flag, then raise
 * the matching EventHandler events and camera preset and store the new state. The NewHero through
 * GameOver phases return early when already active. Running, pre-battle, battle, post-battle and
 * last stand raise their events again on every call. ClearAllValues resets party, buffs, gold,
 * potions and stats on the way to the main menu and at game over.
 */
using UnityEngine;

public class GameManager 
{
    public enum GS
    {
        MainMenu,
        Running,
        PreBattle,
        Battle,
        PostBattle,
        PreLastStand,
        LastStand,
        PostLastStand,
        NewHero,
        Healer,
        PotionShop,
        Shrine,
        Fountain,
        Blacksmith,
        PreChest,
        Chest,
        PostChest,
        Trap,
        Exit,
        GameOver,
        Menu,
    }

    /// <summary>
    /// Starts at MainMenu, the enum's first value, because static fields default to zero. AreWeIn
    /// reads it by name.
    /// </summary>
    public static GameManager.GS GameState;
    static bool bContinueGame;
    static bool bTutActive;
    /// <summary>
    /// bContinueGame holds only what SetContinueGame last stored, and it is read back through
    /// IsThisAContinueGame.
    /// </summary>
    public static void SetContinueGame(bool b) { bContinueGame = b; }
    public static bool IsThisAContinueGame() { return bContinueGame; }

    public static void StartMainMenu()
    {
        Debug.Log("GAME MANAGER : MAIN MENU\n");
        DeActivateAll();
        GameState = GS.MainMenu;
        // The state is set before LoadLevel, and ClearAllValues runs afterwards within the same
        // call.
        Application.LoadLevel("MainMenu");
        ClearAllValues();
    }

    public static void StartRunning()
    {
        Debug.Log("GAME MANAGER : RUNNING\n");
        EventHandler.TriggerSetCameraPreset("Running");
        EventHandler.TriggerStartRunning();
        EventHandler.TriggerHideHeroCard();
        GameState = GS.Running;
        // Unlike the other phases, running does not call DeActivateAll, and it marks continue save
        // data as present.
        ContinueSaveData.SetContinueSaveData(true);
    }

    public static void StartPreBattle()
    {
        Debug.Log("GAME MANAGER : PRE-BATTLE\n");
        DeActivateAll();
        EventHandler.TriggerSetCameraPreset("Battle");
        EventHandler.TriggerStartPreBattle();
        GameState = GS.PreBattle;
    }

    public static void StartBattle()
    {
        Debug.Log("GAME MANAGER : BATTLE\n");
        DeActivateAll();
        EventHandler.TriggerSetCameraPreset("Battle");
        EventHandler.TriggerStartBattle();
        GameState = GS.Battle;
        // Both sides are checked for death after StartBattle handlers have run and the state has
        // become Battle, monster first.
        MonsterManager.CheckForDeath();
        PartyManager.CheckForDeath();
    }

    public static void StartPostBattle()
    {
        Debug.Log("GAME MANAGER : POST-BATTLE\n");
        DeActivateAll();
        EventHandler.TriggerSetCameraPreset("Battle");
        EventHandler.TriggerStartPostBattle();
        GameState = GS.PostBattle;
    }

    public static void StartLastStand()
    {
        Debug.Log("GAME MANAGER : LASTSTAND\n");
        DeActivateAll();
        EventHandler.TriggerStartLastStand();
        GameState = GS.LastStand;
    }

    public static void StartNewHero()
    {
        // Calling this again while already in NewHero skips DeActivateAll and the log.
        if (GameState != GS.NewHero)
        {
            Debug.Log("GAME MANAGER : NEW HERO\n");
            DeActivateAll();
            GameState = GS.NewHero;
        }
    }

    public static void StartHealer()
    {
        if (GameState != GS.Healer)
        {
            Debug.Log("GAME MANAGER : HEALER\n");
            DeActivateAll();
            GameState = GS.Healer;
        }
    }

    public static void StartPotionShop()
    {
        if (GameState != GS.PotionShop)
        {
            Debug.Log("GAME MANAGER : POTIONSHOP\n");
            DeActivateAll();
            GameState = GS.PotionShop;
        }
    }

    public static void StartShrine()
    {
        if (GameState != GS.Shrine)
        {
            Debug.Log("GAME MANAGER : SHRINE\n");
            DeActivateAll();
            GameState = GS.Shrine;
        }
    }

    public static void StartFountain()
    {
        if (GameState != GS.Fountain)
        {
            Debug.Log("GAME MANAGER : FOUNTAIN\n");
            DeActivateAll();
            GameState = GS.Fountain;
        }
    }

    public static void StartBlacksmith()
    {
        if (GameState != GS.Blacksmith)
        {
            Debug.Log("GAME MANAGER : BLACKSMITH\n");
            DeActivateAll();
            GameState = GS.Blacksmith;
        }
    }

    public static void StartPreChest()
    {
        if (GameState != GS.PreChest)
        {
            Debug.Log("GAME MANAGER : PRECHEST\n");
            DeActivateAll();
            // PreChest changes the camera preset but raises no phase event. StartChest raises
            // StartChest.
            EventHandler.TriggerSetCameraPreset("Chest");
            GameState = GS.PreChest;
        }
    }

    public static void StartChest()
    {
        if (GameState != GS.Chest)
        {
            Debug.Log("GAME MANAGER : CHEST\n");
            DeActivateAll();
            EventHandler.TriggerStartChest();
            GameState = GS.Chest;
        }
    }

    public static void StartPostChest()
    {
        if (GameState != GS.PostChest)
        {
            Debug.Log("GAME MANAGER : POSTCHEST\n");
            DeActivateAll();
            EventHandler.TriggerStartPostChest();
            GameState = GS.PostChest;
        }
    }

    public static void StartTrap()
    {
        if (GameState != GS.Trap)
        {
            Debug.Log("GAME MANAGER : TRAP\n");
            DeActivateAll();
            // The trap event is raised before the camera preset changes.
            EventHandler.TriggerStartTrap();
            EventHandler.TriggerSetCameraPreset("Trap");
            GameState = GS.Trap;
        }
    }

    public static void StartExit()
    {
        if (GameState != GS.Exit)
        {
            Debug.Log("GAME MANAGER : EXIT\n");
            DeActivateAll();
            GameState = GS.Exit;
        }
    }

    public static void StartGameOver()
    {
        if (GameState != GS.GameOver)
        {
            Debug.Log("GAME MANAGER : GAME OVER\n");
            // Game over skips DeActivateAll and raises GameOver before the continue flag and
            // values are cleared, so handlers still see the party as it was.
            EventHandler.TriggerGameOver();
            GameState = GS.GameOver;
            ContinueSaveData.SetContinueSaveData(false);
            ClearAllValues();
        }
    }

    /// <summary>
    /// Sets bTutActive to false directly, without raising SignalTutorial.
    /// </summary>
    static void DeActivateAll()
    {
        EventHandler.TriggerStopRunning();
        TriggerTutorial(false);
    }

    public static bool AreWeIn(string s)
    {
        // The comparison is against the enum name and is case-sensitive: AreWeIn("Battle") is true
        // in Battle, but "battle" or "PreBattle" is false there.
        if (s == GameState.ToString())
        { 
                return true;
        }
        return false;
    }

    public static void ClearAllValues()
    {
        PartyManager.ClearParty();
        PartyBuffManager.ClearBuffList(-1);
        PartyInventoryManager.ClearPartyGold();
        // Potions are removed at indices 0, 1 and 2, one call each.
        PartyInventoryManager.RemovePotion(0);
        PartyInventoryManager.RemovePotion(1);
        PartyInventoryManager.RemovePotion(2);
        MiscValues.ClearAllStats();
        
    }

    /// <summary>
    /// Written by DeActivateAll and EventHandler.TriggerSignalTutorial. IsTutorialActive returns
    /// whichever value was set last.
    /// </summary>
    public static void TriggerTutorial(bool b){ bTutActive = b;}
    public static bool IsTutorialActive(){ return bTutActive;}

}
