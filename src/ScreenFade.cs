/*
 * Draws a full-screen colour overlay through OnGUI using a 1x1 texture whose single pixel holds
 * the current colour, drawn only while its alpha is above zero. SetScreenFade events set the
 * colour at once or start a timed fade, which Update then steps each frame by the per-second
 * delta.
 */
using UnityEngine;

public class ScreenFade : MonoBehaviour {
	
	private Texture2D mFadeTexture;
	
	GUIStyle mBackgroundStyle = new GUIStyle(); 
	
	Color mCurrentScreenOverlayColor = new Color(0, 0, 0, 0);
	Color mTargetScreenOverlayColor = new Color(0, 0, 0, 0);
	Color mDeltaColor = new Color(0, 0, 0, 0);
	
	/// <summary>
	/// GUI.depth orders OnGUI layers, with lower values drawn on top, so this overlay covers GUI
	/// drawn at higher depths.
	/// </summary>
	int mFadeGUIDepth = -1000;
	
	bool bFading = false;
	
	void Start () {
		mFadeTexture = new Texture2D(1,1);
		mBackgroundStyle.normal.background = mFadeTexture;
		
		EventHandler.SetScreenFade += SetScreenFade;
	}
	
	void OnDestroy(){
		EventHandler.SetScreenFade -= SetScreenFade;
	}
	
	void Update () {
		if (bFading) {
			CamFade();
		}
	}
	
	void OnGUI () {
		FadeGUI();
	}
	
	private void FadeGUI() {
		if (mCurrentScreenOverlayColor.a > 0.0f) {
			GUI.depth = mFadeGUIDepth;
			GUI.Label(new Rect(-10, -10, Screen.width + 10, Screen.height + 10), mFadeTexture, mBackgroundStyle);
		}
	}
	
	private void CamFade() {
		SetScreenOverlayColor(mCurrentScreenOverlayColor + mDeltaColor * Time.deltaTime);
		
		if (Mathf.Abs (mCurrentScreenOverlayColor.a - mTargetScreenOverlayColor.a) < Mathf.Abs(mDeltaColor.a) * Time.deltaTime) {
			bFading = false;
		}
	}
	
	private void SetScreenOverlayColor(Color newScreenOverlayColor) {
		mCurrentScreenOverlayColor = newScreenOverlayColor;
		mFadeTexture.SetPixel(0, 0, mCurrentScreenOverlayColor);
		// Apply uploads the changed pixel so the drawn overlay shows it.
		mFadeTexture.Apply();
	}
	
	private void SetScreenFade(Color newScreenOverlayColor, float fadeDuration) {
		// Only a timed fade runs on; an instant one ends any fade still running.
		bFading = fadeDuration > 0;
			if (fadeDuration <= 0) {
				SetScreenOverlayColor(newScreenOverlayColor);
			} else {
				mTargetScreenOverlayColor = newScreenOverlayColor;
				// Taking the target's red, green and blue now leaves only alpha to change over the
				// fade: from (0,0,0,0.2) to (1,1,1,1) over 2 seconds the colour becomes
				// (1,1,1,0.2) and the delta (0,0,0,0.4) per second.
				mCurrentScreenOverlayColor = new Color(newScreenOverlayColor.r, newScreenOverlayColor.g, newScreenOverlayColor.b, mCurrentScreenOverlayColor.a);
				mDeltaColor = (mTargetScreenOverlayColor - mCurrentScreenOverlayColor) / fadeDuration;
			}
	}
}
