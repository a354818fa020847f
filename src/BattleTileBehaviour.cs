using UnityEngine;

public class BattleTileBehaviour : MonoBehaviour 
{
	private float fTileSpacing;
	private int XPos = 0;
	private int YPos = 0;
	private float fXPos;
	private float fYPos;
	private float fYHeight;
	
	private bool bActive = false;
	private bool bPositioned = false;
	private bool bMarked = false;
	private bool bMarkedForTouch = false;
	
	private float fFallSpeed = 15.0f;
	private string sMyLetter = "";
	private string sTileType = "";
	
	private BoardManager BoardManagerScript;
	
	private Transform myTransform;
	private Transform myBoardTransform;
	
	private BoxCollider myCollider;
	private Vector3 myColliderSize;
	private Vector3 mySize;
	
	private Renderer myRenderer;
	private Material myMaterial;

    // Main explosion
    private ParticleSystem ExplodeEffect;

    // Color particles
    private ParticleSystem ExplodeEffectRed;
    private ParticleSystem ExplodeEffectGreen;
    private ParticleSystem ExplodeEffectBlue;
	
    // Transforms
    private Transform ExplodeEffectTransform;
    private Transform ExplodeEffectTransformRed;
    private Transform ExplodeEffectTransformGreen;
    private Transform ExplodeEffectTransformBlue;
    
	// All of the materials used for this tile
	public Material mNorm;
	public Material mNormSelected;
	public Material mRed;
    public Material mRedCB; // Colorblind mode, this new material is inverted red
	public Material mRedSelected;
	public Material mGreen;
    public Material mGreenCB; // Colorblind mode, this new material is inverted green
	public Material mGreenSelected;
	public Material mBlue;
    public Material mBlueCB; // Colorblind mode, this new material is inverted blue
	public Material mBlueSelected;
    
	
	public AudioClip MouseOverClip;
    public AudioClip SkillTileSFX;
	
	// Use this for initialization
	void Start () 
	{
		myTransform = transform;
		mySize = myTransform.localScale;
		
		myCollider = (BoxCollider)gameObject.collider;
		myColliderSize = myCollider.size;
		
		// Event listeners
		EventHandler.StartBattle += StartBattle;
		EventHandler.StartLastStand += StartLastStand;
		EventHandler.StartPostBattle += StartPostBattle;
		EventHandler.GamePaused += GamePaused;
		EventHandler.SignalTutorial += SignalTutorial;
	}
	
	void OnDestroy()
	{
		EventHandler.StartBattle -= StartBattle;
		EventHandler.StartLastStand -= StartLastStand;
		EventHandler.StartPostBattle -= StartPostBattle;
		EventHandler.GamePaused -= GamePaused;
		EventHandler.SignalTutorial -= SignalTutorial;	
	}
	
	/// <summary>
	/// During a tutorial, pause events are ignored and SignalTutorial controls whether the tile is
	/// enabled.
	/// </summary>
	void GamePaused(bool bPaused)
	{
        if (GameManager.IsTutorialActive())
        {
            return; 
        }
        
		if (bPaused)
		{
			// Turning off the collider as well stops OnMouse* callbacks, which still fire on a
			// disabled behaviour.
			enabled = false;
			myCollider.enabled = false;
		}
		else
		{
			enabled = true;
			myCollider.enabled = true;
		}
	}
	
	void SignalTutorial(bool bPaused)
	{
		if (bPaused)
		{
			enabled = false;
			myCollider.enabled = false;
		}
		else
		{
			enabled = true;
			myCollider.enabled = true;
		}	
	}
		
	void StartBattle()
	{
		bActive = true;
	}
	
	void StartPostBattle()
	{
		bActive = false;
	}
	
	void StartLastStand()
	{
		bActive = false;
	}

	// Update is called once per frame
	void Update () 
	{
		if (!bPositioned)
		{
			UpdateBattleTile();
		}
		
		if (bActive)
		{
			MouseWatcher();
		}
	}
	
	void MouseWatcher()
	{
		// The condition holds while the button is held or a touch lasts, so the collider stays shrunk
		// until the release.
		// Clearing bMarkedForTouch lets drag-over selection hit this tile again.
		if ( Input.GetMouseButton(0) || Input.touchCount > 0 )
		{
			// Simulate button down by shrinking our collider - subtle effect
			myCollider.size = myColliderSize * 0.8f;
		}
		else if (Input.GetMouseButtonUp(0) || Input.touchCount == 0)
		{
			myCollider.size = myColliderSize;
			bMarkedForTouch = false;
		}
	}
	
	/// <summary>
	/// The tile slides down toward its grid slot at fFallSpeed units per second, measured relative
	/// to the board. Once it reaches or passes the slot, it is marked positioned.
	/// </summary>
	void UpdateBattleTile()
	{
		if (bPositioned) return;
		
		// Update our position
		myTransform.position = new Vector3(myTransform.position.x,
										   Mathf.MoveTowards(myTransform.position.y, fYPos + myBoardTransform.position.y, fFallSpeed * Time.deltaTime),
										   myTransform.position.z);
		
		// Un-hide it
		if (!myRenderer.enabled)
		{
			// The tile stays invisible while it is above fYHeight. It only appears once it has
			// fallen into the visible board area.
			if ( myTransform.position.y <= fYHeight + myBoardTransform.position.y )
			{
				myRenderer.enabled = true;	
			}
		}
		
		if ( myTransform.position.y <= fYPos + myBoardTransform.position.y )
		{
			bPositioned = true;	
		}
	}
	
	/// <summary>
	/// Grid coordinates are turned into local offsets by multiplying by the spacing. For example, y
	/// = 3 with spacing 1.1 gives fYPos = 3.3.
	/// </summary>
	public void SetReferences(BoardManager BM, Transform BMT, int x, int y, int yh, float fTS)
	{
		// Not safe to init refs on start so lets make sure we have them by now no matter what
		if (myTransform == null)
		{
			myRenderer = gameObject.renderer;
			myTransform = transform;
		}
		
		BoardManagerScript = BM;
		myBoardTransform = BMT;
		
		fTileSpacing = fTS;
		XPos = x;
		YPos = y;
		
		fXPos = x * fTileSpacing;
		fYPos = y * fTileSpacing;
		
		fYHeight = yh * fTileSpacing;
		
	}
	
	public void UpdateTileLetterAndType(string s, string tiletype)
	{
		// Not safe to init refs on start so lets make sure we have them!
		if (myTransform == null)
		{
			myRenderer = gameObject.renderer;
			myTransform = transform;
		}
		
		sMyLetter = s;
		sTileType = tiletype;
		
		// The renderer is hidden right after the material changes. UpdateBattleTile shows it again
		// once the tile falls below fYHeight.
		UpdateTileMaterial(s);
        
        // Hide me here so that I don't appear for a frame and then show up and roll into place
        myRenderer.enabled = false;
	}
	
    /// <summary>
    /// Updates the position of the battle tile so that it falls back to its place on the grid
    /// </summary>
	public void UpdatePosition()
	{
		bPositioned = false;	
	}
	
	void OnMouseDown()
	{
		BoardManagerScript.TileSelected(XPos, YPos, "CLICK");
		// This blocks OnMouseEnter from sending a second DRAG selection for the tile that was just
		// clicked.
		bMarkedForTouch = true;
	}
	
	void OnMouseEnter()
	{
		if (bMarkedForTouch)
		{
			return;	
		}
		
		if (!bMarked && !MiscValues.IsTouchMode())
		{
			myTransform.localScale = mySize * 1.08f;
			PlaySound(MouseOverClip, 0.5f, 0.1f);
		}
		
		// Entering the tile while the button is held or a touch is active counts as dragging
		// across tiles.
		if ( Input.GetMouseButton(0) || Input.touchCount > 0 )
		{
			BoardManagerScript.TileSelected(XPos, YPos, "DRAG");	
		}
	}
	
	void OnMouseExit()
	{
		myTransform.localScale = mySize;
		bMarkedForTouch = false;
	}
	
	public void MarkTile(bool b)
	{
		bMarked = b;
		UpdateTileMaterial(sMyLetter);
	}
	
	// Shorthand to start explosion particle system
    public void ExplodeTile(Vector3 vPosition)
    {
        // Init all particle systems needed for this tile
        if (ExplodeEffect == null)
        {
            // The child particle systems are looked up once, on the first explosion. All four
            // children must exist, or the lookups fail.
            ExplodeEffectRed = myTransform.FindChild("TileExplodeRed").gameObject.GetComponent<ParticleSystem>();
            ExplodeEffectGreen = myTransform.FindChild("TileExplodeGreen").gameObject.GetComponent<ParticleSystem>();
            ExplodeEffectBlue = myTransform.FindChild("TileExplodeBlue").gameObject.GetComponent<ParticleSystem>();
            
            ExplodeEffect = myTransform.FindChild("TileExplode").gameObject.GetComponent<ParticleSystem>();
            
            ExplodeEffectTransformRed = myTransform.FindChild("TileExplodeRed").gameObject.transform;
            ExplodeEffectTransformGreen = myTransform.FindChild("TileExplodeGreen").gameObject.transform;
            ExplodeEffectTransformBlue = myTransform.FindChild("TileExplodeBlue").gameObject.transform;
            
            ExplodeEffectTransform = myTransform.FindChild("TileExplode").gameObject.transform;
        }
        
        // Skill 1 tiles explode defence
        if ( sTileType == "PMASkill" || sTileType == "PMASkill-Bonus" )
        {
            // Each effect is moved to 1.2 units above the given position before it plays.
            ExplodeEffectTransformRed.position = vPosition + Vector3.up * 1.2f;
            ExplodeEffectRed.Play();   
            
            PlaySound(SkillTileSFX, 1.0f, 0.1f);
        }
        // Skill 2 tiles explode magic
        else if ( sTileType == "PMBSkill" || sTileType == "PMBSkill-Bonus" )
        {
            ExplodeEffectTransformGreen.position = vPosition + Vector3.up * 1.2f;
            ExplodeEffectGreen.Play();
            
            PlaySound(SkillTileSFX, 1.0f, 0.1f);
        }
        // Skill 3 tiles explode alchemy
        else if ( sTileType == "PMCSkill" || sTileType == "PMCSkill-Bonus" )
        {
            ExplodeEffectTransformBlue.position = vPosition + Vector3.up * 1.2f;
            ExplodeEffectBlue.Play();
            
            PlaySound(SkillTileSFX, 1.0f, 0.1f);
        }
        // Normal tiles explode amber stuff
        else
        {
            ExplodeEffectTransform.position = vPosition + Vector3.up * 1.2f;
            ExplodeEffect.Play();
        }
    }
	
	/// <summary>
	/// Update our material, texture offset and other graphical fun stuff
	/// </summary>
	/// <param name='s'>
	/// String - the letter we're going to change our texture offset to match
	/// </param>
	void UpdateTileMaterial(string s)
	{		
		// Not safe to init refs on start so lets make sure we have them!
		if (myTransform == null)
		{
			myRenderer = gameObject.renderer;
			myTransform = transform;
		}

		// Change our material depending on our type
		if ( bMarked ) // Selected tile - Red, Green, Blue, Orange, etc
		{
			if ( sTileType == "PMASkill" || sTileType == "PMASkill-Bonus" )
			{
				myRenderer.material = mRedSelected;	
			}
			else if ( sTileType == "PMBSkill" || sTileType == "PMBSkill-Bonus" )
			{
				myRenderer.material = mGreenSelected;	
			}
			else if ( sTileType == "PMCSkill" || sTileType == "PMCSkill-Bonus"  )
			{
				myRenderer.material = mBlueSelected;	
			}
			else
			{
				myRenderer.material = mNormSelected;
			}
		}
		else // Regular color tiles
		{
			if ( sTileType == "PMASkill" || sTileType == "PMASkill-Bonus" )
			{
                if (SaveData.bColorBlindMode)
                {
                    myRenderer.material = mRedCB;
                }
                else
                {
                    myRenderer.material = mRed;    
                }    
			}
			else if ( sTileType == "PMBSkill" || sTileType == "PMBSkill-Bonus" )
			{
                if (SaveData.bColorBlindMode)
                {
                    myRenderer.material = mGreenCB;
                }
                else
                {
                    myRenderer.material = mGreen;    
                }
			}
			else if ( sTileType == "PMCSkill" || sTileType == "PMCSkill-Bonus"  )
			{
                if (SaveData.bColorBlindMode)
                {
                    myRenderer.material = mBlueCB;
                }
                else
                {
		            myRenderer.material = mBlue;
                }
			}
			else
			{
				myRenderer.material = mNorm;
			}
		}
		
		
		// Change our offset to match our letter
		myMaterial = renderer.material;
		
		// The letter atlas is an 8x4 grid, with 0.125 steps across and 0.25 steps down from the
		// top row at 0.75. For example, "k" is column 2, row 1, giving (0.25, 0.5). Any letter not
		// listed keeps the offset the material already had.
		switch(s.ToLower())
		{
			case "a":
				myMaterial.mainTextureOffset = new Vector2(0, 0.75f);
				break;
			case "b":
				myMaterial.mainTextureOffset = new Vector2(0.125f, 0.75f);
				break;
			case "c":
				myMaterial.mainTextureOffset = new Vector2(0.25f, 0.75f);
				break;
			case "d":
				myMaterial.mainTextureOffset = new Vector2(0.375f, 0.75f);
				break;
			case "e":
				myMaterial.mainTextureOffset = new Vector2(0.5f, 0.75f);
				break;
			case "f":
				myMaterial.mainTextureOffset = new Vector2(0.625f, 0.75f);
				break;
			case "g":
				myMaterial.mainTextureOffset = new Vector2(0.75f, 0.75f);
				break;
			case "h":
				myMaterial.mainTextureOffset = new Vector2(0.875f, 0.75f);
				break;
			case "i":
				myMaterial.mainTextureOffset = new Vector2(0, 0.5f);
				break;
			case "j":
				myMaterial.mainTextureOffset = new Vector2(0.125f, 0.5f);
				break;
			case "k":
				myMaterial.mainTextureOffset = new Vector2(0.25f, 0.5f);
				break;
			case "l":
				myMaterial.mainTextureOffset = new Vector2(0.375f, 0.5f);
				break;
			case "m":
				myMaterial.mainTextureOffset = new Vector2(0.5f, 0.5f);
				break;
			case "n":
				myMaterial.mainTextureOffset = new Vector2(0.625f, 0.5f);
				break;
			case "o":
				myMaterial.mainTextureOffset = new Vector2(0.75f, 0.5f);
				break;
			case "p":
				myMaterial.mainTextureOffset = new Vector2(0.875f, 0.5f);
				break;
			case "&":
				myMaterial.mainTextureOffset = new Vector2(0, 0.25f);
				break;
			case "r":
				myMaterial.mainTextureOffset = new Vector2(0.125f, 0.25f);
				break;
			case "s":
				myMaterial.mainTextureOffset = new Vector2(0.25f, 0.25f);
				break;
			case "t":
				myMaterial.mainTextureOffset = new Vector2(0.375f, 0.25f);
				break;
			case "u":
				myMaterial.mainTextureOffset = new Vector2(0.5f, 0.25f);
				break;
			case "v":
				myMaterial.mainTextureOffset = new Vector2(0.625f, 0.25f);
				break;
			case "w":
				myMaterial.mainTextureOffset = new Vector2(0.75f, 0.25f);
				break;
			case "x":
				myMaterial.mainTextureOffset = new Vector2(0.875f, 0.25f);
				break;
			case "y":
				myMaterial.mainTextureOffset = new Vector2(0, 0);
				break;
			case "z":
				myMaterial.mainTextureOffset = new Vector2(0.125f, 0);
				break;
			case "q":
				myMaterial.mainTextureOffset = new Vector2(0.25f, 5);
				break;
			default:
				break;
		}
	}
	
	private void PlaySound(AudioClip Clip, float fVolumeModifier, float fPitch)
	{
		// Only play tile audio while in battle
		if ( !GameManager.AreWeIn("Battle") )
		{
			return;	
		}
		
		// The tile volume follows the saved effects volume. The pitch is randomised within
		// ±fPitch, so 0.1 gives a range of 0.9 to 1.1, and a fPitch of 0 keeps it at 1.
		audio.volume = SaveData.fAudioVolume * fVolumeModifier;
		audio.pitch = 1.0f;
		if ( fPitch != 0 )
		{
			audio.pitch = Random.Range(1.0f - fPitch, 1.0f + fPitch);
		}
		
		audio.PlayOneShot(Clip);	
	}
}
