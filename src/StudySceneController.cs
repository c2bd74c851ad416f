/*
 * Switches the study scene between a region view and a prefecture view. Awake looks up the nine
 * region objects by name once. The two button handlers then loop over them, calling ResetRegion or
 * HideOverlay on each one's RegionController while showing or hiding PrefectureTextObject.
 */
using UnityEngine;
using UnityEngine.UI;

public class StudySceneController : MonoBehaviour {

    public GameObject PrefectureTextObject;

    private GameObject HokkaidoObject;
    private GameObject TohokuObject;
    private GameObject KantoObject;
    private GameObject ChubuObject;
    private GameObject KinkiObject;
    private GameObject ChugokuObject;
    private GameObject ShikokuObject;
    private GameObject KyushuObject;
    private GameObject OkinawaObject;
    private GameObject[] RegionArray;

    void Awake()
    {
        HokkaidoObject = GameObject.Find("HokkaidoRegion");
        TohokuObject = GameObject.Find("TohokuRegion");
        KantoObject = GameObject.Find("KantoRegion");
        ChubuObject = GameObject.Find("ChubuRegion");
        KinkiObject = GameObject.Find("KinkiRegion");
        ChugokuObject = GameObject.Find("ChugokuRegion");
        ShikokuObject = GameObject.Find("ShikokuRegion");
        KyushuObject = GameObject.Find("KyushuRegion");
        OkinawaObject = GameObject.Find("OkinawaRegion");

        // Both loops visit every entry, so each named object must exist and carry a
        // RegionController. GameObject.Find returns null for a missing or inactive object.
        RegionArray = new GameObject[]
        {
            HokkaidoObject,
            TohokuObject,
            KantoObject,
            ChubuObject,
            KinkiObject,
            ChugokuObject,
            ShikokuObject,
            KyushuObject,
            OkinawaObject
        };
    }
	
	void Start () {
		
	}
	
	void Update () {
		
	}

    public void RegionsButtonClicked()
    {
        showRegions();
    }

    public void PrefecturesButtonClicked()
    {
        hideRegions();

    }

    void hideRegions()
    {
        PrefectureTextObject.SetActive(false);
        foreach (GameObject go in RegionArray)
        {
            RegionController rc = go.GetComponent<RegionController>();
            rc.HideOverlay();
        }
    }

    void showRegions()
    {
        PrefectureTextObject.SetActive(true);
        foreach (GameObject go in RegionArray)
        {
            RegionController rc = go.GetComponent<RegionController>();
            rc.ResetRegion();
        }
    }
}
