/*
 * Shows the result panel after a quiz answer, with a prefecture's picture, kanji and kana names, a
 * verdict line and an optional score, and plays the matching sound effect. Each public Set method
 * fills the widgets, stores the callbacks, and then calls showCanvas. Update then grows
 * ZoomContents from zero to full size over showTime. NextClicked or ShowPrefecture starts the
 * shrink and then runs the stored callback. The panel deactivates itself once the scale reaches
 * zero.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class AnswerCanvasController : MonoBehaviour {

    /// <summary>
    /// IDLE is reached both after opening finishes and after closing finishes; Update does nothing
    /// in that state.
    /// </summary>
    private enum STATE {
        OPENING,
	IDLE,
        CLOSING
    }

    /// <summary>
    /// Seconds for a full grow or shrink: each frame adds or subtracts deltaTime / 0.2 of scale, so
    /// at 60 fps (about 0.0167 s) a step is about 0.083 and takes roughly 12 frames.
    /// </summary>
    private const float showTime = 0.2f;

    private const string CORRECT = "正解!";
    private const string INCORRECT = "残念!";

    public Image image;
    public Text nameText;
    public Text nameTextKana;
    public Text correctText;
    public Text scoreText;

    public Button showPrefectureButton;
    public RectTransform ZoomContents;
    /// <summary>
    /// Stored for ShowPrefecture, which passes it to showPrefectureCallback.
    /// </summary>
    private Prefecture correctPrefecture;
    /// <summary>
    /// Assigned only by SetIncorrect, the only path that makes the show-prefecture button visible.
    /// </summary>
    private Action<Prefecture> showPrefectureCallback;
    private Action nextQuestionCallback;
    private STATE currentState;

    // Use this for initialization
    void Start () {
    }
	
	// Update is called once per frame
	void Update () {
		switch(currentState) {
		case STATE.OPENING:
		    updateStateOpening();
		    break;
		case STATE.CLOSING:
		    updateStateClosing();
		    break;
		}
	}

	private void updateStateOpening() {
	    // Reads the current x scale back from the transform, so the animation continues from
	    // wherever showCanvas or the previous frame left it.
	    var currentScale = ZoomContents.localScale.x + Time.deltaTime / showTime;
	    if (currentScale >= 1) {
		currentScale = 1;
		currentState = STATE.IDLE;
	    }
	    ZoomContents.localScale = new Vector3(currentScale, currentScale, 1);
	}

	private void updateStateClosing() {
	    // Math.Max stops a large frame step from producing a negative scale, so the <= 0 test
	    // below always sees exactly zero.
	    var currentScale = Math.Max(ZoomContents.localScale.x - Time.deltaTime / showTime, 0);
	    ZoomContents.localScale = new Vector3(currentScale, currentScale, 1);
	    if (currentScale <= 0) {
		currentState = STATE.IDLE;
		gameObject.SetActive(false);
	    }
	}

    public void SetCorrect(Prefecture prefecture, int score, Action nextQuestionCallback) {
	setPrefecture(prefecture);
	
	AudioController.GetInstance().PlayUiClip(AudioController.CLIP.CORRECT_ANSWER);
	    
	this.correctPrefecture = prefecture;
	showPrefectureButton.gameObject.SetActive(false);
	correctText.text = CORRECT;
	scoreText.text = "+" + score;
	this.nextQuestionCallback = nextQuestionCallback;
	showCanvas();
    }

    public void SetIncorrect(Prefecture correctPrefecture, Prefecture incorrectPrefecture, Action<Prefecture> callback, Action nextQuestionCallback) {

	// The panel shows the prefecture the player picked, while correctPrefecture keeps the right
	// answer for the show-prefecture button.
	setPrefecture(incorrectPrefecture);
	
	AudioController.GetInstance().PlayUiClip(AudioController.CLIP.INCORRECT_ANSWER);	
	
	this.showPrefectureCallback = callback;
	this.correctPrefecture = correctPrefecture;
	showPrefectureButton.gameObject.SetActive(true);
	scoreText.text = string.Empty;
	correctText.text = INCORRECT;
	this.nextQuestionCallback = nextQuestionCallback;
	showCanvas();
    }

    /// <summary>
    /// Unlike SetIncorrect, this fills the picture and names from the correct prefecture and hides
    /// the show-prefecture button.
    /// </summary>
    public void SetIncorrectWhichPrefGame(Prefecture correctPrefecture, Action nextQuestionCallback) {
	this.correctPrefecture = correctPrefecture;

	AudioController.GetInstance().PlayUiClip(AudioController.CLIP.INCORRECT_ANSWER);
	
	showPrefectureButton.gameObject.SetActive(false);
	correctText.text = INCORRECT;
	nameText.text = correctPrefecture.NameKanji;
	nameTextKana.text = correctPrefecture.NameKana;
	image.sprite = correctPrefecture.GetSprite();
	this.nextQuestionCallback = nextQuestionCallback;
	scoreText.text = string.Empty;
	showCanvas();
    }

    private void setPrefecture(Prefecture prefecture) {
	image.sprite = prefecture.GetSprite();
	nameText.text = prefecture.NameKanji;
	nameTextKana.text = prefecture.NameKana;
    }

    private void showCanvas() {
	currentState = STATE.OPENING;
	// Reset to zero before activating so the opening grow always starts from nothing, even if the
	// panel was left part-way through closing.
	ZoomContents.localScale = Vector2.zero;
	gameObject.SetActive(true);
    }

    public void HideCanvas() {
	currentState = STATE.CLOSING;
    }

    public void NextClicked() {
	HideCanvas();
	// The close animation only starts here; the callback runs at once, in the same frame, while
	// the panel is still visible and shrinking.
	nextQuestionCallback();
    }

    public void ShowPrefecture() {
	HideCanvas();
	Debug.Log("ShowPrefecture clicked");
	showPrefectureCallback(correctPrefecture);
    }

}
