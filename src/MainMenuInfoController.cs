/*
 * Drives the main-menu info panel's zoom in and out. Show sets the panel's scale to zero, turns on
 * RaycastBlocker to catch touches behind it, and starts OPENING. Update then grows the scale to 1
 * over SHOW_TIME and settles in WAIT. ResumeClicked or Hide turns the blocker off and shrinks the
 * panel until it deactivates itself.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

//controls the info screen which pops up on initial screen
public class MainMenuInfoController : MonoBehaviour {

    public enum STATE {
	OPENING,
	CLOSING,
	WAIT
    }

    /// <summary>
    /// Seconds per full grow or shrink; each frame changes scale by deltaTime / 0.2.
    /// </summary>
    private const float SHOW_TIME = 0.2f;

    public Transform ZoomContents;
    public GameObject RaycastBlocker;

    //start off in wait mode so it doesn't do the close tween
    private STATE currentState = STATE.WAIT;

    private void Update() {
	switch (currentState) {
	case STATE.OPENING:
	    updateOpening();
	    break;
	case STATE.CLOSING:
	    updateClosing();
	break;
	//default state, don't do anything
	}
    }

	private void updateOpening() {
	var currentScale = ZoomContents.localScale.x + Time.deltaTime / SHOW_TIME;
	if (currentScale >= 1) {
	    currentScale = 1;
	    currentState = STATE.WAIT;
	}

	ZoomContents.localScale = new Vector3(currentScale, currentScale, 1);
    }

    private void updateClosing() {
	var currentScale = ZoomContents.localScale.x - Time.deltaTime / SHOW_TIME;
	// The state stays CLOSING after deactivation; an inactive object gets no Update, and the next
	// Show replaces the state.
	if (currentScale <= 0) {
	    currentScale = 0;
	    gameObject.SetActive(false);
	}

	ZoomContents.localScale = new Vector3(currentScale, currentScale, 1);

    }
    
    public void ResumeClicked() {
	RaycastBlocker.SetActive(false);
	currentState = STATE.CLOSING;
    }
    
    public void QuitClicked() {
	AudioController.GetInstance().StopBgm();
	SceneManager.LoadScene(Constants.MAIN_MENU_SCENE);
    }

    public void Show() {
	// Ignores repeat Show calls during opening, so the grow is not restarted from zero.
	if (currentState == STATE.OPENING) {
	    return;
	}
	RaycastBlocker.SetActive(true);
	ZoomContents.localScale = Vector2.zero;
	currentState = STATE.OPENING;
	gameObject.SetActive(true);
    }
    
    public void Hide() {
	RaycastBlocker.SetActive(false);
	currentState = STATE.CLOSING;
    }
   
}
