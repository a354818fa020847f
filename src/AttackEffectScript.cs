using UnityEngine;

/// <summary>
/// Drives an attack particle effect: optional arcing flight, stopping emission at a hit x or after
/// a time, an optional impact effect, and self-destruction.
/// </summary>
public class AttackEffectScript : MonoBehaviour
{
	// A reference to the objects transform
	private Transform myTransform;
	
	// The duration of the effect
	public float fDestroyTime;
	
	// Once it passes this point, destroy
	public float fDestroyAt;
	
	// A timer
	private float fDestroyTimer;
	
	// Should this also act as a projectile?
	public bool bProjectile = false;
	/// <summary>
	/// The sign chooses the direction: positive stops once x passes it moving right, negative once
	/// x passes it moving left, and zero never stops it by position.
	/// </summary>
	public float fStopEmissionAt = 6f;
	public float fVelocity;
	
	/// <summary>
	/// Zero or less turns off the time-based stop below.
	/// </summary>
	public float fStopEmmisionAtTime;
	private bool bStoppedEmission = false;
	
	// The offset from the attacker
	public Vector3 vOffset;
	
	// The gravity (for slash)
	public float fGravity;
	public float fYVelocity;
	
	// Freeze the position on stop emitting?
	public bool bFreezeOnStopEmit = false;
	
	// Optional child effect for impact
	public GameObject DestroyEffect;
	private GameObject DestroyEffectRef;
	private bool bDestroyEffectSpawned;
	
	public bool bEnemyAttack;		// Notify attack
	
	// Optional Spawn Sound
	public AudioClip SpawnSound;
	
	void Start()
	{
		myTransform = transform;
		
		// Get volume dependant on options
		if (audio != null)
		{
			audio.volume = SaveData.fAudioVolume;
		}
		
		// Play spawn sound
		if (SpawnSound != null)
		{
			PlaySound(SpawnSound, 1, 0);
		}
		
		// Set offset
		myTransform.position += (vOffset - (Vector3.forward * 0.01f));
		
		// Register Delegate
		EventHandler.StartPostBattle += StartPostBattle;
	}
	
	void OnDestroy()
	{
		// Unregister Delegate
		EventHandler.StartPostBattle -= StartPostBattle;
	}
	
	// This is triggered during the battle to see if its finished
	private void StartPostBattle()
	{
		particleSystem.Stop();
	}
	
	void Update()
	{
		if (bProjectile)
		{
			// Simple ballistic arc: gravity lowers the vertical speed every frame, so fGravity 10
			// with fYVelocity 5 turns downward after half a second.
			fYVelocity -= fGravity * Time.deltaTime;
			myTransform.Translate(new Vector3(fVelocity, fYVelocity, 0) * Time.deltaTime);
			
			// Should we stop the effect?
			if ((fStopEmissionAt > 0 && myTransform.position.x > fStopEmissionAt)
				||(fStopEmissionAt < 0 && myTransform.position.x < fStopEmissionAt))
			{
				particleSystem.Stop();
				
				// Torch!
				if (DestroyEffect != null && !bDestroyEffectSpawned)
				{
					DestroyEffectRef = (GameObject)Instantiate(DestroyEffect,
						new Vector3(fStopEmissionAt, myTransform.position.y, myTransform.position.z), Quaternion.identity);
					bDestroyEffectSpawned = true;
				}
				
				// Raised every frame the projectile stays past fStopEmissionAt, not only once,
				// unless bFreezeOnStopEmit halts the flight.
				if (bEnemyAttack)
				{
					EventHandler.TriggerEnemyAttackLanded();
				}
				
				if (bFreezeOnStopEmit)
				{
					bProjectile = false;
				}
			}
			
			// Should we destroy the object?
			if ((fDestroyAt > 0 && myTransform.position.x > fDestroyAt)
				||(fDestroyAt < 0 && myTransform.position.x < fDestroyAt))
			{
				Destroy(gameObject);
			}
		}
		
		// Increment timer
		fDestroyTimer += Time.deltaTime;
		
		// Should we stop the effect?
		if (!bStoppedEmission && fStopEmmisionAtTime > 0 && fDestroyTimer > fStopEmmisionAtTime)
		{
			bStoppedEmission = true;
			particleSystem.Stop();
			
			// Torch!
			if (DestroyEffect != null && !bDestroyEffectSpawned)
			{
				DestroyEffectRef = (GameObject)Instantiate(DestroyEffect,
					myTransform.position, Quaternion.identity);
				bDestroyEffectSpawned = true;
			}
		}
		
		// Should we destroy the object?
		if (fDestroyTimer > fDestroyTime)
		{
			Destroy(gameObject);
			
			// The impact effect is destroyed with this object, so it lives no longer than
			// fDestroyTime from spawn.
			if (DestroyEffectRef != null)
			{
				Destroy(DestroyEffectRef);
			}
		}
	}
	
	public void SetHitLocation(float f)
	{
		// Sends the hit x to this object and every child carrying this script, so nested effects
		// stop at the same point.
		BroadcastMessage("SetHitLocationProper", f);
	}
	public void SetHitLocationProper(float f)
	{
		fStopEmissionAt = f;
	}
	
	private void PlaySound(AudioClip Clip, float fVolumeModifier, float fPitch)
	{
		audio.volume = SaveData.fAudioVolume * fVolumeModifier;
		audio.pitch = 1;
		if (fPitch != 0)
		{
			// Pitch is randomised within plus or minus fPitch around 1; zero keeps it at exactly
			// 1.
			audio.pitch = Random.Range(1 - fPitch, 1 + fPitch);
		}
		audio.PlayOneShot(Clip);
	}
	
}
