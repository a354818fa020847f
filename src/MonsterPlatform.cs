/*
 * Runs one monster's stage platform through a battle and carries out the monster's attacks. Queue
 * places the platform and the board at a stage's markers and spawns a monster under the platform.
 * While the platform is on deck, Update checks its x position, and once it passes the home
 * position pre-battle starts and world scrolling stops. Static EventHandler events then set the
 * Active, Idle or Ended state and send attack requests, damage numbers, hit landings and hex
 * toggles here. Projectile attacks set bWaitingForHit and wait for EnemyAttackLanded to clear it
 * before rolling a hit and damaging up to three shuffled heroes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MonsterPlatform : MonoBehaviour
{
    private WorldManager WorldManagerScript;
    private Transform myTransform;
    private Transform BoardManagerTransform;
    /// <summary>
    /// Child "AttackSpawn" of the platform; projectile effects are instantiated at its position.
    /// </summary>
    private Transform MonsterEffectSpawn;

    /// <summary>
    /// Indexed 0 to 2 like the party slots that GetValidTargets returns, so Targets[0] picks the
    /// primary hero's marker for effect placement and projectile aim.
    /// </summary>
    private Transform[] HeroTransforms = new Transform[3];

    private Camera GameCameraRef;    

    /// <summary>
    /// Only OnDeck has per-frame behaviour in Update; the other states only record where the battle
    /// flow stands, and Deactivate checks for Ended.
    /// </summary>
    private enum PlatStates { Idle, OnDeck, Ready, Active, Ended };
    private PlatStates PlatState;
    /// <summary>
    /// World x the platform must fall below before pre-battle starts; StartReady also measures the
    /// scroll distance from it.
    /// </summary>
    private float fBattleHomePosition = 6f;

    private MonsterTemplate ActiveMonster;
    private Renderer ActiveMonsterRender;

    public GameObject DamageNumbersPrefab;

    private Renderer ChickenRenderer;
    /// <summary>
    /// Guards HexEnemy so a repeated hex or unhex request with the same value does nothing.
    /// </summary>
    private bool bHexed;
    public AudioClip ChickenAudio;

    /// <summary>
    /// True while a projectile coroutine waits for its effect to land. While it is set,
    /// MonsterAttack drops new requests. EnemyAttackLanded and StartPostBattle clear it.
    /// </summary>
    private bool bWaitingForHit;

    void Start()
    {
        myTransform = transform;

        // Every name lookup here is dereferenced at once, so each named object and child must
        // exist in the scene when Start runs.
        HeroTransforms[0] = GameObject.Find("HeroAMarker").transform;
        HeroTransforms[1] = GameObject.Find("HeroBMarker").transform;
        HeroTransforms[2] = GameObject.Find("HeroCMarker").transform;

        MonsterEffectSpawn = myTransform.FindChild("AttackSpawn").transform;
        BoardManagerTransform = GameObject.Find("BoardManager").transform;
        GameObject WorldMan = GameObject.Find("WorldManager");

        WorldManagerScript = WorldMan.GetComponent<WorldManager>();
        GameCameraRef = GameObject.Find("GameCamera").GetComponent<Camera>();
        ChickenRenderer = myTransform.FindChild("Chicken").gameObject.renderer;

        PlatState = PlatStates.Idle;

        // Hides the platform's own renderer; the monster and chicken are drawn by their own
        // renderers.
        renderer.enabled = false;

        //EventHandler Events
        EventHandler.StartBattle += StartBattle;
        // These handlers are static event subscriptions, so each one added here has a matching
        // removal in OnDestroy.
        EventHandler.StartLastStand += StartLastStand;
        EventHandler.StartPostBattle += StartPostBattle;
        EventHandler.MonsterAttack += MonsterAttack;
        EventHandler.PlayDamageNumbers += PlayDamageNumbers;
        EventHandler.EnemyAttackLanded += EnemyAttackLanded;
        EventHandler.HexEnemy += HexEnemy;
    }

    private void OnDestroy()
    {
        EventHandler.StartBattle -= StartBattle;
        EventHandler.StartLastStand -= StartLastStand;
        EventHandler.StartPostBattle -= StartPostBattle;
        EventHandler.MonsterAttack -= MonsterAttack;
        EventHandler.PlayDamageNumbers -= PlayDamageNumbers;
        EventHandler.EnemyAttackLanded -= EnemyAttackLanded;
        EventHandler.HexEnemy -= HexEnemy;
    }

    #region State Machine

    void Update()
    {
        // Position is polled only while OnDeck; StartReady leaves that state, so pre-battle is
        // started at most once per Queue.
        if (PlatState == PlatStates.OnDeck)
        {            
            WatchPosition();
        }
    }

    void StartOnDeck()
    {
        PlatState = PlatStates.OnDeck;

        EventHandler.TriggerBattleOnDeck();
    }

    void StartReady()
    {
        PlatState = PlatStates.Ready;

        GameManager.StartPreBattle();

        // Passes how far the platform has overshot the home x, e.g. at x = 5.9 it passes 6 - 5.9 =
        // 0.1; the value is positive because WatchPosition calls this only when x < 6.
        WorldManagerScript.DeActivateScrolling(fBattleHomePosition - myTransform.position.x);

        // Needs ActiveMonster, which Queue sets before the platform can reach this state.
        PartyBuffManager.UpdateDebuffsFromMonsterAura(ActiveMonster);
    }

    void StartBattle()
    {
        PlatState = PlatStates.Active;
    }

    void StartLastStand()
    {
        // Back to Idle, so Update stops watching the position.
        PlatState = PlatStates.Idle;
    }

    void StartPostBattle()
    {
        // Destroys the instance made in Queue, since Queue overwrote MonsterObject with it.
        Destroy(ActiveMonster.MonsterObject);
        // Coroutines stop before the flag is cleared, so a projectile coroutine still waiting
        // cannot resume and deal damage after the battle ends.
        StopAllCoroutines();
        // Without this reset, a battle that ended mid-projectile would leave MonsterAttack blocked
        // for the next one.
        bWaitingForHit = false;

        PlatState = PlatStates.Ended;
    }

    /// <summary>
    /// Acts only after StartPostBattle. It detaches the board from the stage that Queue parented it
    /// to, then disables this component, which also stops Update.
    /// </summary>
    public void Deactivate()
    {
        if (PlatState == PlatStates.Ended)
        {
            BoardManagerTransform.parent = null;
            this.enabled = false;
        }
    }

    #endregion

    public void Queue(StageData sd)
    {
        // The on-deck event fires before the platform and board are moved to the new stage.
        StartOnDeck();
        myTransform.position = sd.LandMarkTransform.position;
        myTransform.parent = sd.StageTransform;
        // The board is placed at the stage's tile marker and parented to the stage, so it moves
        // with the stage like the platform does.
        BoardManagerTransform.position = sd.TileMarkerTransform.position;
        BoardManagerTransform.parent = sd.StageTransform;

        //Spawn Monster
        ActiveMonster = MonsterManager.NewMonster();
        // Replaces the MonsterObject reference from NewMonster with a scene instance at the
        // platform's position; later code uses only this instance.
        ActiveMonster.MonsterObject = (GameObject)Instantiate(ActiveMonster.MonsterObject, myTransform.position, Quaternion.identity);
        ActiveMonster.MonsterTransform = ActiveMonster.MonsterObject.transform;
        // Parented to the platform so it follows the platform, and so the melee lunge can shift
        // its localPosition relative to it.
        ActiveMonster.MonsterTransform.parent = myTransform;
        ActiveMonsterRender = ActiveMonster.MonsterObject.renderer;
    }

    void WatchPosition()
    {
        if (myTransform.position.x < fBattleHomePosition)
        {
            StartReady();
        }
    }

    #region Monster Animation and Attacking

    /// <summary>
    /// Only requests with ID -1 are drawn here; other IDs are ignored. The spawn position is the
    /// point 3 units above the platform, converted to viewport coordinates by the game camera.
    /// </summary>
    private void PlayDamageNumbers(int iDamage, int ID, string sType, float fRatio)
    {
        if (ID == -1)
        {
            GameObject PopNum = (GameObject)Instantiate(DamageNumbersPrefab, GameCameraRef.WorldToViewportPoint(myTransform.position + new Vector3(0, 3f, 0)), Quaternion.identity);
            DamageNumbers PopNumScript = PopNum.GetComponent<DamageNumbers>();
            PopNumScript.TextSettings(iDamage, sType, fRatio);
        }
    }

    void ToggleMonsterVisibility(bool bVisible)
    {
        if (ActiveMonsterRender != null)
        {
            ActiveMonsterRender.enabled = bVisible;
        }
    }

    /// <summary>
    /// Acts only when the request changes the hex state. Hexing plays the chicken sound, swaps the
    /// monster renderer for the chicken, and plays the "Hex" effect. Unhexing swaps back and plays
    /// the same effect again.
    /// </summary>
    void HexEnemy(bool b)
    {
        if (b && !bHexed)
        {
            // A pitch range of 0 keeps the pitch at exactly 1.
            PlaySound(ChickenAudio, 1f, 0f);
            ToggleMonsterVisibility(false);
            ChickenRenderer.enabled = true;
            EventHandler.TriggerPlayEffect("Hex", -1);
            bHexed = true;
        }
        else if (!b && bHexed)
        {
            ToggleMonsterVisibility(true);
            ChickenRenderer.enabled = false;
            bHexed = false;
            EventHandler.TriggerPlayEffect("Hex", -1);
        }
    }

    void MonsterAttack(string AttackType, int ID)
    {
        // Melee coroutines never set bWaitingForHit, so only an unfinished projectile blocks new
        // attacks here.
        if (!bWaitingForHit)
        {
            switch (AttackType)
            {
                case "Nothing":
                    break;
                case "FlameSpray":
                    StartCoroutine(AFlameSpray());
                    break;
                case "Spit":
                    StartCoroutine(ASpit(""));
                    break;
                case "YellowSpit":
                    StartCoroutine(ASpit("Yellow"));
                    break;
                case "OrangeSpit":
                    StartCoroutine(ASpit("Orange"));
                    break;
                case "FireSpit":
                    StartCoroutine(ASpit("Fire"));
                    break;
                case "MiniSpit":
                    StartCoroutine(ASpit("Mini"));
                    break;
                case "Bite":
                    StartCoroutine(AGenericMelee("Bite", 1, 0, 0));
                    break;
                case "FireBite":
                    StartCoroutine(AGenericMelee("FireBite", 1, 0, 0));
                    break;
                case "Slam":
                    StartCoroutine(AGenericMelee("Slam", 1, 0, 0));
                    break;
                case "Strike":
                    StartCoroutine(AGenericMelee("Strike", 1, 0, 0));
                    break;
                case "Scratch":
                    StartCoroutine(AGenericMelee("Scratch", 1, 0.3f, 0.3f));
                    break;
                case "Slice":
                    StartCoroutine(AGenericMelee("Slice", 1, 0.3f, 0.3f));
                    break;
                case "Arrow":
                    StartCoroutine(AArrow("Normal"));
                    break;
                case "IceArrow":
                    StartCoroutine(AArrow("Ice"));
                    break;
                case "GreenArrow":
                    StartCoroutine(AArrow("Green"));
                    break;
                case "Curse":
                    StartCoroutine(ACurse("Normal"));
                    break;
                case "BlueCurse":
                    StartCoroutine(ACurse("Blue"));
                    break;
                case "PurpleCurse":
                    StartCoroutine(ACurse("Purple"));
                    break;
                case "RedCurse":
                    StartCoroutine(ACurse("Red"));
                    break;

                case "LSScratch":
                    StartCoroutine(AGenericMelee("LSScratch", 1, 0, 0));
                    break;
                case "LSBite":
                    StartCoroutine(AGenericMelee("LSBite", 1, 0, 0));
                    break;

                default:
                    // Unknown attack names are only logged; no coroutine starts.
                    Debug.Log("ERROR: " + AttackType + " NOT FOUND!\n");
                    break;
            }
        }
    }

    /// <summary>
    /// Collects party slots 0 to 2 that are targetable, then shuffles them by removing random picks
    /// one by one. Example: valid {0, 2}, and Random.Range(0, 2) returns 1 (int max is exclusive),
    /// so 2 comes first and then 0. Returns an empty list when nobody is targetable.
    /// </summary>
    List<int> GetValidTargets()
    {
        List<int> ValidTargets = new List<int>();
        for (int i = 0; i <= 2; i++)
        {
            if (PartyManager.IsPartyMemberTargetable(i))
            {
                ValidTargets.Add(i);
            }
        }

        List<int> Targets = new List<int>();
        while (ValidTargets.Count > 0)
        {
            int Chosen = Random.Range(0, ValidTargets.Count);
            Targets.Add(ValidTargets[Chosen]);
            ValidTargets.RemoveAt(Chosen);
        }
        return Targets;
    }

    /// <summary>
    /// Needs at least one target, because Targets[0] is read unconditionally; every caller checks
    /// Count &gt; 0 first. With two targets, CDamage is never applied.
    /// </summary>
    void MultipleDamageParty(List<int> Targets, float ADamage, float BDamage, float CDamage)
    {
        CombatManager.DamageParty(Targets[0], ADamage, false);
        if (Targets.Count > 1)
        {
            CombatManager.DamageParty(Targets[1], BDamage, false);
        }
        if (Targets.Count > 2)
        {
            CombatManager.DamageParty(Targets[2], CDamage, false);
        }
    }

    IEnumerator AClub()
    {
        yield return new WaitForSeconds(0.1f);
    }

    /// <summary>
    /// Sends the primary hero's x to the effect, then yields each end of frame until
    /// EnemyAttackLanded clears the flag. The hit is rolled only after landing: the primary takes 1
    /// and the others 0.5. With no targets, nothing spawns and the flag stays untouched.
    /// </summary>
    IEnumerator AFlameSpray()
    {
        List<int> Targets = GetValidTargets();

        if (Targets.Count > 0)
        {
            GameObject PE = (GameObject)Instantiate(Resources.Load("Attacks/Monster/FlameSpray", typeof(GameObject)) as GameObject, MonsterEffectSpawn.position, Quaternion.identity);
            PE.SendMessage("SetHitLocation", HeroTransforms[Targets[0]].position.x);
            bWaitingForHit = true;
            while (bWaitingForHit)
            {
                yield return new WaitForEndOfFrame();
            }
            if (CombatManager.MonsterAttackHitDecider())
            {
                MultipleDamageParty(Targets, 1, 0.5f, 0.5f);
            }
        }
    }

    /// <summary>
    /// "Yellow", "Fire", "Mini" and "Orange" choose a coloured prefab, and anything else, including
    /// the empty string, loads plain Spit. After landing, a hit deals 1 to the primary and 0.2 to
    /// each other target.
    /// </summary>
    IEnumerator ASpit(string sType)
    {
        List<int> Targets = GetValidTargets();

        if (Targets.Count > 0)
        {
            GameObject PE;
            if (sType == "Yellow")
            {
                PE = (GameObject)Instantiate(Resources.Load("Attacks/Monster/SpitYellow", typeof(GameObject)) as GameObject, MonsterEffectSpawn.position, Quaternion.identity);
            }
            else if (sType == "Fire")
            {
                PE = (GameObject)Instantiate(Resources.Load("Attacks/Monster/SpitFire", typeof(GameObject)) as GameObject, MonsterEffectSpawn.position, Quaternion.identity);
            }
            else if (sType == "Mini")
            {
                PE = (GameObject)Instantiate(Resources.Load("Attacks/Monster/SpitMini", typeof(GameObject)) as GameObject, MonsterEffectSpawn.position, Quaternion.identity);
            }
            else if (sType == "Orange")
            {
                PE = (GameObject)Instantiate(Resources.Load("Attacks/Monster/SpitOrange", typeof(GameObject)) as GameObject, MonsterEffectSpawn.position, Quaternion.identity);
            }
            else
            {
                PE = (GameObject)Instantiate(Resources.Load("Attacks/Monster/Spit", typeof(GameObject)) as GameObject, MonsterEffectSpawn.position, Quaternion.identity);
            }

            PE.SendMessage("SetHitLocation", HeroTransforms[Targets[0]].position.x);
            bWaitingForHit = true;
            while (bWaitingForHit)
            {
                yield return new WaitForEndOfFrame();
            }
            if(CombatManager.MonsterAttackHitDecider()){
                MultipleDamageParty(Targets, 1, 0.2f, 0.2f);
            }
        }
    }

    /// <summary>
    /// "Ice" and "Green" choose their prefabs, and any other type loads the plain arrow. After
    /// landing, a hit deals 1 to the primary; the second and third targets are still passed to
    /// DamageParty, but with 0.
    /// </summary>
    IEnumerator AArrow(string sType)
    {
        List<int> Targets = GetValidTargets();

        if (Targets.Count > 0)
        {
            GameObject PE;
            if (sType == "Ice")
            {
                PE = (GameObject)Instantiate(Resources.Load("Attacks/Monster/ArrowIce", typeof(GameObject)) as GameObject, MonsterEffectSpawn.position, Quaternion.identity);
            }
            else if (sType == "Green")
            {
                PE = (GameObject)Instantiate(Resources.Load("Attacks/Monster/ArrowGreen", typeof(GameObject)) as GameObject, MonsterEffectSpawn.position, Quaternion.identity);
            }
            else
            {
                PE = (GameObject)Instantiate(Resources.Load("Attacks/Monster/Arrow", typeof(GameObject)) as GameObject, MonsterEffectSpawn.position, Quaternion.identity);
            }

            PE.SendMessage("SetHitLocation", HeroTransforms[Targets[0]].position.x);
            bWaitingForHit = true;
            while (bWaitingForHit)
            {
                yield return new WaitForEndOfFrame();
            }
            if (CombatManager.MonsterAttackHitDecider())
            {
                MultipleDamageParty(Targets, 1, 0, 0);
            }
        }
    }

    /// <summary>
    /// Red, Blue and Purple choose their prefabs, and any other type loads the plain curse. After
    /// landing, a hit deals 1 to the primary and 0 to the others.
    /// </summary>
    IEnumerator ACurse(string sType)
    {
        List<int> Targets = GetValidTargets();

        if (Targets.Count > 0)
        {
            GameObject PE;
            if (sType == "Red")
            {
                PE = (GameObject)Instantiate(Resources.Load("Attacks/Monster/RedCurse", typeof(GameObject)) as GameObject, MonsterEffectSpawn.position, Quaternion.identity);
            }
            else if (sType == "Blue")
            {
                PE = (GameObject)Instantiate(Resources.Load("Attacks/Monster/BlueCurse", typeof(GameObject)) as GameObject, MonsterEffectSpawn.position, Quaternion.identity);
            }
            else if (sType == "Purple")
            {
                PE = (GameObject)Instantiate(Resources.Load("Attacks/Monster/PurpleCurse", typeof(GameObject)) as GameObject, MonsterEffectSpawn.position, Quaternion.identity);
            }
            else
            {
                PE = (GameObject)Instantiate(Resources.Load("Attacks/Monster/Curse", typeof(GameObject)) as GameObject, MonsterEffectSpawn.position, Quaternion.identity);
            }

            PE.SendMessage("SetHitLocation", HeroTransforms[Targets[0]].position.x);
            bWaitingForHit = true;
            while (bWaitingForHit)
            {
                yield return new WaitForEndOfFrame();
            }
            if (CombatManager.MonsterAttackHitDecider())
            {
                MultipleDamageParty(Targets, 1, 0, 0);
            }
        }
    }

    /// <summary>
    /// The effect spawns at the primary hero, and the hit is rolled at once without waiting for a
    /// landing. fA, fB and fC are the damage shares for the shuffled targets. LSScratch and LSBite
    /// reuse the Scratch and Bite effects and also heal the monster by 5 and 3. A name not in the
    /// switch spawns nothing but still rolls damage.
    /// </summary>
    IEnumerator AGenericMelee(string sAttackToLoad, float fA, float fB, float fC)
    {
        List<int> Targets = GetValidTargets();

        if (Targets.Count > 0)
        {
            switch (sAttackToLoad)
            {
                case "Bite":
                    Instantiate(Resources.Load("Attacks/Monster/Bite", typeof(GameObject)) as GameObject, HeroTransforms[Targets[0]].position, Quaternion.identity);
                    break;
                case "FireBite":
                    Instantiate(Resources.Load("Attacks/Monster/FireBite", typeof(GameObject)) as GameObject, HeroTransforms[Targets[0]].position, Quaternion.identity);
                    break;
                case "Slam":
                    Instantiate(Resources.Load("Attacks/Monster/Slam", typeof(GameObject)) as GameObject, HeroTransforms[Targets[0]].position, Quaternion.identity);
                    break;
                case "Scratch":
                    Instantiate(Resources.Load("Attacks/Monster/Scratch", typeof(GameObject)) as GameObject, HeroTransforms[Targets[0]].position, Quaternion.identity);
                    break;
                case "LSScratch":
                    Instantiate(Resources.Load("Attacks/Monster/Scratch", typeof(GameObject)) as GameObject, HeroTransforms[Targets[0]].position, Quaternion.identity);
                    MonsterManager.HealMonster(5, true, true);
                    break;
                case "LSBite":
                    Instantiate(Resources.Load("Attacks/Monster/Bite", typeof(GameObject)) as GameObject, HeroTransforms[Targets[0]].position, Quaternion.identity);
                    MonsterManager.HealMonster(3, true, true);
                    break;
                case "Strike":
                    Instantiate(Resources.Load("Attacks/Monster/Strike", typeof(GameObject)) as GameObject, HeroTransforms[Targets[0]].position, Quaternion.identity);
                    break;
                case "Slice":
                    Instantiate(Resources.Load("Attacks/Monster/Slice", typeof(GameObject)) as GameObject, HeroTransforms[Targets[0]].position, Quaternion.identity);
                    break;
            }

            if (CombatManager.MonsterAttackHitDecider())
            {
                MultipleDamageParty(Targets, fA, fB, fC);
            }

            // Lunges the monster 8 units left for 0.3 seconds and then moves it back by the same
            // amount, so repeated melees return it to its starting offset.
            ActiveMonster.MonsterTransform.localPosition -= Vector3.right * 8;
            yield return new WaitForSeconds(0.3f);
            ActiveMonster.MonsterTransform.localPosition += Vector3.right * 8;
        }
    }

    void EnemyAttackLanded()
    {
        // Lets the waiting projectile coroutine pass its loop on its next resume and roll the hit.
        bWaitingForHit = false;
    }

    #endregion

    #region Sound Functions

    void PlaySound(AudioClip Clip, float fVolumeModifier, float fPitch)
    {
        // Volume is the saved global volume scaled by the modifier, e.g. 0.8 * 1 = 0.8 for the
        // chicken sound.
        audio.volume = SaveData.fAudioVolume * fVolumeModifier;

        // Pitch is reset on each call so that an earlier random pitch does not carry over. A
        // nonzero fPitch of 0.1 gives a random pitch between 0.9 and 1.1.
        audio.pitch = 1f;
        if (fPitch != 0f)
        {
            audio.pitch = Random.Range(1f-fPitch, 1f+fPitch);
        }

        audio.PlayOneShot(Clip);
    }

    #endregion
}
