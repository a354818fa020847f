/*
 * Serves as a static event hub in which each static event has a matching Trigger method. That
 * method invokes the event only when at least one handler is subscribed, so raising an event with
 * no listeners does nothing. Handlers run synchronously inside the Trigger call, in the order they
 * were added, before control returns to the caller. Because the events are static, subscriptions
 * belong to the class rather than to any instance, and a handler stays attached until removed with
 * -=. TriggerSignalTutorial also writes GameManager's tutorial flag.
 */
using UnityEngine;

/// <summary>
/// Although it derives from MonoBehaviour, every member here is static, so none of them needs an
/// instance of this component in a scene.
/// </summary>
public class EventHandler : MonoBehaviour
{
    /// <summary>
    /// The game flow events carry no arguments, and GameManager raises several of them as it
    /// changes GameState.
    /// </summary>
    public delegate void GameEvent();
    public static event GameEvent StartRunning;
    public static event GameEvent StopRunning;
    public static event GameEvent StartPreBattle;
    public static event GameEvent StartBattle;
    public static event GameEvent StartPostBattle;
    public static event GameEvent StartPreLastStand;
    public static event GameEvent StartLastStand;
    public static event GameEvent StartPostLastStand;
    public static event GameEvent StartChest;
    public static event GameEvent StartPostChest;
    public static event GameEvent StartTrap;
    public static event GameEvent GameOver;
    public static event GameEvent MonsterKilledInLastStand;
    public static event GameEvent BattleOnDeck;
    public delegate void PauseEvent(bool b);
    public static event PauseEvent GamePaused;

    /// <summary>
    /// StartTutorial forwards a string, while SignalTutorial forwards the bool that
    /// TriggerSignalTutorial also stores in GameManager.
    /// </summary>
    public delegate void TutorialEvent(string s);
    public static event TutorialEvent StartTutorial;
    public delegate void TutorialBroadcastEvent(bool b);
    public static event TutorialBroadcastEvent SignalTutorial;

    public delegate void InputEvent();
    public static event InputEvent MouseUnlocked;

    /// <summary>
    /// PartyUpdated and PartyHPChanged share one delegate type taking an int, so a single handler
    /// method can subscribe to both.
    /// </summary>
    public delegate void PartyEvent(int i);
    public static event PartyEvent PartyUpdated;
    public static event PartyEvent PartyHPChanged;
    public delegate void PartyAttackEvent(string s, HeroTemplate h);
    public static event PartyAttackEvent PartyAttack;
    public delegate void MonsterEvent();
    public static event MonsterEvent MonsterHPChanged;
    public delegate void MonsterAttackEvent(string s, int i);
    public static event MonsterAttackEvent MonsterAttack;
    public delegate void AttackHitEvent();
    public static event AttackHitEvent EnemyAttackLanded;


    /// <summary>
    /// PlayEffect, StopEffect and PlayEffectWithColor share the signature of a name, an int and a
    /// Color. CombatManager raises PlayEffect with names such as Critical and DMG_Burn and an int
    /// of -1 or a hero ID.
    /// </summary>
    public delegate void EffectEvent(string s, int i, Color c);
    public static event EffectEvent PlayEffect;
    public static event EffectEvent StopEffect;
    public static event EffectEvent PlayEffectWithColor;
    public delegate void DamageNumberEvent(int i, int j, string s, float f);
    public static event DamageNumberEvent PlayDamageNumbers;

    public delegate void HexEvent(bool b);
    public static event HexEvent HexEnemy;
    public delegate void HeroTransformEvent(int ID, bool b);
    public static event HeroTransformEvent HeroTransform;
    public delegate void BoardEvent(bool b);
    public static event BoardEvent ScrambleBoard;

    public delegate void CameraPresetsEvent(string s);
    public static event CameraPresetsEvent SetCameraPreset;
    public delegate void CameraFadeEvent(Color c, float f, int i);
    public static event CameraFadeEvent SetCameraFade;
    public delegate void ScreenFadeEvent(Color c, float f);
    public static event ScreenFadeEvent SetScreenFade;
    /// <summary>
    /// CameraShake names its parameters, unlike most delegates here, where the meaning of each
    /// argument is agreed between publishers and subscribers.
    /// </summary>
    public delegate void CameraShakeEvent(float fIntensity, int iFrequency, float fDecay);
    public static event CameraShakeEvent CameraShake;

    public delegate void HeroCardShowEvent(HeroTemplate Hero, int iYPosition, bool bStartCard, bool bCurrentHP);
    public static event HeroCardShowEvent ShowHeroCard;
    public delegate void HeroCardHideEvent();
    public static event HeroCardHideEvent HideHeroCard;

    /// <summary>
    /// The three AudioEvent events share a signature built on a loaded AudioClip. PlaySoundFromPath
    /// takes a path string instead.
    /// </summary>
    public delegate void AudioEvent(AudioClip clip, float fV, float fP);
    public static event AudioEvent PlaySound;
    public static event AudioEvent PlayMouseOverSound;
    public static event AudioEvent PlayMouseDownSound;
    public delegate void AudioPathEvent(string sPath, float fV, float fP);
    public static event AudioPathEvent PlaySoundFromPath;
    /// <summary>
    /// PlayMusic and PauseMusic share the MusicEvent type, each forwarding a single string.
    /// </summary>
    public delegate void MusicEvent(string s);
    public static event MusicEvent PlayMusic;
    public static event MusicEvent PauseMusic;
    public delegate void VolumeEvent(float fAudio, float fMusic);
    public static event VolumeEvent NewVolumeSettings;

    public static void TriggerStartRunning()
    {
        // An event with no handlers is null, and invoking it directly would throw a
        // NullReferenceException. Every Trigger method below repeats this guard.
        if (StartRunning != null)
        {
            StartRunning();
        }
    }
    public static void TriggerStopRunning()
    {
        if (StopRunning != null)
        {
            StopRunning();
        }
    }
    public static void TriggerStartPreBattle()
    {
        if (StartPreBattle != null)
        {
            StartPreBattle();
        }
    }
    public static void TriggerStartBattle()
    {
        if (StartBattle != null)
        {
            StartBattle();
        }
    }
    public static void TriggerStartPostBattle()
    {
        if (StartPostBattle != null)
        {
            StartPostBattle();
        }
    }
    public static void TriggerStartPreLastStand()
    {
        if (StartPreLastStand != null)
        {
            StartPreLastStand();
        }
    }
    public static void TriggerStartLastStand()
    {
        if (StartLastStand != null)
        {
            StartLastStand();
        }
    }
    public static void TriggerStartPostLastStand()
    {
        if (StartPostLastStand != null)
        {
            StartPostLastStand();
        }
    }
    public static void TriggerStartChest()
    {
        if (StartChest != null)
        {
            StartChest();
        }
    }
    public static void TriggerStartPostChest()
    {
        if (StartPostChest != null)
        {
            StartPostChest();
        }
    }
    public static void TriggerStartTrap()
    {
        if (StartTrap != null)
        {
            StartTrap();
        }
    }
    public static void TriggerGameOver()
    {
        if (GameOver != null)
        {
            GameOver();
        }
    }
    public static void TriggerMonsterKilledInLastStand()
    {
        if (MonsterKilledInLastStand != null)
        {
            MonsterKilledInLastStand();
        }
    }
    public static void TriggerBattleOnDeck()
    {
        if (BattleOnDeck != null)
        {
            BattleOnDeck();
        }
    }
    public static void TriggerGamePaused(bool b)
    {
        if (GamePaused != null)
        {
            GamePaused(b);
        }
    }

    public static void TriggerStartTutorial(string s)
    {
        if (StartTutorial != null)
        {
            StartTutorial(s);
        }
    }
    public static void TriggerSignalTutorial(bool b)
    {
        // The GameManager flag is set before the event fires, so handlers calling
        // GameManager.IsTutorialActive already see the new value. The flag is set even when nobody
        // is subscribed.
        GameManager.TriggerTutorial(b);
        if (SignalTutorial != null)
        {
            SignalTutorial(b);
        }
    }

    public static void TriggerMouseUnlocked()
    {
        if (MouseUnlocked != null)
        {
            MouseUnlocked();
        }
    }

    public static void TriggerPartyUpdated(int i)
    {
        if (PartyUpdated != null)
        {
            PartyUpdated(i);
        }
    }
    public static void TriggerPartyHPChanged(int i)
    {
        if (PartyHPChanged != null)
        {
            PartyHPChanged(i);
        }
    }
    public static void TriggerPartyAttack(string sAttackType, HeroTemplate Hero)
    {
        if (PartyAttack != null)
        {
            PartyAttack(sAttackType, Hero);
        }
    }

    public static void TriggerMonsterHPChanged()
    {
        if (MonsterHPChanged != null)
        {
            MonsterHPChanged();
        }
    }
    public static void TriggerMonsterAttack(string sAttackType, int ID)
    {
        if (MonsterAttack != null)
        {
            MonsterAttack(sAttackType, ID);
        }
    }
    public static void TriggerEnemyAttackLanded()
    {
        if (EnemyAttackLanded != null)
        {
            EnemyAttackLanded();
        }
    }

    /// <summary>
    /// When no color is given, handlers receive new Color(0, 0, 0, 0), with every component zero.
    /// </summary>
    public static void TriggerPlayEffect(string s, int i)
    {
        if (PlayEffect != null)
        {
            PlayEffect(s, i, new Color(0, 0, 0, 0));
        }
    }
    public static void TriggerPlayEffectWithColor(string s, int i, Color c)
    {
        if (PlayEffect != null)
        {
            PlayEffect(s, i, c);
        }
    }
    public static void TriggerStopEffect(string s, int i)
    {
        if (StopEffect != null)
        {
            // Stop requests carry the same all-zero color as TriggerPlayEffect, so the name and
            // int are all that differ between effects.
            StopEffect(s, i, new Color(0, 0, 0, 0));
        }
    }
    public static void TriggerPlayDamageNumbers(int i, int j, string s, float f)
    {
        if (PlayDamageNumbers != null)
        {
            PlayDamageNumbers(i, j, s, f);
        }
    }

    public static void TriggerHexEnemy(bool b)
    {
        if (HexEnemy != null)
        {
            HexEnemy(b);
        }
    }
    public static void TriggerHeroTransform(int ID, bool b)
    {
        if (HeroTransform != null)
        {
            HeroTransform(ID, b);
        }
    }
    public static void TriggerScrambleBoard(bool b)
    {
        if (ScrambleBoard != null)
        {
            ScrambleBoard(b);
        }
    }

    public static void TriggerSetCameraPreset(string s)
    {
        if (SetCameraPreset != null)
        {
            SetCameraPreset(s);
        }
    }
    public static void TriggerCameraFade(Color c, float f, int i)
    {
        if (SetCameraFade != null)
        {
            SetCameraFade(c, f, i);
        }
    }
    public static void TriggerScreenFade(Color c, float f)
    {
        if (SetScreenFade != null)
        {
            SetScreenFade(c, f);
        }
    }
    public static void TriggerCameraShake(float fIntensity, int iFrequency, float fDecay)
    {
        if (CameraShake != null)
        {
            CameraShake(fIntensity, iFrequency, fDecay);
        }
    }

    /// <summary>
    /// Arguments are forwarded positionally as the delegate's Hero, iYPosition, bStartCard and
    /// bCurrentHP.
    /// </summary>
    public static void TriggerShowHeroCard(HeroTemplate h, int i, bool b, bool bb)
    {
        if (ShowHeroCard != null)
        {
            ShowHeroCard(h, i, b, bb);
        }
    }
    public static void TriggerHideHeroCard()
    {
        if (HideHeroCard != null)
        {
            HideHeroCard();
        }
    }

    public static void TriggerPlaySound(AudioClip clip, float fV, float fP)
    {
        if (PlaySound != null)
        {
            PlaySound(clip, fV, fP);
        }
    }
    public static void TriggerPlayMouseOverSound(AudioClip clip, float fV, float fP)
    {
        if (PlayMouseOverSound != null)
        {
            PlayMouseOverSound(clip, fV, fP);
        }
    }
    public static void TriggerPlayMouseDownSound(AudioClip clip, float fV, float fP)
    {
        if (PlayMouseDownSound != null)
        {
            PlayMouseDownSound(clip, fV, fP);
        }
    }
    public static void TriggerPlaySoundFromPath(string sPath, float fV, float fP)
    {
        if (PlaySoundFromPath != null)
        {
            PlaySoundFromPath(sPath, fV, fP);
        }
    }
    public static void TriggerPlayMusic(string s)
    {
        if (PlayMusic != null)
        {
            PlayMusic(s);
        }
    }
    public static void TriggerPauseMusic(string s)
    {
        if (PauseMusic != null)
        {
            PauseMusic(s);
        }
    }
    public static void TriggerNewVolumeSettings(float fAudio, float fMusic)
    {
        if (NewVolumeSettings != null)
        {
            // Both volume values go to handlers in a single call, so listeners receive audio and
            // music settings together.
            NewVolumeSettings(fAudio, fMusic);
        }
    }
}
