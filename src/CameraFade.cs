using UnityEngine;

public class CameraFade : MonoBehaviour {
	
	Color mCurrentScreenOverlayColor = new Color(0, 0, 0, 0);
	Color mTargetScreenOverlayColor = new Color(0, 0, 0, 0);
	Color mDeltaColor = new Color(0, 0, 0, 0);
	
	bool bFading = false;
	
	public int iScreenIndex = 0;
	
	private Material myMat;
	
	void Start () {
		myMat = gameObject.renderer.material;
		
		EventHandler.SetCameraFade += SetCameraFade;
	}
	
	void OnDestroy(){
		EventHandler.SetCameraFade -= SetCameraFade;
	}
	
	void Update () {
		if (bFading) {
			CamFade();
		}
	}
	
	private void CamFade() {
		// Advances all four channels by the per-second delta, so the fade takes fadeDuration
		// seconds whatever the frame rate.
		SetScreenOverlayColor(mCurrentScreenOverlayColor + mDeltaColor * Time.deltaTime);
		
		// Stops once alpha is within one frame's step of the target (at once when alpha does not
		// change); only alpha is checked, so the colour is then set to the target.
		if (Mathf.Abs (mCurrentScreenOverlayColor.a - mTargetScreenOverlayColor.a) <= Mathf.Abs(mDeltaColor.a) * Time.deltaTime) {
			SetScreenOverlayColor(mTargetScreenOverlayColor);
			bFading = false;
		}
	}
	
	private void SetScreenOverlayColor(Color newScreenOverlayColor) {
		myMat.color = newScreenOverlayColor;
		mCurrentScreenOverlayColor = newScreenOverlayColor;
	}
	
	private void SetCameraFade(Color newScreenOverlayColor, float fadeDuration, int iSI) {
		// Index 0 addresses every CameraFade; any other value only the one with a matching
		// iScreenIndex.
		if (iSI == iScreenIndex || iSI == 0) {
			if (fadeDuration <= 0) {
				SetScreenOverlayColor(newScreenOverlayColor);
				// An instant colour also ends any fade still running.
				bFading = false;
			} else {
				mTargetScreenOverlayColor = newScreenOverlayColor;
				// Per-second rate, e.g. alpha 0 to 1 over 2 s gives 0.5 per second.
				mDeltaColor = (mTargetScreenOverlayColor - mCurrentScreenOverlayColor) / fadeDuration;
				bFading = true;
			}
		}
	}
}
