using UnityEngine;
using UnityEngine.SceneManagement;

//controls the ui in the main menu
public class MainMenuController : MonoBehaviour {

    //scenes are changed here instead of individually off buttons so
    //if we want to call variables.gamemode() and scenemanager.loadscene anywhere in the scene and
    //it will work. Very convenient if there are many potential buttons

    public QuestionCountController questionCountController;
    public QuitDialogController quitDialogController;
    public MainMenuInfoController mainMenuInfoController;

    string currentScene;
	// Use this for initialization
	void Start () {

	// Capped at 30 fps for the whole app, since this setting is global.
	Application.targetFrameRate = 30;
	AudioController.GetInstance().StopBgm();
	// Both settings default to on when no preference has been stored.
	Variables.BgmOn = PlayerPrefs.GetInt("BGM", 1) == 1;
	Variables.SoundEffectsOn = PlayerPrefs.GetInt("SOUND_EFFECTS", 1) == 1;
    }
	
	// Update is called once per frame
	void Update () {

	//android back button
	if (Input.GetKeyDown(KeyCode.Escape)) {

	    //if we have the info questionare open, close it
	    if (mainMenuInfoController.gameObject.activeInHierarchy) {
		// Closes the topmost open panel first; the quit dialog appears only when nothing else is
		// open.
		mainMenuInfoController.Hide();
	    } else if (questionCountController.gameObject.activeInHierarchy) { //close question count controller if its open
		questionCountController.gameObject.SetActive(false);
	    } else if (quitDialogController.gameObject.activeInHierarchy) {
		quitDialogController.Hide();
	    } else {
		//nothing is open, show quit dialog
		quitDialogController.Show();
	    }
	}
    }

    //callback for question count
    private void questionCountCallback(int numberOfQuestions) {
	// The scene to load was already chosen by the button that opened the question count chooser.
	Variables.MAP_GAME_QUESTION_COUNT = numberOfQuestions;
	Debug.Log("set question count to: " + Variables.MAP_GAME_QUESTION_COUNT);
	//only call scene change after the callback has set the question count
	//basically one-time intiilization
	SceneManager.LoadScene(Variables.GameMode);
    }

    public void OnMapGameClicked() {
	Variables.GameMode = Constants.MAP_GAME_SCENE;
	questionCountController.Init(questionCountCallback);
    }
    //prefecture button clicked, set the scene to prefecture and pass it into the question
    //range chooser argument
    public void OnWhichPrefectureClicked() {
	Variables.GameMode = Constants.WHICH_PREFECTURE_SCENE;
	questionCountController.Init(questionCountCallback);
    }

    public void OnWhichImageClicked() {
	Variables.GameMode = Constants.WHICH_IMAGE_SCENE;
	questionCountController.Init(questionCountCallback);
    }
    //no configuration needed here
    public void OnMyMapClicked() {
	SceneManager.LoadScene(Constants.MY_MAP_SCENE);
    }

}
