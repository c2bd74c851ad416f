/*
 * Stores the chosen question count globally, where the map quiz reads it, then loads the scene
 * named by Variables.GameMode; return goes to the main menu.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class QuestionCountSceneController : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}

	public void QuestionCountClicked(int value) {
		Variables.MAP_GAME_QUESTION_COUNT = value;
		Debug.Log("question count clicked with value: " + value);
		SceneManager.LoadScene(Variables.GameMode);
	}

	public void ReturnClicked() {
		SceneManager.LoadScene(Constants.MAIN_MENU_SCENE);
	}

}
