using UnityEngine;

/// <summary>
/// Sits in the menu and in every level scene. Plays the sounds raised through EventHandler on its
/// AudioSource, plays the scene's music on MusicSource, and hands the cursor back to the mouse
/// after arrow-key navigation has locked it.
/// </summary>
public class MusicController : MonoBehaviour
{
	public AudioClip MouseDownClip;
	public AudioClip MouseOverClip;
	public AudioClip Music;
	// Music keeps a source of its own, so the volume set for each sound never changes it.
	public AudioSource MusicSource;
	private Vector3 LastMousePosition;

	void Start()
	{
		LastMousePosition = Input.mousePosition;

		// Nothing raises PlayMusic, so the scene's own track starts here.
		MusicSource.clip = Music;
		MusicSource.volume = SaveData.fMusicVolume;
		MusicSource.Play();

		EventHandler.PlaySound += PlaySound;
		EventHandler.PlayMouseDownSound += PlayMouseDownSound;
		EventHandler.PlayMouseOverSound += PlayMouseOverSound;
		EventHandler.PlaySoundFromPath += PlaySoundFromPath;
		EventHandler.PlayMusic += PlayMusic;
		EventHandler.PauseMusic += PauseMusic;
		EventHandler.NewVolumeSettings += NewVolumeSettings;
	}

	void OnDestroy()
	{
		EventHandler.PlaySound -= PlaySound;
		EventHandler.PlayMouseDownSound -= PlayMouseDownSound;
		EventHandler.PlayMouseOverSound -= PlayMouseOverSound;
		EventHandler.PlaySoundFromPath -= PlaySoundFromPath;
		EventHandler.PlayMusic -= PlayMusic;
		EventHandler.PauseMusic -= PauseMusic;
		EventHandler.NewVolumeSettings -= NewVolumeSettings;
	}

	void Update()
	{
		// Arrow keys lock the cursor (menus and platforms); the first mouse move or click after
		// that unlocks it, and the screens drop their keyboard highlight.
		if (Screen.lockCursor && (Input.mousePosition.x != LastMousePosition.x || Input.mousePosition.y != LastMousePosition.y || Input.GetMouseButtonDown(0)))
		{
			Screen.lockCursor = false;
			EventHandler.TriggerMouseUnlocked();
		}
		LastMousePosition = Input.mousePosition;
	}

	void PlayMouseDownSound(AudioClip Clip, float fVolumeModifier, float fPitch)
	{
		// A null clip means the default click.
		if (Clip == null)
			Clip = MouseDownClip;
		PlaySound(Clip, fVolumeModifier, fPitch);
	}

	void PlayMouseOverSound(AudioClip Clip, float fVolumeModifier, float fPitch)
	{
		if (Clip == null)
			Clip = MouseOverClip;
		PlaySound(Clip, fVolumeModifier, fPitch);
	}

	void PlaySoundFromPath(string sPath, float fVolumeModifier, float fPitch)
	{
		PlaySound(Resources.Load(sPath, typeof(AudioClip)) as AudioClip, fVolumeModifier, fPitch);
	}

	void PlaySound(AudioClip Clip, float fVolumeModifier, float fPitch)
	{
		audio.volume = SaveData.fAudioVolume * fVolumeModifier;
		audio.pitch = 1f;

		// A pitch spread such as 0.1 picks a pitch between 0.9 and 1.1.
		if (fPitch != 0)
			audio.pitch = Random.Range(1f - fPitch, 1f + fPitch);
		audio.PlayOneShot(Clip);
	}

	void PlayMusic(string sPath)
	{
		MusicSource.clip = Resources.Load(sPath, typeof(AudioClip)) as AudioClip;
		MusicSource.enabled = true;
		MusicSource.Play();
	}

	void PauseMusic(string s)
	{
		MusicSource.enabled = false;
	}

	void NewVolumeSettings(float fAudio, float fMusic)
	{
		// Sounds read SaveData.fAudioVolume as they play; the music follows at once.
		MusicSource.volume = fMusic;
	}
}
