/*
 * Shows the player's collected prefectures on the map and opens an info overlay for a tapped
 * prefecture. Awake finds the nine region objects by name and lists them, and Start hides every
 * region sprite and colours each owned prefecture. Update turns a click away from the UI into a
 * world point, finds the region under it and asks that region which prefecture was hit. It then
 * passes that prefecture and its owned flag to the overlay.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class MyMapController : GameScene {

	public GameObject PrefectureTextObject;
	public PrefectureOverlayController prefectureOverlayController;
	public SettingsController settingsController;

	GameObject HokkaidoObject;
	GameObject TohokuObject;
	GameObject KantoObject;
	GameObject ChubuObject;
	GameObject KinkiObject;
	GameObject ChugokuObject;
	GameObject ShikokuObject;
	GameObject KyushuObject;
	GameObject OkinawaObject;

	GameObject[] RegionArray;

	void Awake() {
		HelperScript.LoadPlayerData();
		// Scene objects must be named as the region name followed by "Region", since
		// GameObject.Find returns null for a name it cannot find.
		HokkaidoObject = GameObject.Find ("HokkaidoRegion");
		TohokuObject = GameObject.Find ("TohokuRegion");
		KantoObject = GameObject.Find ("KantoRegion");
		ChubuObject = GameObject.Find ("ChubuRegion");
		KinkiObject = GameObject.Find ("KinkiRegion");
		ChugokuObject = GameObject.Find ("ChugokuRegion");
		ShikokuObject = GameObject.Find ("ShikokuRegion");
		KyushuObject = GameObject.Find ("KyushuRegion");
		OkinawaObject = GameObject.Find ("OkinawaRegion");
		RegionArray = new GameObject[]{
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

	void Start() {
		clearAllPrefectures();
		// Each owned name is looked up and coloured in its region, so MyPrefectures entries must
		// match prefecture names.
		foreach(string prefectureName in Variables.MyPlayerData.MyPrefectures) {
			SetPrefecture(HelperScript.GetPrefectureByName(prefectureName));
		}
	}

	public override void OnBackButtonClicked() {
		if (settingsController.gameObject.activeInHierarchy) {
			settingsController.Hide();
		} else {
			settingsController.Show();
		}
	}


	void clearAllPrefectures() {
		PrefectureTextObject.SetActive(false);
		foreach (GameObject t in RegionArray) {
			Debug.Log("trying to hide overlay of object: " + t.name);
			t.GetComponent<RegionController>().HideOverlay();
		}
	}

	void SetPrefecture(Prefecture pref) {
		// The region object is found by the same naming rule as in Awake, e.g. Region "Kanto"
		// gives "KantoRegion".
		GameObject o = GameObject.Find(pref.Region + "Region");
		Debug.Log("setpref name: " + pref.Name + ", pref.region: " + pref.Region);
		o.GetComponent<RegionController>().SetPrefecture(pref);
		// HighlightPrefecture recolours the child that SetPrefecture has just coloured and enables
		// its highlight.
		o.GetComponent<RegionController>().HighlightPrefecture(pref, 
			HelperScript.GetNextColor());
	}
	
	// Update is called once per frame
	void Update () {
		base.Update();

		Vector3 touchPos = Vector3.zero;
		if (Input.GetMouseButtonDown(0) && !EventSystem.current.IsPointerOverGameObject() &&
			!isUiTouch()) {
			touchPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		}
		// No click this frame, or the click was over the UI, so there is nothing to do.
		if (touchPos == Vector3.zero) {
			return;
		}

		GameObject clickedRegionObject = null;
		// With overlapping colliders the last one in array order wins.
		foreach (GameObject o in RegionArray) {
			if (o.GetComponent<RegionController>().Overlaps(touchPos)) {
				Debug.Log("You clicked on: " + o.name);
				AudioController.GetInstance().PlayUiClip(AudioController.CLIP.BUTTON_CLICK);
				clickedRegionObject = o;
			}
		}
		if (clickedRegionObject == null) {
			return;
		}	

		Prefecture touchedPrefecture = clickedRegionObject.GetComponent<RegionController>().
			PrefectureClicked(touchPos);
		// A click inside a region but on no prefecture opens nothing.
		if (touchedPrefecture != null) {
			prefectureOverlayController.InitPrefecture(touchedPrefecture,
				HelperScript.PrefectureOwned(touchedPrefecture));
		}
	}
}
