/*
 * Quit dialog that zooms its contents in on Show and out on Hide or resume. Update drives this
 * frame by frame through a small state machine, and a raycast blocker stays active while the
 * dialog is open.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class QuitDialogController : MonoBehaviour {

	private const float SHOW_TIME = 0.2f; //time it takes to zoom in/out

	public enum STATE {INIT, OPENING, CLOSING, WAIT};
	public Transform ZoomContents;
	public GameObject RaycastBlocker;
	private STATE currentState;
	
	// Update is called once per frame
	void Update () {
		switch (currentState) {
		case STATE.OPENING:
			updateOpening();
			break;
		case STATE.CLOSING:
			updateClosing();
			break;
		}
	}

	void updateOpening() {
		// Scale grows by deltaTime / SHOW_TIME, so 0 to 1 takes 0.2 s; at 60 fps that is about
		// 0.083 per frame, roughly 12 frames.
		float value = ZoomContents.localScale.x + (Time.deltaTime / SHOW_TIME);
		if (value >= 1) {
			value = 1;
			currentState = STATE.WAIT;
		}
		ZoomContents.localScale = new Vector3(value, value, 1);
	}

	void updateClosing() {
		float value = ZoomContents.localScale.x - (Time.deltaTime / SHOW_TIME);
		if (value <= 0) {
			value = 0;
			// The object is deactivated at zero scale with the state left at CLOSING, so a later
			// Show can open it again.
			gameObject.SetActive(false);
		}
		ZoomContents.localScale = new Vector3(value, value, 1);
	}

	public void ResumeClicked() {
		RaycastBlocker.SetActive(false);
		currentState = STATE.CLOSING;
	}
	
	public void QuitClicked() {
		Application.Quit();
	}

	public void Show() {
		// A repeated Show while opening or open is ignored; from INIT or CLOSING the dialog
		// restarts at zero scale.
		if (currentState == STATE.OPENING || currentState == STATE.WAIT) {
			return;
		}

		currentState = STATE.OPENING;
		RaycastBlocker.SetActive(true);
		ZoomContents.localScale = Vector2.zero;
		gameObject.SetActive(true);
	}

	public void Hide() {
		RaycastBlocker.SetActive(false);
		currentState = STATE.CLOSING;
	}

}
