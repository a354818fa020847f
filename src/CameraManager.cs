/*
 * Moves the camera's local height between a recorded home position and fixed pan heights picked by
 * named presets, and shakes its rotation on request. Start records the home position and
 * subscribes to EventHandler's preset and shake events; OnDestroy unsubscribes them. A preset only
 * sets CameraState, and each frame Update runs that state's pan method, which eases the camera
 * toward its target and drops to Idle within 0.01 units. The shake runs apart from the pan.
 */
using UnityEngine;

public class CameraManager : MonoBehaviour {
	
	Transform myTransform;
	Camera myCamera;
	
	/// <summary>
	/// Taken in Start; DefaultCamera returns to it, and every other pan pins x and z to it.
	/// </summary>
	Vector3 myHomePosition;
	
	/// <summary>
	/// Each pan value is a local y, and each time value scales the Lerp factor per second.
	/// </summary>
	float fPanTime = 3f;
	float fBattlePan = -4.4f;
	float fBattlePanTime = 8f;
	
	float fSpecialPan = -4f;
	float fSpecialPanTime = 8f;
	
	float fPotionShopPan = -4f;
	float fPotionShopTime = 8f;
	
	float fChestPan = -4f;
	float fChestPanTime = 8f;
	
	float fTrapPan = -4.6f;
	float fTrapPanTime = 8f;

	float LSCamOffset = -52f;
	
	
	enum CamState { Idle, Default, Battle, LastStand, Special, PotionShop, Chest, Trap };
	/// <summary>
	/// Starts as Idle, the enum's first member, so nothing moves until a preset arrives; Idle and
	/// LastStand have no per-frame branch.
	/// </summary>
	CamState CameraState;
	
	float fShakeDecay;
	float fShakeIntensity;
	int iShakeFrequency;
	Vector3 vHomeRotation;
	
	
	void Start () {
		myTransform = transform;
		myCamera = gameObject.camera;
		myHomePosition = myTransform.localPosition;
		
		EventHandler.SetCameraPreset += SetCameraPreset;
		EventHandler.CameraShake += CameraShake;
	}
	
	void OnDestroy(){
		EventHandler.SetCameraPreset -= SetCameraPreset;
		EventHandler.CameraShake -= CameraShake;
	}
	
	void Update () {
		if (CameraState == CamState.Battle) {
			BattleCamera();
		}
		else if (CameraState == CamState.Special) {
			SpecialCamera();
		}
		else if (CameraState == CamState.PotionShop) {
			PotionShopCamera();
		}
		else if (CameraState == CamState.Chest) {
			ChestCamera();
		}
		else if (CameraState == CamState.Trap) {
			TrapCamera();
		}
		else if (CameraState == CamState.Default) {
			DefaultCamera();
		}
			
		//Camera shake
		if (fShakeIntensity > 0 && Time.frameCount % iShakeFrequency == 0) {
			myTransform.eulerAngles = new Vector3(vHomeRotation.x + Random.Range(-fShakeIntensity, fShakeIntensity)*0.2f, 
													vHomeRotation.y + Random.Range(-fShakeIntensity, fShakeIntensity)*0.2f, 
													vHomeRotation.z + Random.Range(-fShakeIntensity, fShakeIntensity)*0.2f);
			
			fShakeIntensity -= fShakeDecay;
			
			if (fShakeIntensity <= 0) {
				myTransform.eulerAngles = vHomeRotation;
			}
		}
	}
	
	void CameraShake(float fIntensity, int iFrequency, float fDecay) {
		// A shake started mid-shake keeps the home rotation from before the first shake.
		if (fShakeIntensity <= 0) vHomeRotation = myTransform.eulerAngles;
		fShakeDecay = fDecay;
		fShakeIntensity = fIntensity;
		iShakeFrequency = iFrequency;
	}
	
	void SetCameraPreset (string s) {
		
		switch (s) {
		case "Battle":
			StartBattleCamera();
			break;
		case "BattleCut":
			StartBattleCameraCut();
			break;
		case "LastStand":
			StartLastStandCamera();
			break;
		case "Running":
			StartRunningCamera();
			break;
		case "Special":
			StartSpecialCamera();
			break;
		case "PotionShop":
			StartPotionShopCamera();
			break;
		case "Chest":
			StartChestCamera();
			break;
		case "Trap":
			StartTrapCamera();
			break;
			
		default:
			// An unknown name is only logged; state and position are kept.
			Debug.Log("ERROR : COULD NOT FIND CAMERA PRESET : " + s + "\n");
			break;
		}
	}
	
	void StartRunningCamera () {
		CameraState = CamState.Default;
	}
	
	void StartBattleCamera () {
		CameraState = CamState.Battle;
	}
	
	void StartSpecialCamera() {
		CameraState = CamState.Special;
	}
	
	void StartPotionShopCamera() {
		CameraState = CamState.PotionShop;
	}
	
	void StartChestCamera() {
		CameraState = CamState.Chest;
	}
	
	void StartTrapCamera() {
		CameraState = CamState.Trap;
	}
	
	void StartBattleCameraCut () {
		CameraState = CamState.Battle;
		// Jumps straight to the battle height, so on the next frame BattleCamera finds it within
		// 0.01 and goes Idle.
		myTransform.localPosition = new Vector3(myHomePosition.x, fBattlePan, myHomePosition.z);
	}
	
	void StartLastStandCamera () {
		CameraState = CamState.LastStand;
		// Sets world y and keeps x and z; with no LastStand branch in Update, the camera stays
		// there until another preset.
		myTransform.position = new Vector3(myTransform.position.x, LSCamOffset, myTransform.position.z);
	}
	
	
	void DefaultCamera() {
		// Lerp clamps its factor to 0..1, so each frame covers a fixed share of the remaining
		// distance: at 60 frames per second with fPanTime 3 that is 5 percent, and a frame over a
		// third of a second snaps straight home.
		myTransform.localPosition = new Vector3(Mathf.Lerp(myTransform.localPosition.x, myHomePosition.x, fPanTime*Time.deltaTime),
												Mathf.Lerp(myTransform.localPosition.y, myHomePosition.y, fPanTime*Time.deltaTime),
												Mathf.Lerp(myTransform.localPosition.z, myHomePosition.z, fPanTime*Time.deltaTime));
	
		if (myTransform.localPosition.y < myHomePosition.y+0.01f) {
			if (myTransform.localPosition.y > myHomePosition.y-0.01f) {
				CameraState = CamState.Idle;
			}
		}
	}
	
	void BattleCamera() {
		// At 60 frames per second the factor is 8/60, about 0.13, so from y 0 the first frame
		// lands near -0.59.
		myTransform.localPosition = new Vector3(myHomePosition.x,
												Mathf.Lerp(myTransform.localPosition.y, fBattlePan, fBattlePanTime*Time.deltaTime),
												myHomePosition.z);
		
		if (myTransform.localPosition.y < fBattlePan+0.01f) {
			if (myTransform.localPosition.y > fBattlePan-0.01f) {
				CameraState = CamState.Idle;
			}
		}
	}
	
	void SpecialCamera() {
		myTransform.localPosition = new Vector3(myHomePosition.x,
												Mathf.Lerp(myTransform.localPosition.y, fSpecialPan, fSpecialPanTime*Time.deltaTime),
												myHomePosition.z);
		
		if (myTransform.localPosition.y < fPotionShopPan+0.01f) {
			if (myTransform.localPosition.y > fPotionShopPan-0.01f) {
				CameraState = CamState.Idle;
			}
		}
	}
	
	void PotionShopCamera() {
		myTransform.localPosition = new Vector3(myHomePosition.x,
												Mathf.Lerp(myTransform.localPosition.y, fPotionShopPan, fPotionShopTime*Time.deltaTime),
												myHomePosition.z);
		
		if (myTransform.localPosition.y < fPotionShopPan+0.01f) {
			if (myTransform.localPosition.y > fPotionShopPan-0.01f) {
				CameraState = CamState.Idle;
			}
		}
	}
	
	void ChestCamera() {
		myTransform.localPosition = new Vector3(myHomePosition.x,
												Mathf.Lerp(myTransform.localPosition.y, fChestPan, fChestPanTime*Time.deltaTime),
												myHomePosition.z);
		
		if (myTransform.localPosition.y < fChestPan+0.01f) {
			if (myTransform.localPosition.y > fChestPan-0.01f) {
				CameraState = CamState.Idle;
			}
		}
	}
	
	void TrapCamera() {
		myTransform.localPosition = new Vector3(myHomePosition.x,
												Mathf.Lerp(myTransform.localPosition.y, fTrapPan, fTrapPanTime*Time.deltaTime),
												myHomePosition.z);
		
		if (myTransform.localPosition.y < fTrapPan+0.01f) {
			if (myTransform.localPosition.y > fTrapPan-0.01f) {
				CameraState = CamState.Idle;
			}
		}
	}
}
