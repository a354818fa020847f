using UnityEngine;

/// <summary>
/// Screen-space health bar for the current monster, placed over the monster platform.
/// </summary>
public class HealthBarEnemy : MonoBehaviour 
{
	public int ID;

	private Transform myTransform;
	private Transform HealthBarChildTransform;
	private GUITexture HealthBarChild;

	private Transform EnemyPlatform;
	private Camera GameCameraRef;
	
	private bool bTrackPosition;
	private int iBarMaxWidth;
	
	// Determines height offset from the platform
    public float yHeight;
	public float xOffset;
	private float fHeightOffset = 0.15f;
	
	// Health bar colours
	private Color GoodHealth = new Color(113, 174, 77, 255) / 255;
	private Color PoorHealth = new Color(205, 89, 89, 255) / 255;

	void Start()
	{
		// Store reference to self
		myTransform = transform;
		
		// Store references to needed objects
		EnemyPlatform = GameObject.Find("MonsterPlatform").transform;

	    // Store reference to health bar texture
		HealthBarChildTransform = myTransform.FindChild("HPBar").transform;
		HealthBarChild = HealthBarChildTransform.gameObject.guiTexture;
		iBarMaxWidth = (int)HealthBarChild.pixelInset.width;
		
		GameCameraRef = GameObject.Find("GameCamera").GetComponent<Camera>();
		
		// Update the position
		UpdateBarPosition();
		
		// Register delegates
		EventHandler.BattleOnDeck += BattleOnDeck;
		EventHandler.StartPostBattle += StartPostBattle;
		EventHandler.MonsterHPChanged += MonsterHPChanged;
	}

	void OnDestroy()
	{
		// Unregister delegates
		EventHandler.BattleOnDeck -= BattleOnDeck;
		EventHandler.StartPostBattle -= StartPostBattle;
		EventHandler.MonsterHPChanged -= MonsterHPChanged;
	}

	private void BattleOnDeck()
	{
		bTrackPosition = true;
		// A new monster always starts full, whatever HP the last one ended with.
		ResetHPBarToFull();
	}
	
	private void StartPostBattle()
	{
		bTrackPosition = false;
		myTransform.position = new Vector3(-100, -100, 0);
	}

	void Update()
	{
		if (bTrackPosition)
		{
			UpdateBarPosition();
		}
	}
	
	private void UpdateBarPosition()
	{
		// Check bonus height from monster data - allows to set different heights for different enemies
	    myTransform.position = new Vector3(GameCameraRef.WorldToViewportPoint(EnemyPlatform.position).x + MonsterManager.GetCurrentMonster().fXOffset,
			GameCameraRef.WorldToViewportPoint(EnemyPlatform.position).y + fHeightOffset + MonsterManager.GetCurrentMonster().fBonusHeight,
			0);

        HealthBarChildTransform.position = myTransform.position + Vector3.forward;
	}

	private void MonsterHPChanged()
	{
		Rect r = HealthBarChild.pixelInset;

		// Update bar
		r.width = Mathf.Max(0, (int)(iBarMaxWidth * MonsterManager.GetCurrentMonsterStats("HP") * 1.0f / MonsterManager.GetCurrentMonsterStats("MAXHP")));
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
	
	// Used for the start of the battle when we need to show a fresh monster
	private void ResetHPBarToFull()
	{
		Rect r = HealthBarChild.pixelInset;
		
		// Update bar
		r.width = iBarMaxWidth;
		HealthBarChild.pixelInset = r;
		HealthBarChild.color = GoodHealth;
	}
}
