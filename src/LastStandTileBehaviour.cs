using UnityEngine;

//<summary>
//Attached to every letter tiles in the Last Stand game. 
//Handles glowing effects, textures and clicking effects on tiles.
//</summary>
public class LastStandTileBehaviour : MonoBehaviour
{
    bool bMarked = false;   //Is tile currently being marked?
    bool bActive = false;   //Is the game currently running?

    Transform myTransform;      //Transform component attached to the tile
    BoxCollider myCollider;     //Collider component attached to the tile
    Vector3 mySize = new Vector3();     //Standing size of the tile

    private string sMyLetter = string.Empty;    //The letter on the tile

    private int iTileNumber;                        //Place in the queue
    private LastStandManager LastStandScript;       //Reference to the game master script
    private bool bAnagramTile = false;      //Is the tile part of the Anagram mini-game?

    private Renderer myRenderer;            //Renderer to update the material
    private Material myMaterial;            //Material component attached to the tile

    public AudioClip MouseOverClip;         //Audio played when the mouse hovers over the tile

	// Use this for initialization
	void Start ()
    {
        // myTransform and myRenderer are also filled lazily in UpdateTileLetterAndType and
        // UpdateTileMaterial, as those can run before Start.
        myTransform = transform;
        mySize = myTransform.localScale;
        myCollider = (BoxCollider)gameObject.collider;

        EventHandler.GamePaused += GamePaused;      //Event called when the game is paused or unpaused.
	}

    void OnDestroy()
    {
        EventHandler.GamePaused -= GamePaused;
    }

    //<summary>
    //Event called when the game is paused or unpaused.
    //</summary>
    //<param name="bPaused">
    //If true, then the game is paused.
    //If false, then the game is unpaused.
    //</param>
    void GamePaused(bool bPaused)
    {
        // Disabling the collider stops click and hover callbacks while paused.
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

    public void ToggleActivation(bool b)
    {
        // Only playing the hover sound checks this flag; clicks and hover growth still happen when
        // inactive.
        bActive = b;
    }
	
	// Update is called once per frame
	void Update ()
    {
	
	}

    //<summary>
    //Links the tile with the game master script.
    //</summary>
    //<param name="LSM">
    //Game master script reference.
    //</param>
    //<param name="iTN">
    //The position of the tile in the queue.
    //</param>
    public void SetAnaReferences(LastStandManager LSM, int iTN)
    {
        LastStandScript = LSM;
        iTileNumber = iTN;
    }

    //<summary>
    //Changes the letter of the tile.
    //</summary>
    //<param name="s">
    //New letter for the tile.
    //</param>
    //<param name="tiletype">
    //The new tiletype for the tile.
    //</param>
    public void UpdateTileLetterAndType(string s, string tiletype)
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
        // Passes the glow state so the manager can tell whether a marked tile was selected.
        LastStandScript.TileSelected(iTileNumber, bMarked);
    }

    //<summary>
    //When the mouse cursor is above the tile
    //</summary>
    void OnMouseEnter()
    {
        // Touch input gets no hover growth or sound.
        if (MiscValues.IsTouchMode())
            return;

        myTransform.localScale = mySize * 1.08f;
        // PlaySound returns early when inactive, so an inactive tile still grows but stays silent.
        PlaySound(MouseOverClip, 2f, 0.1f);
    }

    //<summary>
    //When the mouse cursor moves away from the top of the tile
    //</summary>
    void OnMouseExit()
    {
        myTransform.localScale = mySize;
    }

    //<summary>
    //Switch glow state for the tile
    //</summary>
    //<param name="b">
    //If true, tile is then set to glowing
    //If false, tile is then set to normal
    //</param>
    public void MarkAnaTile(bool b)
    {
        bMarked = b;
        // The material is not swapped here; only the stored state and the letter offset are
        // refreshed.
        UpdateTileMaterial(sMyLetter);
    }

    //<summary>
    //Sets the material of the tile to reflect the letter.
    //</summary>
    //<param name="s">
    //The letter of the tile
    //</param>
    void UpdateTileMaterial(string s)
    {
        if (myRenderer == null)
        {
            myRenderer = gameObject.renderer;
        }
        // Reading material gives this renderer its own instance, so the offset affects only this
        // tile.
        myMaterial = myRenderer.material;
        // Same 8-wide sheet as the other tiles: columns step by 0.125, rows at v 0.75, 0.5, 0.25
        // and 0; "t" gives (0.375, 0.25). Unlisted strings keep the old offset; a null string
        // throws.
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
    //Plays audio.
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

        // Final volume is the saved setting times the modifier; 0.5 times 2 gives 1.
        audio.volume = SaveData.fAudioVolume * fVolumeModifier;
        // Reset so a zero fPitch always plays at normal pitch.
        audio.pitch = 1;

        if (fPitch != 0)
        {
            // With fPitch 0.1 the pitch falls between 0.9 and 1.1.
            audio.pitch = Random.Range(1 - fPitch, 1 + fPitch);
        }

        audio.PlayOneShot(Clip);
    }
}
