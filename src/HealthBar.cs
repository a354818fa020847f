/*
 * Keeps a party member's health bar on screen above that member. Start finds the platform, the
 * hero marker for ID 0, 1 or 2, the "HPBar" child and the camera, subscribes to the events, then
 * calls PartyUpdated once to set the initial state. While bWatchPosition is true, Update places
 * the bar every frame. PartyHPChanged scales the child's width to the member's health, and the
 * running and post-battle events hide the bar until StopRunning re-enables tracking.
 */
using UnityEngine;

public class HealthBar : MonoBehaviour 
{
	public int ID;
	
	private Transform myTransform;
	private Transform HeroMarker;
	private Transform PartyPlatform;
	private Transform HealthBarChildTransform;
	private GUITexture HealthBarChild;
	
	private Camera GameCameraRef;
	
	/// <summary>
	/// Full width of the child texture as laid out in the scene, read once in Start; every width is
	/// scaled from it.
	/// </summary>
	private int iBarMaxWidth;
	private bool bWatchPosition = true;
	
	// Determines height offset from the platform
	private float fHeightOffset = 0.135f;
		
	// How long to move the bar back for damage
	private float fBarMoveSpeed = 20;
	
	// Health bar colours
	private Color GoodHealth = new Color(113,174,77,255) / 255;
	private Color PoorHealth = new Color(205,89,89,255) / 255;

	void Start()
	{
		// Store reference to self
		myTransform = transform;
		
		// Store references to needed objects
		this.PartyPlatform = GameObject.Find("PartyPlatform").transform;
		if (ID == 0)
		{
			HeroMarker = GameObject.Find("HeroAMarker").transform;
		}
		else if (ID == 1)
		{
			HeroMarker = GameObject.Find("HeroBMarker").transform;
		}
		else if (ID == 2)
		{
			HeroMarker = GameObject.Find("HeroCMarker").transform;
		}
		
		// Store reference to health bar texture
		HealthBarChildTransform = myTransform.FindChild("HPBar").transform;
		HealthBarChild = HealthBarChildTransform.gameObject.guiTexture;
		iBarMaxWidth = (int)HealthBarChild.pixelInset.width;
		
		GameCameraRef = GameObject.Find("GameCamera").GetComponent<Camera>();
		
		// Register delegates
		EventHandler.PartyUpdated += PartyUpdated;
		EventHandler.PartyHPChanged += PartyHPChanged;
		EventHandler.StartRunning += StartRunning;
		EventHandler.StopRunning += StopRunning;
		EventHandler.StartPostBattle += StartPostBattle;
		
		// Activate health bar if they exist
		PartyUpdated(ID);
	}
	
	void OnDestroy()
	{
		// Unregister delegates
		EventHandler.PartyUpdated -= PartyUpdated;
		EventHandler.PartyHPChanged -= PartyHPChanged;
		EventHandler.StartRunning -= StartRunning;
		EventHandler.StopRunning -= StopRunning;
		EventHandler.StartPostBattle -= StartPostBattle;
	}

	/// <summary>
	/// The argument is not used: every bar rechecks its own ID, and a missing member's bar is
	/// parked off screen at (-100,-100,0).
	/// </summary>
	private void PartyUpdated(int i)
	{
		// Set activity status and store flag
		bWatchPosition = PartyManager.DoesPartyMemberExist(ID);
		
		if (bWatchPosition == false)
		{
			myTransform.position = new Vector3(-100,-100,0);
		}
		else
		{
			PartyHPChanged(ID);
		}
	}
	
	private void PartyHPChanged(int i)
	{
		if (i != ID)
			return;
		
		Rect r = HealthBarChild.pixelInset;
		
		// Update bar
		r.width = Mathf.Max(0, (int)(iBarMaxWidth*PartyManager.GetPartyMemberCurrentHP(ID)[0]*1.0f / PartyManager.GetPartyMemberCurrentHP(ID)[1]));
		HealthBarChild.pixelInset = r;
		
		// Change colour
		if (r.width < 0.4f * iBarMaxWidth)
		{
			HealthBarChild.color = PoorHealth;
		}
		else
		{
			HealthBarChild.color = GoodHealth;
		}
	}
	
	private void StartRunning()
	{
		bWatchPosition = false;
		myTransform.position = new Vector3(100,100,100);
		HealthBarChildTransform.position = new Vector3(100,100,100);
	}

	private void StartPostBattle()
	{
		StartRunning();
	}
	
	private void StopRunning()
	{
		// Position is not restored here; Update moves the bar back on the next frame once tracking
		// resumes.
		bWatchPosition = PartyManager.DoesPartyMemberExist(ID);
	}
	
	void Update()
	{
		if (bWatchPosition)
		{
			UpdatePosition();
		}
	}
	
	private void UpdatePosition()
	{
		// x follows the hero marker and y the platform, both in viewport space (0 to 1), with
		// fHeightOffset lifting the bar above the platform.
		myTransform.position = new Vector3(GameCameraRef.WorldToViewportPoint(HeroMarker.position).x, 
			GameCameraRef.WorldToViewportPoint(PartyPlatform.position).y + fHeightOffset, 0);
		// The child sits one unit further along z, and GUI elements with a higher z draw on top,
		// so it shows in front of this object.
		HealthBarChildTransform.position = myTransform.position + Vector3.forward;
	}
}
