using UnityEngine;
using UnityEngine.SceneManagement;

//controls the back button on the top left of scene
//very simple script
public class BackButtonController : MonoBehaviour {

	public void BackButtonClicked() {

	    // Music is stopped before the load, since the audio object survives scene changes.
	    AudioController.GetInstance().StopBgm();
	    //we're going back to main menu so bgm no longer important
	    SceneManager.LoadScene(Constants.MAIN_MENU_SCENE);
	}
}
