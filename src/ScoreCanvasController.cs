/*
 * Animates the end-of-game score panel. Init is called after SetPrefecture and the three counts;
 * it zooms the panel in, then fills the prefecture image from startPos to endPos, and if the fill
 * reaches 1 it flips in an unlocked message. Update runs one step per frame for the current state,
 * and WAIT, END and CLOSING do nothing. The finish button stops the music and loads the main menu.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ScoreCanvasController : MonoBehaviour {

	private const float SHOW_TIME = 0.2f; //time it takes to zoom in/out
	private const float FILL_SPEED = 2.5f;
	private const float CONGRATS_SPEED = 1.5f;

	public enum STATE {OPENING, CLOSING, WAIT, FILL_PREFECTURE, SHOW_CONGRATS, END }
	private STATE currentState = STATE.WAIT;

	public Transform ZoomContents;
	public Text NumberCorrectText;
	public Text NumberIncorrectText;
	public Text TotalPointsText;
	public Image PrefectureBackgroundImage;
	public Image PrefectureImage;
	/// <summary>
	/// -1 marks a count that was not set before Init.
	/// </summary>
	public int CorrectCount = -1;
	public int IncorrectCount = -1;
	public int TotalPoints = -1;
	public GameObject UnlockedTextObject;
	public Button FinishButton;

	private Prefecture prefecture;
	private float startPos;
	private float endPos;
	Vector3 unlockedTextScale;

	// Use this for initialization
	void Start () {
		FinishButton.onClick.AddListener(FinishClicked);
	}

	/// <summary>
	/// startPos and endPos are fill fractions, and an endPos of 1 or more leads to the unlocked
	/// message.
	/// </summary>
	public void SetPrefecture(Prefecture prefecture, float startPos, float endPos) {
		Debug.Log("SetPrefecture() called with prefecture: " + prefecture.Name + 
			", startPos: " + startPos + ", endPos: " + endPos);
		this.prefecture = prefecture;
		PrefectureBackgroundImage.sprite = prefecture.GetSprite();
		PrefectureImage.sprite = prefecture.GetSprite();
		this.startPos = startPos;
		this.endPos = endPos;
	}

	public void Init() {
		NumberCorrectText.text = CorrectCount.ToString();
		NumberIncorrectText.text = IncorrectCount.ToString();
		TotalPointsText.text = TotalPoints.ToString();
		PrefectureImage.fillAmount = startPos;
		ZoomContents.localScale = Vector2.zero;
		gameObject.SetActive(true);
		// An x of -1 shows the message mirrored, and updateShowCongrats grows it back to 1.
		unlockedTextScale = new Vector3(-1f, 1f, 1f);
		UnlockedTextObject.SetActive(false);
		UnlockedTextObject.GetComponent<RectTransform>().localScale = unlockedTextScale;
		currentState = STATE.OPENING;
	}

	void Update() {
		switch (currentState) {
		case STATE.OPENING:
			updateOpening();
			break;
		case STATE.FILL_PREFECTURE:
			updateFillPrefecture();
			break;
		case STATE.SHOW_CONGRATS:
			updateShowCongrats();
			break;
		}
	}

	void updateOpening() {
		float value = ZoomContents.localScale.x + (Time.deltaTime / SHOW_TIME);
		if (value >= 1.0f) {
			value = 1.0f;
			currentState = STATE.FILL_PREFECTURE;
		}
		ZoomContents.localScale = new Vector3(value, value, 1);
	}

	void updateFillPrefecture() {
		// FILL_SPEED divides deltaTime, so a full 0-to-1 fill takes 2.5 s and filling from 0.25 to
		// 0.85 takes 1.5 s.
		PrefectureImage.fillAmount += Time.deltaTime / FILL_SPEED;
		// fillAmount cannot go above 1, so the stop test is capped at 1 and the exact endPos is
		// assigned afterward.
		if (PrefectureImage.fillAmount >= System.Math.Min(endPos, 1.0f)) {
			PrefectureImage.fillAmount = endPos;
			if (endPos >= 1.0f) {
				Debug.Log("state = STATE.SHOW_GRATS");
				AudioController.GetInstance().PlayUiClip(AudioController.CLIP.MAP_UNLOCKED);
				currentState = STATE.SHOW_CONGRATS;
			}
			else {
				currentState = STATE.END;
				Debug.Log("state = STATE.END");
			}
		}
	}

	void FinishClicked() {
		AudioController.GetInstance().StopBgm();
		SceneManager.LoadScene(Constants.MAIN_MENU_SCENE);
	}

	void updateShowCongrats() {
		// The first frame in this state only sets the text and shows it; scaling starts on the
		// next frame.
		if (!UnlockedTextObject.activeSelf) {
			UnlockedTextObject.GetComponent<Text>().text = prefecture.NameKanji + "をゲット！";
			UnlockedTextObject.SetActive(true);
		} else {
			unlockedTextScale = new Vector3(
				unlockedTextScale.x + (Time.deltaTime * CONGRATS_SPEED), 1.0f, 1.0f);
			if (unlockedTextScale.x >= 1.0f) {
				unlockedTextScale.x = 1.0f;
				currentState = STATE.END;
			}
			UnlockedTextObject.GetComponent<RectTransform>().localScale = unlockedTextScale;
		}
	}

}
