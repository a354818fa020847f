using UnityEngine;

//<summary>
//Attached to every button tiles in the Hunt4Treasure game. 
//Handles glowing effects, textures and clicking effects on tiles.
//</summary>
public class TrapTileBehaviour : MonoBehaviour
{
    private bool bPositioned = false;   //Is the tile properly positioned on grid?
    private bool bMarked = false;       //Is the tile currently marked and glowing?
    private bool bActive = false;       //Is the tile currently activated ?

    private string sMyLetter = string.Empty;    //Which letter is on the tile?

    private Vector3 mySize = new Vector3();     //Size of the tile when it is standing
    private TrapPlatform TrapScript;            //Reference to Hunt4Treasure game master script
    private Transform myTransform;              //Transform component attached to the tile
    private Renderer myRenderer;                //Renderer for changing the material of the tile (By default the glow material is the same texture layout as the normal material but with a lighter shade)
    private Material myMaterial;                //Material component attached to the tile
    private BoxCollider myCollider;             //Collider component attached to the tile

    //Start-up values
    private int xID;            //X coordinate
    private int yID;            //Y coordinate

    //Particle effect
    private ParticleSystem ExplodeEffect;       

    public Material mGlow;      //The glowing material  
    public Material mNorm;      //The normal material

    public AudioClip MouseOverClip;     //Audio played when mouse hovers over the tile

	// Use this for initialization
	void Start ()
    {
        // SetReferences and UpdateTileLetter fill these too because they can be called before
        // Start.
        myRenderer = gameObject.renderer;
        myTransform = transform;
        myCollider = (BoxCollider)gameObject.collider;
        mySize = myTransform.localScale;

        // Requires a child named TileExplode with a ParticleSystem; without it Start throws.
        ExplodeEffect = myTransform.FindChild("TileExplode").gameObject.GetComponent<ParticleSystem>();

        EventHandler.GamePaused += GamePaused;      //Called when the game is paused or unpaused
	}

    void OnDestroy()
    {
        EventHandler.GamePaused -= GamePaused;
    }

    //<summary>
    //Called every time the game is paused or unpaused
    //</summary>
    //<param name="bPaused">
    //If true, then the game is paused
    //If false, then the game is unpaused.
    //</param>
    void GamePaused(bool bPaused)
    {
        // Disabling the collider blocks clicks and hover while paused.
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

	// Update is called once per frame
	void Update ()
    {
	
	}

    //<summary>
    //Sets references and the position of the tile in the game grid.
    //</summary>
    //<param name="Trap">
    //Reference to the Hunt4Treasure game master script.
    //</param>
    //<param name="x">
    //X position on the game grid.
    //</param>
    //<param name="y">
    //Y position on the game grid.
    //</param>
    public void SetReferences(TrapPlatform Trap, int x, int y)
    {
        if (myTransform == null)
        {
            myRenderer = gameObject.renderer;
            myTransform = transform;
        }
        TrapScript = Trap;
        xID = x;
        yID = y;
    }

    //<summary>
    //Changes the texture of the tiles to reflect the letter supplied
    //</summary>
    //<param name="s">
    //Letter to change to texture
    //</param>
    public void UpdateTileLetter(string s)
    {
        if (myTransform == null)
        {
            myRenderer = gameObject.renderer;
            myTransform = transform;
        }
        sMyLetter = s;
        UpdateTileMaterial(s);
    }

    //<summary>
    //Function for the tile to remove itself from the game
    //</summary>
    public void LockTile()
    {
        // Only the renderer is hidden; the collider stays on, so the tile can still receive
        // clicks.
        myRenderer.enabled = false;
    }

    //<summary>
    //Plays the explosion animation and removes itself from the game
    //</summary>
    public void ExplodeTile()
    {
        // The particle system is a child with its own renderer, so it still shows after the tile's
        // renderer is hidden.
        myRenderer.enabled = false;
        ExplodeEffect.Play();
    }

    //<summary>
    //Function for the tile to return itself to the game.
    //</summary>
    public void UnlockTile()
    {
        myRenderer.enabled = true;
    }

    //<summary>
    //Activates / De-activates the game tile
    //</summary>
    //<param name="b">
    //If true, activates the game tile
    //If false, de-activates the game tile.
    //</param>
    public void ToggleActivation(bool b)
    {
        bActive = b;
    }

    //<summary>
    //When the tile is clicked on by the mouse.
    //</summary>
    void OnMouseDown()
    {
        // No flag prevents the same press reporting again when the pointer re-enters; TrapScript
        // receives every call.
        TrapScript.TileClickedOn(xID, yID);
    }

    //<summary>
    //When the mouse hovers over the top of the tile.
    //</summary>
    void OnMouseEnter()
    {
        // Growth and sound only when the tile is active, not glowing and not in touch mode.
        if (!bMarked && bActive && !MiscValues.IsTouchMode())
        {
            myTransform.localScale = mySize * 1.08f;

            PlaySound(MouseOverClip, 2f, 0.1f);
        }
        // Entering with a button or finger down reports the tile as clicked even when the tile is
        // inactive or glowing.
        if (Input.GetMouseButton(0) || Input.touchCount > 0)
        {
            TrapScript.TileClickedOn(xID, yID);
        }
    }

    //<summary>
    //When the mouse moves off from the top of the tile.
    //</summary>
    void OnMouseExit()
    {
        myTransform.localScale = mySize;
    }

    //<summary>
    //When the tile is being marked by the game to provide visual hints to the player.
    //</summary>
    //<param name="b">
    //If true then the tile is being marked.
    //If false then the tile will not be marked.
    //</param>
    public void MarkTile(bool b)
    {
        bMarked = b;
        UpdateTileMaterial(sMyLetter);
    }

    //<summary>
    //Updates the texture of the tile to reflect the letter of the tile.
    //</summary>
    //<param name="s">
    //Letter of the tile.
    //</param>
    void UpdateTileMaterial(string s)
    {
        if (myRenderer == null)
        {
            myRenderer = gameObject.renderer;
        }

        // Both materials must share the sheet layout, as the same offset goes on whichever is
        // chosen.
        if (bMarked)
        {
            myRenderer.material = mGlow;
        }
        else
        {
            myRenderer.material = mNorm;
        }

        // renderer.material returns this tile's own instance, so the offset change stays local.
        myMaterial = renderer.material;
        // 8-wide letter sheet: columns step by 0.125, rows at v 0.75, 0.5, 0.25 and 0; "w" gives
        // (0.75, 0.25). Unlisted strings keep the old offset, and a null string throws.
        switch (s.ToLower())
        {
            case ("a"):
                myMaterial.mainTextureOffset = new Vector2(0, 0.75f);
                break;
            case ("b"):
                myMaterial.mainTextureOffset = new Vector2(0.125f, 0.75f);
                break;
            case ("c"):
                myMaterial.mainTextureOffset = new Vector2(0.25f, 0.75f);
                break;
            case ("d"):
                myMaterial.mainTextureOffset = new Vector2(0.375f, 0.75f);
                break;
            case ("e"):
                myMaterial.mainTextureOffset = new Vector2(0.5f, 0.75f);
                break;
            case ("f"):
                myMaterial.mainTextureOffset = new Vector2(0.625f, 0.75f);
                break;
            case ("g"):
                myMaterial.mainTextureOffset = new Vector2(0.75f, 0.75f);
                break;
            case ("h"):
                myMaterial.mainTextureOffset = new Vector2(0.875f, 0.75f);
                break;
            case ("i"):
                myMaterial.mainTextureOffset = new Vector2(0, 0.5f);
                break;
            case ("j"):
                myMaterial.mainTextureOffset = new Vector2(0.125f, 0.5f);
                break;
            case ("k"):
                myMaterial.mainTextureOffset = new Vector2(0.25f, 0.5f);
                break;
            case ("l"):
                myMaterial.mainTextureOffset = new Vector2(0.375f, 0.5f);
                break;
            case ("m"):
                myMaterial.mainTextureOffset = new Vector2(0.5f, 0.5f);
                break;
            case ("n"):
                myMaterial.mainTextureOffset = new Vector2(0.625f, 0.5f);
                break;
            case ("o"):
                myMaterial.mainTextureOffset = new Vector2(0.75f, 0.5f);
                break;
            case ("p"):
                myMaterial.mainTextureOffset = new Vector2(0.875f, 0.5f);
                break;
            case ("&"):
                myMaterial.mainTextureOffset = new Vector2(0, 0.25f);
                break;
            case ("r"):
                myMaterial.mainTextureOffset = new Vector2(0.125f, 0.25f);
                break;
            case ("s"):
                myMaterial.mainTextureOffset = new Vector2(0.25f, 0.25f);
                break;
            case ("t"):
                myMaterial.mainTextureOffset = new Vector2(0.375f, 0.25f);
                break;
            case ("u"):
                myMaterial.mainTextureOffset = new Vector2(0.5f, 0.25f);
                break;
            case ("v"):
                myMaterial.mainTextureOffset = new Vector2(0.625f, 0.25f);
                break;
            case ("w"):
                myMaterial.mainTextureOffset = new Vector2(0.75f, 0.25f);
                break;
            case ("x"):
                myMaterial.mainTextureOffset = new Vector2(0.875f, 0.25f);
                break;
            case ("y"):
                myMaterial.mainTextureOffset = new Vector2(0f, 0f);
                break;
            case ("z"):
                myMaterial.mainTextureOffset = new Vector2(0.125f, 0f);
                break;
            case ("q"):
                myMaterial.mainTextureOffset = new Vector2(0.25f, 5f);
                break;
        }
    }

    //<summary>
    //Play audio.
    //</summary>
    //<param name="Clip">
    //Track to play.
    //</param>
    //<param name="fVolumeModifier">
    //Gain - final volume will be = fVolumeModifier * user's choice of volume in the settings menu.
    //</param>
    //<param name="fPitch">
    //Pitching. If fPitch = 0 or !=0, then the audio will be played at 1 or pitched around 1 depending on how much fPitch is set.
    //</param>
    void PlaySound(AudioClip Clip, float fVolumeModifier, float fPitch)
    {
        if(!bActive)
            return;

        // Saved volume times modifier; a setting of 0.3 with modifier 2 gives 0.6.
        audio.volume = SaveData.fAudioVolume * fVolumeModifier;
        // Reset so a zero fPitch never reuses the previous random pitch.
        audio.pitch = 1;

        if (fPitch != 0)
        {
            // fPitch 0.1 yields a pitch between 0.9 and 1.1.
            audio.pitch = Random.Range(1 - fPitch, 1 + fPitch);
        }

        audio.PlayOneShot(Clip);
    }
}
