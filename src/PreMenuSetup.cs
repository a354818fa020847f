/*
 * Fills the static libraries and word list, caps the frame rate at 60, sets the window size, then
 * loads the MainMenu scene.
 */
using UnityEngine;

public class PreMenuSetup : MonoBehaviour 
{
	// Start is called as soon as we start running
	void Start () 
	{
		HeroLibrary.SetupLibrary();
        MonsterLibrary.SetupLibrary();
        PotionLibrary.SetupLibrary();
        TreasureLibrary.SetupLibrary();
        LootLibrary.SetupLibrary();
        WordListManager.SetupLibrary();
		
        Application.targetFrameRate = 60;
        
        // Start the proper resolution
		if ( SaveData.iResolutionSetting == 0 && !MiscValues.IsTouchMode() )
		{
			// Desktop uses the saved choice, 0 for 480x640 and otherwise 1024x640; touch devices
			// always request 480x640.
			Screen.SetResolution(480, 640, false);
		}
		else if ( !MiscValues.IsTouchMode() )
		{
			Screen.SetResolution(1024, 640, false);
		}
        else
		{
			Screen.SetResolution(480, 640, false);
		}
		
		Application.LoadLevel("MainMenu");
	}
}
