using UnityEngine;

/// <summary>
/// Keeps one party slot's marker on the ground and spaced by party size. It bobs and plays
/// footsteps while running or celebrating.
/// </summary>
public class PartyMarkerPositioner : MonoBehaviour {
	
	Transform myTransform;
	
	enum BobBehaviours{Idle, Run, Celebrate}; // how should the markers bob up and down?
	
	RaycastHit GroundLocation;
	
	float fHeightToCheck = 5; // set these values to adjust how the vertical bobbing works
	float fRayLength = 15;
	float fYRawPosition; // used to create the LERP bobbing effect
	float fBlendTime = 32; // for an original pure tranform.position value, set to 12
	
	public bool bRunningBob; // enable disable run bobbing
	BobBehaviours BobBehavior;
	float RunningOffset; // used to adjust the height of the markers as they run around
	float PreviousRunningOffset;
	float CurrentRunningOffset;
	
	public int iID;
	float fRunSeed;
	bool bHeroAttachedToMe; // used to check if the hero actually exists

	
	void Start () {
		myTransform = transform;
		fYRawPosition = myTransform.position.y;
		EventHandler.StartRunning += StartRunning;
		EventHandler.StopRunning += StopRunning;
		EventHandler.StartPostBattle += StartPostBattle;
		EventHandler.PartyUpdated += PartyUpdated;
		// Time offset per slot: 0.6 times 12 gives 7.2 radians between neighbours, so their bobs
		// are out of phase.
		fRunSeed = iID * 0.6f; // this should not be made an odd number unless you like the heroes getting out of sync
		PartyUpdated(iID);
	}
	
	void OnDestroy () {
		EventHandler.StartRunning -= StartRunning;
		EventHandler.StopRunning -= StopRunning;
		EventHandler.StartPostBattle -= StartPostBattle;
		EventHandler.PartyUpdated -= PartyUpdated;
	}
	
	void StartRunning () {
		if (bRunningBob) { // coming back from another state like prebattle
			BobBehavior = BobBehaviours.Run;
		}
	}
	
	void StartPostBattle () {
		if (bRunningBob) {
			BobBehavior = BobBehaviours.Celebrate;
		}
	}
	
	void StopRunning () {
		BobBehavior = BobBehaviours.Idle;
		RunningOffset = 0;
	}
	
	void Update () {
		UpdatePosition(); // for vertical tracking neatly
		if (!bHeroAttachedToMe) {return;}
		
		if (BobBehavior == BobBehaviours.Run) {
			RunningOffset = Mathf.Abs((Mathf.Sin((Time.time + fRunSeed) * 12))) * 0.25f;
			
			CurrentRunningOffset = Mathf.Sin((Time.time + fRunSeed) * 12) * 20;
			// sign(x)/|x| flips on each zero crossing of the sine, which gives two steps per bob
			// cycle. A zero value gives NaN, which never compares equal, so a footstep also plays
			// then.
			if ((CurrentRunningOffset/Mathf.Abs(CurrentRunningOffset)) != (PreviousRunningOffset / Mathf.Abs(PreviousRunningOffset))) {
				PlayFootstepSound();
			}
			PreviousRunningOffset = CurrentRunningOffset;
		} else if (BobBehavior == BobBehaviours.Celebrate) {
			// Subtracting 0.2 and clamping at 0 makes the marker rest on the ground for part of
			// each cycle. The peak is (1 - 0.2) * 0.8 = 0.64.
			RunningOffset = Mathf.Max(0, (Mathf.Sin((Time.time + fRunSeed) * 10) - 0.2f)) * 0.8f;
			
			CurrentRunningOffset = Mathf.Sin((Time.time + fRunSeed) * 10) * 20;
			// Only the downward crossing counts, which gives one sound per celebration hop.
			if ((CurrentRunningOffset < 0) && (PreviousRunningOffset >= 0)) {
				PlayFootstepSound();
			}
			PreviousRunningOffset = CurrentRunningOffset;
		}
	}
	
	void UpdatePosition () {
		if (Physics.Raycast(myTransform.position + (transform.up * fHeightToCheck), -transform.up, out GroundLocation, fRayLength)) {
			// This blends toward the ground height using the frame time. At 60 fps, 32/60 is about
			// 0.53, so just over half the gap closes each frame.
			fYRawPosition = Mathf.Lerp(fYRawPosition, GroundLocation.point.y, Time.deltaTime * fBlendTime);
			myTransform.position = new Vector3(myTransform.position.x, fYRawPosition + RunningOffset, myTransform.position.z);
		}
	}
	
	void PartyUpdated (int i) { // called when we have an updated party state
		if (!bRunningBob) {return;}
		
		// Centres the slots around the party. For size 3, slots 0, 1 and 2 sit at -1.1, -0.1 and
		// 0.9. For size 2, slot 0 sits at -0.55.
		float fPositioningAdjustment = 0.55f + (1.0f * iID) - (0.55f * PartyManager.GetPartySize());
		
		// Each empty slot below this one moves it left by one unit, which closes the gap.
		for (int i2 = 0; i2 < iID; i2++) {
			if (!PartyManager.DoesPartyMemberExist(i2)) {
				fPositioningAdjustment -= 1;
			}
		}
		
		myTransform.localPosition = new Vector3(fPositioningAdjustment, myTransform.localPosition.y, myTransform.localPosition.z);
		
		bHeroAttachedToMe = false; // reset this to false in case we no longer exist
		if (iID == 0 && PartyManager.DoesPartyMemberExist(0)) {
			bHeroAttachedToMe = true;
		} else if (iID == 1 && PartyManager.DoesPartyMemberExist(1)) {
			bHeroAttachedToMe = true;
		} else if (iID == 2 && PartyManager.DoesPartyMemberExist(2)) {
			bHeroAttachedToMe = true;
		}
	}
	
	void PlayFootstepSound () {
		audio.volume = SaveData.fAudioVolume * 0.8f;
		audio.Play();
	}
}
