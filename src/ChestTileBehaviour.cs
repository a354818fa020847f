using UnityEngine;

//<summary>
//Attached to every letter tiles in the Treasure Chest game. 
//Handles glowing effects, textures and clicking effects on tiles.
//</summary>
public class ChestTileBehaviour : MonoBehaviour
{
    private bool bPositioned = false;       //Is the tile properly positioned on grid?
    private bool bMarked = false;           //Is the tile currently marked and glowing?
    private bool bActive = false;           //Is the tile currently activated ?
    private bool bMarkedForTouch = false;   //Is the tile being touched ?

    private string sMyLetter = string.Empty;//Letter on the tile

    private ChestPlatform ChestScript;      //Reference to Chest game master script
    private Transform myTransform;          //Transform component attached to the tile
    private Vector3 mySize = new Vector3();       //Size of the tile when it is standing
    private BoxCollider myCollider;                 //Collider component attached to the tile
    private Vector3 myColliderSize = new Vector3();     //Size of the collider of the tile
    private Renderer myRenderer;                    //Renderer for changing the material of the tile (By default the glow material is the same texture layout as the normal material but with a lighter shade)
    private Material myMaterial;                    //Material component attached to the tile

    //Start-up values
    private int xID;            //X coordinate
    private int yID;            //Y coordinate
    public Material mGlow;      //The glowing material    
    public Material mNorm;      //The normal material

    public AudioClip MouseOverClip;     //Audio played when mouse hovers over the tile

	// Use this for initialization
	void Start ()
    {
        //Get physic reference from the game object
        myCollider = (BoxCollider)gameObject.collider;
        // The unscaled collider size is cached so MouseWatcher can shrink the box to 80% while a
        // button or touch is down and restore it exactly on release.
        myColliderSize = myCollider.size;
        // Read from myTransform, which is only assigned in SetReferences or UpdateTileLetter, so
        // one of those must run before Start or this throws.
        mySize = myTransform.localScale;

        // Subscriptions pair with the removals in OnDestroy; without them the static events would
        // keep calling into a destroyed tile.
        EventHandler.StartChest += StartChest;      //Called when the Chest game is about to begin
        EventHandler.StartPostChest += StartPostChest;      //Called when the Chest game is about to end
        EventHandler.GamePaused += GamePaused;      //Called when the game is paused or unpaused
	}

    void OnDestroy()
    {
        EventHandler.StartChest -= StartChest;
        EventHandler.StartPostChest -= StartPostChest;
        EventHandler.GamePaused -= GamePaused;
    }

    //<summary>
    //Called every time the Chest game is about to begin
    //</summary>
    void StartChest()
    {
        bActive = true;
    }

    //<summary>
    //Called every time the Chest game is about to end
    //</summary>
    void StartPostChest()
    {
        bActive = false;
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
        // Disabling the behaviour stops Update and MouseWatcher, and disabling the collider stops
        // OnMouse callbacks, so a paused tile ignores all input.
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
        if (bActive)
        {
            // Runs only between StartChest and StartPostChest, so the collider shrink never
            // happens outside a round.
            MouseWatcher();
        }
	}

    //<summary>
    //Check for mouse events on the tile
    //</summary>
    void MouseWatcher()
    {
        // While the button is held
        if (Input.GetMouseButton(0) || Input.touchCount > 0)
        {
            // While pressed, the hit box is 80% of its size, so a drag must come nearer a tile's
            // centre before OnMouseEnter fires on it.
            myCollider.size = myColliderSize * 0.8f;
        }
        else if (Input.GetMouseButtonUp(0) || Input.touchCount == 0)
        {
            myCollider.size = myColliderSize;
            // Clearing this lets the next hover or drag over the tile report again.
            bMarkedForTouch = false;
        }
    }

    //<summary>
    //Sets references and the position of the tile in the game grid.
    //</summary>
    //<param name="Chest">
    //Reference to the Chest game master script.
    //</param>
    //<param name="x">
    //X position on the game grid.
    //</param>
    //<param name="y">
    //Y position on the game grid.
    //</param>
    public void SetReferences(ChestPlatform Chest, int x, int y)
    {
        // A missing transform means the cached references were never set, so they are filled here
        // because this can be called before Start.
        if (myTransform == null)
        {
            myRenderer = gameObject.renderer;
            myTransform = transform;
        }
        ChestScript = Chest;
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
    //When the tile is clicked on by the mouse.
    //</summary>
    void OnMouseDown()
    {
        // Reported as CLICK; drags entering the tile are reported as DRAG from OnMouseEnter.
        ChestScript.TileClickedOn(xID, yID, "CLICK");
        // Set so OnMouseEnter does not also report a DRAG for the same press.
        bMarkedForTouch = true;
    }

    //<summary>
    //When the mouse hovers over the top of the tile.
    //</summary>
    void OnMouseEnter()
    {
        if(!bActive)
            return;

        // Once the tile has reported this press, re-entering it does nothing until the flag is
        // cleared on exit or release.
        if (bMarkedForTouch)
            return;

        // Glowing tiles and touch input get no hover growth or sound; the drag check below still
        // runs for them.
        if (!bMarked && !MiscValues.IsTouchMode())
        {
            // 1.08 times the standing size; OnMouseExit restores mySize.
            myTransform.localScale = mySize * 1.08f;

            PlaySound(MouseOverClip, 2f, 0.1f);
        }
        // Entering with the button or a finger down counts as dragging across the tile.
        if (Input.GetMouseButton(0) || Input.touchCount > 0)
        {
            ChestScript.TileClickedOn(xID, yID, "DRAG");
            bMarkedForTouch = true;
        }
    }

    //<summary>
    //When the mouse moves off from the top of the tile.
    //</summary>
    void OnMouseExit()
    {
        myTransform.localScale = mySize;
        bMarkedForTouch = false;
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
        // Reapplies the current letter because swapping materials replaces the texture offset.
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
        if (myTransform == null)
        {
            myRenderer = gameObject.renderer;
            myTransform = transform;
        }

        // mGlow and mNorm must share the same sheet layout, since the same offset is applied to
        // whichever is chosen.
        if (bMarked)
        {
            myRenderer.material = mGlow;
        }
        else
        {
            myRenderer.material = mNorm;
        }

        // Reading renderer.material gives the renderer's own material instance, so the offset
        // below changes only this tile.
        myMaterial = renderer.material;
        // The sheet is an 8-wide grid of 0.125 steps, rows at v 0.75, 0.5, 0.25 and 0; for example
        // "k" is column 2 of the second row, giving (0.25, 0.5). Unlisted strings leave the offset
        // unchanged, and a null string throws.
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
    //Play audio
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
        // Volume is the saved setting times the modifier; with a modifier of 2 and a setting of
        // 0.4 it asks for 0.8.
        audio.volume = SaveData.fAudioVolume * fVolumeModifier;
        // Reset first so a call with fPitch 0 does not keep the random pitch of an earlier call.
        audio.pitch = 1;

        if (fPitch != 0)
        {
            // With fPitch 0.1 the pitch is picked between 0.9 and 1.1.
            audio.pitch = Random.Range(1 - fPitch, 1 + fPitch);
        }

        audio.PlayOneShot(Clip);
    }
}
