/*
 * Plays or stops this particle effect when an event names both it and its unit. The effect's key
 * is the GameObject name and the unit id comes from the parent's name, both fixed once in Start.
 * PlayEffect and StopEffect act only when the string and the id they receive both match; any
 * unrecognised parent gives id -10.
 */
using UnityEngine;

public class EffectPlayer : MonoBehaviour 
{
	private int iUnitID;
	private string sEffectType;	
	private ParticleSystem myPS;
	
	void Start() 
	{
		myPS = GetComponent<ParticleSystem>();
		sEffectType = gameObject.name;
		
		// Set unit id
		if (transform.parent.gameObject.name == "HeroAMarker")
		{
			// Hero A
			iUnitID = 0;
		}
		else if (transform.parent.gameObject.name == "HeroBMarker")
		{
			// Hero B
			iUnitID = 1;
		}
		else if (transform.parent.gameObject.name == "HeroCMarker")
		{
			// Hero C
			iUnitID = 2;
		}
		else if (transform.parent.gameObject.name == "LSHeroMarker")
		{
			// LightStone Hero
			iUnitID = 3;
		}
		else if (transform.parent.gameObject.name == "MonsterPlatform")
		{
			// Standard Monster
			iUnitID = -1;
		}
		else if (transform.parent.gameObject.name == "LSMonsterMarker")
		{
			// LightStone Monster
			iUnitID = -2;
		}
		else
		{
			// Epic Boss
			iUnitID = -10;
		}
		
		// Register for events
		EventHandler.PlayEffect += PlayEffect;
		EventHandler.StopEffect += StopEffect;
	}

	void OnDestroy()
	{
		// Unregister delegates
		EventHandler.PlayEffect -= PlayEffect;
		EventHandler.StopEffect -= StopEffect;
	}

	private void PlayEffect(string s, int i, Color c)
	{
		if (sEffectType == s && i == iUnitID)
		{
			// An alpha of zero means no tint; otherwise the colour is averaged with white, so red
			// (1,0,0,1) becomes (1,0.5,0.5,1).
			if (c.a != 0)
			{
				myPS.startColor = (c + Color.white) / 2;
			}
			
			myPS.Play();
			
			if (audio != null)
			{
				audio.volume = SaveData.fAudioVolume;
				audio.PlayOneShot(audio.clip);
			}
		}
	}
	
	private void StopEffect(string s, int i, Color c)
	{
		if (sEffectType == s && i == iUnitID)
		{
			myPS.Stop();
		}
	}
	
}
