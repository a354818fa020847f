/*
 * Shows the victory screen after a battle. When StartPostBattle fires, it awards gold and XP
 * through the managers and starts a coroutine that counts both totals up in small ticks, while
 * OnGUI redraws the labels, portraits and XP bars from the shared counters. The coroutine turns on
 * the bDraw flags in order: gold, then XP, then Continue. OnGUI nests its drawing so each section
 * appears only after the one before it. As XP counts up, each hero's bar and level are recomputed,
 * and a level change triggers an effect and healing. Continue, Return or C resumes the game and
 * clears potion buffs.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Collections;
using System.Linq;

public class PostBattleGUI : MonoBehaviour
{
    /// <summary>
    /// Gates all drawing in OnGUI and hover handling in Update; StartPostBattle sets it, and
    /// dismissing the screen or GameOver clears it.
    /// </summary>
    private bool bActive;

    /// <summary>
    /// Total returned by GivePartyGold; iGoldCounter is the shown value, which the coroutine raises
    /// until it reaches this total.
    /// </summary>
    private int iGoldEarned;
    private int iGoldCounter;

    /// <summary>
    /// iXPCounter is added to each hero's starting XP, so the bars replay the climb from old XP to
    /// new XP.
    /// </summary>
    private int iXPEarned;
    private int iXPCounter;

    private List<HeroTemplate> PartyList = new List<HeroTemplate>();

    /// <summary>
    /// Fraction of the total added per tick, e.g. 250 gold gives 10 per tick and 25 ticks.
    /// </summary>
    private float fTickRate = 0.04f;
    private float fTickWaitRate = 0.005f;

    /// <summary>
    /// These lists are indexed in parallel with PartyList.
    /// </summary>
    private List<int> PartyXPAtStart = new List<int>();
    private List<int> PartyXPBarWidth = new List<int>();

    /// <summary>
    /// -1 means no level has been recorded yet, so the first width calculation is not taken as a
    /// level-up.
    /// </summary>
    private List<int> OldPartyLevels = new List<int>();

    private bool bDrawGold;
    private bool bDrawXP;

    private bool bDrawContinue;

    /// <summary>
    /// Holds the tooltip read in the last OnGUI pass; lasthover lets HoverWatcher act only when it
    /// changes.
    /// </summary>
    private string hover = string.Empty;
    private string lasthover;

    /// <summary>
    /// Components are given on a 0-255 scale and then divided, giving an opaque dark grey.
    /// </summary>
    private Color GreyColor = new Color(40.0f, 40.0f, 40.0f, 255.0f) / 255.0f;
    private Color WorldColor;
    private Color WorldColorLight;

    public GUISkin MainText;
    public GUISkin ItemText;
    public GUISkin GoldText;
    public GUISkin ContinueButton;
    public GUISkin HeroPortrait;

    public Texture LightGreyBar;

    public Texture XPBarFrame;
    public Texture XPBar;

    public AudioClip GoldIncrement;
    public AudioClip XPIncrement;

    private List<Rect> HoverRectangles = new List<Rect>();

    void Start()
    {
        WorldColor = MiscValues.GetWorldColor();
        WorldColorLight = (WorldColor + Color.white + Color.white) / 3.0f;

        // The same four handlers are removed in OnDestroy.
        EventHandler.StartPostBattle += StartPostBattle;
        EventHandler.GameOver += GameOver;
        EventHandler.GamePaused += GamePaused;
        EventHandler.SignalTutorial += SignalTutorial;
    }

    void OnDestroy()
    {
        EventHandler.StartPostBattle -= StartPostBattle;
        EventHandler.GameOver -= GameOver;
        EventHandler.GamePaused -= GamePaused;
        EventHandler.SignalTutorial -= SignalTutorial;
    }

    /// <summary>
    /// Disabling the component stops Update and OnGUI while paused; SignalTutorial does the same
    /// while its argument is true.
    /// </summary>
    void GamePaused(bool bPaused)
    {
        if (bPaused)
        {
            enabled = false;
        }
        else
        {
            enabled = true;
        }
    }

    void SignalTutorial(bool bActive)
    {
        if (bActive)
        {
            enabled = false;
        }
        else
        {
            enabled = true;
        }
    }

    void DismissPostBattle()
    {
        GameManager.StartRunning();
        bActive = false;

        PartyBuffManager.ClearPotionBuffs();
    }

    void GameOver()
    {
        bActive = false;
    }

    void Update()
    {
        if (bActive && !MiscValues.IsTouchMode())
        {
            HoverWatcher();
        }
    }

    /// <summary>
    /// Reads Event.current, so it is only meaningful during a GUI event.
    /// </summary>
    bool TestKeyPress(KeyCode Key)
    {
        if (Event.current.type == EventType.keyDown && Event.current.keyCode == Key)
        {
            return true;
        }

        return false;
    }

    void HoverWatcher()
    {
        // Showing or hiding the card once per change avoids retriggering it every frame.
        if (lasthover == hover)
        {
            return;
        }
        else
        {
            // An empty tooltip means the pointer is over no portrait button.
            if (hover.Length == 0)
            {
                lasthover = hover;
                EventHandler.TriggerHideHeroCard();
            }
            else
            {
                lasthover = hover;
                // The tooltips come from the portrait buttons as "SHOWHEROCARD" plus the hero's
                // party ID; only IDs 0 to 2 are matched, and any other value does nothing.
                switch (hover)
                {
                    case "SHOWHEROCARD0":
                        EventHandler.TriggerShowHeroCard(PartyManager.GetPartyMemberData(0), 50, false, true);
                        break;
                    case "SHOWHEROCARD1":
                        EventHandler.TriggerShowHeroCard(PartyManager.GetPartyMemberData(1), 50, false, true);
                        break;
                    case "SHOWHEROCARD2":
                        EventHandler.TriggerShowHeroCard(PartyManager.GetPartyMemberData(2), 50, false, true);
                        break;
                }
            }

        }
    }

    void StartPostBattle()
    {
        PartyList = PartyManager.GetPartyList();

        iGoldCounter = 0;
        iGoldEarned = MonsterManager.GetMonsterGoldReward();
        // The amount GivePartyGold returns replaces the reward, so the counter animates what the
        // party actually received.
        iGoldEarned = PartyInventoryManager.GivePartyGold(iGoldEarned, false);

        // The width entries added below are placeholders; CalculateXPBarWidths rebuilds that list
        // before bDrawXP is set.
        PartyXPAtStart.Clear();
        OldPartyLevels.Clear();
        iXPCounter = 0;
        foreach (HeroTemplate Hero in PartyList)
        {
            // Captured before GiveXPToParty, so start XP plus the counter reproduces the gain.
            PartyXPAtStart.Add(Hero.iXP);
            PartyXPBarWidth.Add(0);
            OldPartyLevels.Add(-1);
        }
        iXPEarned = MonsterManager.GetMonsterXPReward();
        iXPEarned = PartyManager.GiveXPToParty(iXPEarned, true);

        bDrawGold = false;
        bDrawXP = false;

        bDrawContinue = false;

        bActive = true;

        StartCoroutine(PostGUICoroutine());

        //Tutorial stuff.
        if (SaveData.iBattleTutorialProgress == 3 && MiscValues.GetMonstersKilled() == 4 && !GameManager.AreWeIn("GameOver"))
        {
            EventHandler.TriggerStartTutorial("Battle04");
        }
    }

    IEnumerator PostGUICoroutine()
    {
        bDrawGold = true;
        yield return new WaitForSeconds(0.5f);

        // In touch mode, a single quieter sound plays instead of one sound per tick.
        if (MiscValues.IsTouchMode()) //Don't play no square waves.
        {
            PlaySound(GoldIncrement, 0.2f, 0.1f);
        }

        while (iGoldCounter < iGoldEarned)
        {
            // At least 1 per tick: 30 gold gives 1.2, truncated to 1, so 30 ticks; 1000 gold gives
            // 40 per tick.
            iGoldCounter += Mathf.Max(1, (int)(iGoldEarned * fTickRate));

            if (!MiscValues.IsTouchMode())
            {
                PlaySound(GoldIncrement, 1.0f, 0.1f);
            }

            // Clamped so the display never overshoots the total.
            if (iGoldCounter > iGoldEarned)
            {
                iGoldCounter = iGoldEarned;
            }

            yield return new WaitForSeconds(fTickWaitRate);
        }

        // Level 9 is treated as the cap. If every hero is at level 9, or the party is empty, the
        // bars are drawn at once with no count-up.
        bool bFullyLevelled = true;

        foreach (HeroTemplate Hero in PartyList)
        {
            if (Hero.iLevel != 9)
            {
                bFullyLevelled = false;
            }
        }

        if (!bFullyLevelled)
        {
            yield return new WaitForSeconds(0.5f);
            // This first call, with the counter at 0, records each hero's level in OldPartyLevels
            // so that later ticks can detect changes.
            CalculateXPBarWidths();

            bDrawXP = true;

            yield return new WaitForSeconds(0.5f);
            PlaySound(XPIncrement, 1.0f, 0.1f);

            while (iXPCounter < iXPEarned)
            {
                iXPCounter += Mathf.Max(1, (int)(iXPEarned * fTickRate));

                if (iXPCounter > iXPEarned)
                {
                    iXPCounter = iXPEarned;
                }

                CalculateXPBarWidths();
                yield return new WaitForSeconds(fTickWaitRate);
            }
        }
        else
        {
            CalculateXPBarWidths();
            bDrawXP = true;
        }

        // Continue appears only after both count-ups have finished.
        bDrawContinue = true;
    }

    void CalculateXPBarWidths()
    {
        PartyXPBarWidth.Clear();
        for (int i = 0; i < PartyList.Count; i++)
        {
            int iCurrentXP = PartyXPAtStart[i] + iXPCounter;
            int iTempWidth = HeroLibrary.CalculateXPBarWidth(iCurrentXP, 44);

            PartyXPBarWidth.Add(iTempWidth);

            int iHeroLevelFromXP = HeroLibrary.iCalculateHeroLevelFromXP(iCurrentXP);

            // Skipped when the slot is still -1, i.e. on the first call.
            if (OldPartyLevels[i] != -1)
            {
                if (OldPartyLevels[i] != iHeroLevelFromXP)
                {
                    HeroLevelled(i, iHeroLevelFromXP);
                }
            }

            OldPartyLevels[i] = iHeroLevelFromXP;
        }
    }

    /// <summary>
    /// Plays the Level effect on the hero and calls HealHero with 100 and the hero's party ID;
    /// reaching level 9 also plays MaxLevel.
    /// </summary>
    void HeroLevelled(int i, int iLevel)
    {
        EventHandler.TriggerPlayEffect("Level", PartyList[i].iPartyID);
        PartyManager.HealHero(100, PartyList[i].iPartyID, true, false, false);

        if (iLevel == 9)
        {
            EventHandler.TriggerPlayEffect("MaxLevel", -10);
        }
    }

    void OnGUI()
    {
        if (bActive)
        {
            // The rectangles are rebuilt on every GUI pass and handed to AudioHoverChecker.
            HoverRectangles.Clear();

            PostBattleScreen();

            HoverChecker.AudioHoverChecker(HoverRectangles);

            // Read after drawing, so it holds the tooltip of the button under the pointer;
            // HoverWatcher uses it in the next Update.
            hover = GUI.tooltip;
        }
    }

    void PostBattleScreen()
    {
        GUI.color = WorldColor;
        GUI.DrawTexture(new Rect(0, Screen.height / 2 - 42, Screen.width, 76), LightGreyBar);
        GUI.color = GreyColor;
        GUI.skin = MainText;
        GUI.Label(new Rect(0, Screen.height / 2 - 42, Screen.width, 76), "Victory");

        if (bDrawGold)
        {
            GUI.skin = ItemText;
            GUI.color = WorldColor;
            GUI.Label(new Rect(0, Screen.height / 2 + 60, Screen.width, 76), "Gold Earned");

            GUI.skin = GoldText;
            GUI.Label(new Rect(0, Screen.height / 2 + 95, Screen.width, 76), iGoldCounter + "");

            if (bDrawXP)
            {
                GUI.skin = ItemText;
                GUI.color = WorldColor;
                GUI.Label(new Rect(0, Screen.height / 2 + 130, Screen.width, 76), "Experience Earned");
                GUI.skin = HeroPortrait;
                for (int i = 0; i < PartyList.Count; i++)
                {
                    // Centres the row. With 3 members the offsets are -74, 0 and 74; with 1 member
                    // the offset is 0.
                    int iOffset = 37 + 74 * i - 37 * PartyManager.GetPartySize();
                    GUI.color = Color.white;

                    Rect PortraitRect = new Rect(Screen.width / 2 - 37 + iOffset, Screen.height / 2 + 160, 74, 74);
                    // The button is drawn before the portrait, so the texture covers it; the
                    // button's only role is its tooltip.
                    GUI.Button(new Rect(PortraitRect.x + 4, PortraitRect.y + 5, 64, 86), new GUIContent(" ", "SHOWHEROCARD" + PartyList[i].iPartyID));
                    GUI.DrawTexture(PortraitRect, PartyList[i].HeroTexture, ScaleMode.ScaleToFit);
                    HoverRectangles.Add(new Rect(PortraitRect.x + 4, PortraitRect.y + 5, 64, 86));

                    Rect XPBarRect = new Rect(Screen.width / 2 - 32 + iOffset, PortraitRect.y + 90, 64, 8);
                    GUI.DrawTexture(XPBarRect, XPBarFrame, ScaleMode.ScaleToFit, true);
                    GUI.color = PartyList[i].CardColor;
                    // The fill is inset inside the frame, tinted with the hero's CardColor, and
                    // sized from PartyXPBarWidth.
                    XPBarRect = new Rect(XPBarRect.x + 10, XPBarRect.y + 2, PartyXPBarWidth[i], XPBarRect.height - 4);
                    GUI.DrawTexture(XPBarRect, XPBar, ScaleMode.StretchToFill);
                }

                if (bDrawContinue)
                {
                    GUI.color = WorldColor;
                    // Two thin lines extend left and right from beside the Continue button.
                    GUI.DrawTexture(new Rect(-80, Screen.height - 25, Screen.width / 2, 1), LightGreyBar);
                    GUI.DrawTexture(new Rect(Screen.width / 2 + 80, Screen.height - 25, Screen.width / 2, 1), LightGreyBar);

                    GUI.skin = ContinueButton;
                    // The key checks use Input.GetKeyDown, so Return or C also dismiss the screen.
                    if (GUI.Button(new Rect(Screen.width / 2 - 75, Screen.height - 40, 150, 30), "Continue") || Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.C))
                    {
                        DismissPostBattle();
                        EventHandler.TriggerPlayMouseDownSound(null, 1.0f, 0.1f);
                    }
                    HoverRectangles.Add(new Rect(Screen.width / 2 - 75, Screen.height - 45, 150, 30));
                }
            }
        }
    }

    void PlaySound(AudioClip Clip, float fVolumeModifier, float fPitch)
    {
        // Volume scales the saved setting; pitch is reset to 1, then drawn at random within
        // ±fPitch, e.g. 0.1 gives 0.9 to 1.1.
        audio.volume = SaveData.fAudioVolume * fVolumeModifier;
        audio.pitch = 1.0f;
        if (fPitch != 0) { audio.pitch = UnityEngine.Random.Range(1.0f - fPitch, 1.0f + fPitch); }

        audio.PlayOneShot(Clip);
    }
}
