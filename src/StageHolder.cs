/*
 * Instantiates the stage tiles and backgrounds set in the inspector and returns them as lists.
 * Setup caches this object's transform, then uses a type string to choose whether to build the
 * start tile, the connector tiles or the special tiles. Each builder parents its instances under
 * this object and records width, rise, background offset and marker transforms in StageData.
 * SetupBackgrounds builds the background set the same way and relies on Setup having cached the
 * transform first. Apart from the start tile, every instance is created at (0, -1000, 0) and is
 * not moved again here.
 */
using UnityEngine;
using System.Collections.Generic;

public class StageHolder : MonoBehaviour 
{
    /// <summary>
    /// Cached by Setup and used as the parent for every instance; it stays null until Setup has run
    /// once.
    /// </summary>
    private Transform myTransform;

    public GameObject StartPrefab; // The very first tile seen.
    
    public GameObject Connector01Prefab; // The tile that connects stages together.
    /// <summary>
    /// Copied into StageData.Width and Rise for the matching connector; the values come from the
    /// inspector rather than from measuring the prefab.
    /// </summary>
    public int Connector01Width;
    public int Connector01Height;

    public GameObject Connector02Prefab; // Additional connector tile.
    public int Connector02Width;
    public int Connector02Height;

    public GameObject Connector03Prefab;
    public int Connector03Width;
    public int Connector03Height;

    public GameObject Connector04Prefab;
    public int Connector04Width;
    public int Connector04Height;

    public GameObject Special01Prefab; // The special tile that contains a special encounter.
    /// <summary>
    /// Stored as the special stage's fBGOffset. fSpecial01BGOffset is also used as the vertical
    /// offset of the start tile's background.
    /// </summary>
    public float fSpecial01BGOffset;

    public GameObject Special02Prefab;
    public float fSpecial02BGOffset;

    public GameObject Special03Prefab;
    public float fSpecial03BGOffset;

    public GameObject Special04Prefab;
    public float fSpecial04BGOffset;

    public GameObject Background01;// A collection of backgrounds to spawn on an encounter.
    public GameObject Background02;
    public GameObject Background03;
    public GameObject Background04;

    /// <summary>
    /// Reused by every call of the matching builder; each call overwrites its fields with the
    /// newest instance before adding it to the returned list.
    /// </summary>
    private StageData StartStage;

    private StageData Connector01Stage;
    private StageData Connector02Stage;
    private StageData Connector03Stage;
    private StageData Connector04Stage;
    private StageData Special01Stage;
    private StageData Special02Stage;
    private StageData Special03Stage;
    private StageData Special04Stage;

    /// <summary>
    /// Valid type strings are the exact, case-sensitive "Start", "Connectors" and "Special". Any
    /// other string logs an error and returns null, so callers must check for null.
    /// </summary>
    public List<StageData> Setup(string s)
    {
        // The transform is cached here so that every builder, and SetupBackgrounds afterwards, can
        // parent instances under this object.
        if (myTransform == null)
        {
            myTransform = transform;
        }
        switch (s)
        {
            case "Start":
                return SetupStart();
            case "Connectors":
                return SetupConnectors();
            case "Special":
                return SetupSpecial();
            default:
                Debug.Log("ERROR : Unknown Stage Type " + s);
                return null;
        }
    }

    private List<StageData> SetupStart()
    {
        List<StageData> toReturnList = new List<StageData>();
        // The start tile is placed at x = -12, and its width is fixed at 32 whatever the prefab's
        // size.
        StartStage.Stage = (GameObject)Instantiate(StartPrefab, new Vector3(-12, 0, 0), Quaternion.identity);
        StartStage.StageTransform = StartStage.Stage.transform;
        StartStage.StageTransform.parent = myTransform;
        StartStage.Width = 32;
        StartStage.sType = "Start";

        // Background01 becomes a child of the start tile, offset vertically by fSpecial01BGOffset
        // and set to z = 6 in local space. It is not added to the returned list.
        GameObject BackgroundObject = (GameObject)Instantiate(Background01, new Vector3(-12, 0, 0), Quaternion.identity);
        Transform BackgroundTransform = BackgroundObject.transform;
        BackgroundTransform.parent = StartStage.StageTransform;
        BackgroundTransform.localPosition = new Vector3(0, fSpecial01BGOffset, 6);

        toReturnList.Add(StartStage);

        return toReturnList;
    }

    private List<StageData> SetupConnectors()
    {
        List<StageData> toReturnList = new List<StageData>();

        // A slot with no prefab is skipped, so the list holds 0 to 4 connectors in slot order 01
        // to 04, and list indices need not match slot numbers: with only slots 01 and 03 set,
        // Connector03 is at index 1.
        if (Connector01Prefab != null)
        {
            // Instances start at y = -1000 and keep that position in this class.
            Connector01Stage.Stage = (GameObject)Instantiate(Connector01Prefab, new Vector3(0, -1000, 0), Quaternion.identity);
            Connector01Stage.StageTransform = Connector01Stage.Stage.transform;
            Connector01Stage.StageTransform.parent = myTransform;
            Connector01Stage.Width = Connector01Width;
            // Rise comes from the inspector height for this slot.
            Connector01Stage.Rise = Connector01Height;
            Connector01Stage.sType = "Connector";
            toReturnList.Add(Connector01Stage);
        }

        if (Connector02Prefab != null)
        {
            Connector02Stage.Stage = (GameObject)Instantiate(Connector02Prefab, new Vector3(0, -1000, 0), Quaternion.identity);
            Connector02Stage.StageTransform = Connector02Stage.Stage.transform;
            Connector02Stage.StageTransform.parent = myTransform;
            Connector02Stage.Width = Connector02Width;
            Connector02Stage.Rise = Connector02Height;
            Connector02Stage.sType = "Connector";
            toReturnList.Add(Connector02Stage);
        }

        if(Connector03Prefab != null)
        {
            Connector03Stage.Stage = (GameObject)Instantiate(Connector03Prefab, new Vector3(0, -1000, 0), Quaternion.identity);
            Connector03Stage.StageTransform = Connector03Stage.Stage.transform;
            Connector03Stage.StageTransform.parent = myTransform;
            Connector03Stage.Width = Connector03Width;
            Connector03Stage.Rise = Connector03Height;
            Connector03Stage.sType = "Connector";
            toReturnList.Add(Connector03Stage);
        }

        if(Connector04Prefab != null)
        {
            Connector04Stage.Stage = (GameObject)Instantiate(Connector04Prefab, new Vector3(0, -1000, 0), Quaternion.identity);
            Connector04Stage.StageTransform = Connector04Stage.Stage.transform;
            Connector04Stage.StageTransform.parent = myTransform;
            Connector04Stage.Width = Connector04Width;
            Connector04Stage.Rise = Connector04Height;
            Connector04Stage.sType = "Connector";
            toReturnList.Add(Connector04Stage);
        }

        return toReturnList;
    }

    private List<StageData> SetupSpecial()
    {
        List<StageData> toReturnList = new List<StageData>();

        // As with connectors, empty slots are skipped and the list keeps slot order.
        if (Special01Prefab != null)
        {
            Special01Stage.Stage = (GameObject)Instantiate(Special01Prefab, new Vector3(0, -1000, 0), Quaternion.identity);
            Special01Stage.StageTransform = Special01Stage.Stage.transform;
            Special01Stage.StageTransform.parent = myTransform;
            // Every special tile gets width 32, the same as the start tile.
            Special01Stage.Width = 32;
            Special01Stage.fBGOffset = fSpecial01BGOffset;
            Special01Stage.sType = "Special";
            // The prefab must have children named "LandMark" and "TileMarker"; otherwise FindChild
            // returns null and reading .gameObject then throws.
            Special01Stage.LandMarkTransform = Special01Stage.StageTransform.FindChild("LandMark").gameObject.transform;
            Special01Stage.TileMarkerTransform = Special01Stage.StageTransform.FindChild("TileMarker").gameObject.transform;
            toReturnList.Add(Special01Stage);
        }

        if(Special02Prefab != null)
        {
            Special02Stage.Stage = (GameObject)Instantiate(Special02Prefab, new Vector3(0, -1000, 0), Quaternion.identity);
            Special02Stage.StageTransform = Special02Stage.Stage.transform;
            Special02Stage.StageTransform.parent = myTransform;
            Special02Stage.Width = 32;
            Special02Stage.fBGOffset = fSpecial02BGOffset;
            Special02Stage.sType = "Special";
            Special02Stage.LandMarkTransform = Special02Stage.StageTransform.FindChild("LandMark").gameObject.transform;
            Special02Stage.TileMarkerTransform = Special02Stage.StageTransform.FindChild("TileMarker").gameObject.transform;
            toReturnList.Add(Special02Stage);
        }

        if(Special03Prefab != null)
        {
            Special03Stage.Stage = (GameObject)Instantiate(Special03Prefab, new Vector3(0, -1000, 0), Quaternion.identity);
            Special03Stage.StageTransform = Special03Stage.Stage.transform;
            Special03Stage.StageTransform.parent = myTransform;
            Special03Stage.Width = 32;
            Special03Stage.fBGOffset = fSpecial03BGOffset;
            Special03Stage.sType = "Special";
            Special03Stage.LandMarkTransform = Special03Stage.StageTransform.FindChild("LandMark").gameObject.transform;
            Special03Stage.TileMarkerTransform = Special03Stage.StageTransform.FindChild("TileMarker").gameObject.transform;
            toReturnList.Add(Special03Stage);
        }

        if(Special04Prefab != null)
        {
            Special04Stage.Stage = (GameObject)Instantiate(Special04Prefab, new Vector3(0, -1000, 0), Quaternion.identity);
            Special04Stage.StageTransform = Special04Stage.Stage.transform;
            Special04Stage.StageTransform.parent = myTransform;
            Special04Stage.Width = 32;
            Special04Stage.fBGOffset = fSpecial04BGOffset;
            Special04Stage.sType = "Special";
            Special04Stage.LandMarkTransform = Special04Stage.StageTransform.FindChild("LandMark").gameObject.transform;
            Special04Stage.TileMarkerTransform = Special04Stage.StageTransform.FindChild("TileMarker").gameObject.transform;
            toReturnList.Add(Special04Stage);
        }
        return toReturnList;
    }

    /// <summary>
    /// Instantiates each assigned background, parents it under this object and returns the
    /// transforms in slot order 01 to 04, skipping empty slots. Call Setup first: myTransform is
    /// null until then, and the backgrounds would stay at the scene root.
    /// </summary>
    public List<Transform> SetupBackgrounds()
    {
        List<Transform> toReturnList = new List<Transform>();

        if (Background01 != null)
        {
            // Background01 is instantiated again here, separately from the copy attached to the
            // start tile.
            GameObject BackgroundObject = (GameObject)Instantiate(Background01, new Vector3(0, -1000, 0), Quaternion.identity);
            Transform BackgroundTransform = BackgroundObject.transform;
            BackgroundTransform.parent = myTransform;
            toReturnList.Add(BackgroundTransform);
        }

        if(Background02 != null)
        {
            GameObject BackgroundObject = (GameObject)Instantiate(Background02, new Vector3(0, -1000, 0), Quaternion.identity);
            Transform BackgroundTransform = BackgroundObject.transform;
            BackgroundTransform.parent = myTransform;
            toReturnList.Add(BackgroundTransform);
        }

        if(Background03 != null)
        {
            GameObject BackgroundObject = (GameObject)Instantiate(Background03, new Vector3(0, -1000, 0), Quaternion.identity);
            Transform BackgroundTransform = BackgroundObject.transform;
            BackgroundTransform.parent = myTransform;
            toReturnList.Add(BackgroundTransform);
        }

        if(Background04 != null)
        {
            GameObject BackgroundObject = (GameObject)Instantiate(Background04, new Vector3(0, -1000, 0), Quaternion.identity);
            Transform BackgroundTransform = BackgroundObject.transform;
            BackgroundTransform.parent = myTransform;
            toReturnList.Add(BackgroundTransform);
        }
        return toReturnList;
    }
}
