/*
 * Runs a map quiz where each round names a prefecture, the player taps a region to zoom in, then
 * taps a prefecture, and the tap is scored. Awake loads player data and fills RegionArray, and
 * Start shows the first question. Update turns a click into a world point and routes it by
 * currentState: onTouchOverallMap zooms into a region and onTouchRegionMap judges the answer. The
 * answer canvas then calls back into OnNextClicked or, after a miss, into
 * ShowOnePrefectureCallback and later ContinueButtonClicked. When the question count runs out,
 * setNextQuestion fills the score canvas and adds the round's points to the player's experience.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class MapSceneController : GameScene {

	public MapCameraController MapCameraScript;
	public GameObject ZoomOutButton;
	public Text QuestionText;
	public Text StaticQuestionText;
	public Text CurrentScoreText;
	public Text IncorrectText;
	public GameObject ContinueButton;
	public AnswerCanvasController answerCanvasController;
	public GameObject ScoreCanvasObject;
	public GameObject PrefectureTextObject;
	public SettingsController settingsController;

	public GameObject HokkaidoObject;
	public GameObject TohokuObject;
	public GameObject KantoObject;
	public GameObject ChubuObject;
	public GameObject KinkiObject;
	public GameObject ChugokuObject;
	public GameObject ShikokuObject;
	public GameObject KyushuObject;
	public GameObject OkinawaObject;

	public GameObject[] RegionArray;

	/// <summary>
	/// OVERALL_MAP and REGION_MAP are the only states in which Update reacts to clicks; SHOW_REGION
	/// is entered while a missed answer is being shown.
	/// </summary>
	public enum STATE {OVERALL_MAP, REGION_MAP, CORRECT_ANSWER, INCORRECT_ANSWER, SHOW_REGION}
	private STATE	currentState;
	Text			QuestionTextKana;
	GameObject 		clickedRegionObject;
	/// <summary>
	/// Pool of prefectures not yet asked; each question removes its pick, and an empty pool is
	/// refilled from a fresh copy of the full list, so no prefecture repeats until all were asked.
	/// </summary>
	List<Prefecture> prefectures;
	Prefecture		answer;


	int questionsRemaining;
	int currentScore;
	int correctCounter;
	int incorrectCounter;
	/// <summary>
	/// Number of correct answers in a row, capped at 3, which raises the points given for each
	/// correct answer.
	/// </summary>
	int streakCounter;

	void Awake() {
		HelperScript.LoadPlayerData();
		// Array order decides which region wins when colliders overlap, because onTouchOverallMap
		// takes the first match.
		RegionArray = new GameObject[] {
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
		initVariables();	
	}

	// Use this for initialization
	void Start () {
		AudioController.GetInstance().PlayBgm();
		QuestionTextKana = GameObject.Find ("QuestionTextKana").GetComponent<Text>();
		CurrentScoreText.text = 0.ToString();
		setNextQuestion();
	}

	void initVariables() {
		currentState = STATE.OVERALL_MAP;
		// MAP_GAME_QUESTION_COUNT is written by the question count screen before this scene is
		// loaded.
		questionsRemaining = Variables.MAP_GAME_QUESTION_COUNT;
		currentScore = 0;
		correctCounter = 0;
		incorrectCounter = 0;
		streakCounter = 0;
	}

	void setNextQuestion() {
		// Decrements before testing, so a count of N asks N questions: with N = 10, calls 1 to 10
		// each pick a question and call 11 reaches -1 and shows the results.
		if ((questionsRemaining -= 1) < 0) {
			//game is over, show results
			PlayerData data = Variables.MyPlayerData;
			// LEVEL_EXP gives the experience needed at the player's current level, and both bar
			// positions below are fractions of it.
			int max_exp = Constants.LEVEL_EXP[data.MyLevel];
			Debug.Log("GameFinished. CurrentExp: " + data.CurrentExp +
				", max_exp: " + max_exp + ", currentScore: " + currentScore);

			ScoreCanvasController score = ScoreCanvasObject.GetComponent<ScoreCanvasController>();
			// The bar starts at the experience held before this round and fills toward that plus
			// this round's points; CurrentExp 100, max_exp 400 and score 240 give 0.25 and 0.85.
			score.SetPrefecture(HelperScript.GetPrefectureByName(data.CurrentPrefecture),
			                    (1.0f * data.CurrentExp) / max_exp,
			                    Mathf.Min((data.CurrentExp + currentScore) / (1.0f * max_exp)));
			score.CorrectCount = correctCounter;
			score.IncorrectCount = incorrectCounter;
			score.TotalPoints = currentScore;

			// Init reads the prefecture, positions and counts set above, so it has to come after
			// them.
			score.Init();

			// Experience is added only after the bar positions were computed from the old
			// CurrentExp.
			HelperScript.AddExp(currentScore);
		} else {
			if (prefectures == null || prefectures.Count <= 0 ) { 
				prefectures = Constants.GetPrefectureListDeepCopy();
			}
			// Integer Random.Range excludes the upper bound, so the index always falls inside the
			// non-empty pool.
			int randomIndex = Random.Range(0, prefectures.Count);
			answer = prefectures[randomIndex];
			prefectures.RemoveAt(randomIndex);

			QuestionText.text = answer.NameKanji;
			QuestionTextKana.text = answer.NameKana;
			StaticQuestionText.text = "はどこ？";
		}
	}

	/// <summary>
	/// Toggles the settings panel: hides it when it is active in the hierarchy and shows it
	/// otherwise.
	/// </summary>
	public override void OnBackButtonClicked() {
		if (settingsController.gameObject.activeInHierarchy) {
			settingsController.Hide();
		}
		else {
			settingsController.Show();
		}
	}

	/// <summary>
	/// Returns the camera, the buttons and every region to the overall view and sets OVERALL_MAP,
	/// so the next click starts again with choosing a region.
	/// </summary>
	public void ResetMap() {
		Camera.main.GetComponent<MapCameraController>().ResetCamera();
		currentState = STATE.OVERALL_MAP;
		ZoomOutButton.SetActive(false);
		PrefectureTextObject.SetActive(true);
		foreach(GameObject o in RegionArray) {
			o.GetComponent<RegionController>().ResetRegion();
		}
	}
	
	// Update is called once per frame
	void Update () {
		base.Update();
		// Vector3.zero serves as the no-click marker; it is replaced only when the mouse button
		// went down this frame away from any UI.
		Vector3 touchPos = Vector3.zero;
		if (Input.GetMouseButtonDown(0) && !EventSystem.current.IsPointerOverGameObject() &&
			!isUiTouch()) {
			touchPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		}
		if (touchPos != Vector3.zero) {
			switch(currentState) {
			case STATE.OVERALL_MAP:
				onTouchOverallMap(touchPos);
				break;
			case STATE.REGION_MAP:
				onTouchRegionMap(touchPos);
				break;
			}
		}
	}

	/// <summary>
	/// Zooms into the first region in RegionArray whose collider contains the point; a click
	/// outside every region leaves the state at OVERALL_MAP.
	/// </summary>
	private void onTouchOverallMap(Vector3 touchPos) {
		clickedRegionObject = null;
		foreach (GameObject o in RegionArray) {
			if (o.GetComponent<RegionController>().Overlaps(touchPos)) {
				Region region = HelperScript.GetRegionByName(o.name);
				AudioController.GetInstance().PlayUiClip(AudioController.CLIP.ZOOM);
				MapCameraScript.ZoomTo(region);
				o.GetComponent<RegionController>().RegionClicked();
				clickedRegionObject = o;
				PrefectureTextObject.SetActive(false);
				break;
			}
		}
		if (clickedRegionObject != null) {
			foreach(GameObject o2 in RegionArray) {
				// The picked region is marked clicked and all others unclicked, which disables the
				// picked region's collider, hides its sprite and colours its prefectures.
				o2.GetComponent<RegionController>().SetClicked(clickedRegionObject == o2);
			}

			ZoomOutButton.SetActive(true);
			currentState = STATE.REGION_MAP;
		}
	}

	private void onTouchRegionMap(Vector3 touchPos) {
		// REGION_MAP is only set after a region was picked, so a null here means the state and the
		// picked region are out of step.
		if (clickedRegionObject == null) {
			throw new UnityException("CURRENT STATE IS REGION_MAP AND clickedRegionObject is null!");
		}

		Prefecture touchedPrefecture = clickedRegionObject.GetComponent<RegionController>().
			PrefectureClicked(touchPos);
		if (touchedPrefecture != null) {
			ZoomOutButton.SetActive(false);	
			// Prefectures are matched by Name. With the capped streak, correct answers in a row
			// earn 80, then 110, then 140 for every further one.
			if (touchedPrefecture.Name == answer.Name) {
				streakCounter = Mathf.Min(streakCounter + 1, 3);
				currentScore += 50 + streakCounter * 30;
				correctCounter += 1;
				answerCanvasController.SetCorrect(touchedPrefecture, 
					50 + streakCounter * 30,
					this.OnNextClicked);
			} else {
				streakCounter = 0;
				// The canvas gets the correct prefecture, the tapped one, a callback that
				// highlights the correct one, and the next-question callback.
				answerCanvasController.SetIncorrect(
					HelperScript.GetPrefectureByName(answer.Name),
					touchedPrefecture,
					ShowOnePrefectureCallback, //highlight correct prefecture
					this.OnNextClicked);
				incorrectCounter += 1;			
			}
			CurrentScoreText.text = currentScore.ToString();
			// The map goes back to the overall view straight away, while the answer canvas is
			// still showing.
			ResetMap();
		} else {
			// A touch that hits no prefecture but lies inside another region's collider switches
			// the zoom to that region and stays in REGION_MAP.
			foreach (GameObject o in RegionArray) {
				if (o.GetComponent<RegionController>().Overlaps(touchPos)) {
					AudioController.GetInstance().PlayUiClip(AudioController.CLIP.ZOOM);
					MapCameraScript.ZoomTo(HelperScript.GetRegionByName(o.name));
					o.GetComponent<RegionController>().RegionClicked();
					clickedRegionObject = o;
					foreach(GameObject o2 in RegionArray) {
						o2.GetComponent<RegionController>().
							SetClicked(clickedRegionObject == o2);
					}
					break;
				}
			}
		}
	}

	/// <summary>
	/// Shows where the missed prefecture is; SHOW_REGION keeps Update from handling map clicks
	/// until ContinueButtonClicked.
	/// </summary>
	private void ShowOnePrefectureCallback(Prefecture prefecture) {
		currentState = STATE.SHOW_REGION;
		QuestionText.text = prefecture.NameKanji;
		QuestionTextKana.text = prefecture.NameKana;
		StaticQuestionText.text = "はここ";
		ContinueButton.SetActive(true);

		foreach(GameObject o in RegionArray) {
			// Every region gets the prefecture: each one turns its own sprite transparent and its
			// children white, and only the region holding a child with that name colours and
			// highlights it.
			o.GetComponent<RegionController>().SetOnlyPrefecture(prefecture);
			o.GetComponent<RegionController>().HighlightPrefecture(prefecture, new Color(1.0f,0f,0f));
		}
		PrefectureTextObject.SetActive(false);
	}

	public void OnNextClicked() {
		setNextQuestion();
	}

	/// <summary>
	/// Leaves the missed-answer view by hiding the continue button, resetting the map and asking
	/// the next question, or showing results if none remain.
	/// </summary>
	public void ContinueButtonClicked() {
		ContinueButton.SetActive(false);
		currentState = STATE.OVERALL_MAP;
		ResetMap();
		setNextQuestion();
	}

	/// <summary>
	/// Stops the music before loading the main menu scene.
	/// </summary>
	public void OnEndGameClicked() {
		AudioController.GetInstance().StopBgm();
		SceneManager.LoadScene(Constants.MAIN_MENU_SCENE);
	}
}
