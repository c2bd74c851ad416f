/*
 * Shows a prefecture detail popup. InitPrefecture fills the texts and image, sets the zoom to zero
 * and activates the object; Update then grows the contents over showTime seconds until the state
 * is IDLE. CloseClicked switches to CLOSING, and Update shrinks the contents back to zero and
 * deactivates the object.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class PrefectureOverlayController : MonoBehaviour {

    private const float showTime = 0.2f;

    public Text TitleText;
    public Text TitleTextKana;
    public Image PrefectureImage;
    public RectTransform ZoomContents;
    public Text InfoText;
    public Text PopulationText;
    public Text AreaText;

    enum STATE
    {
        OPENING,
        IDLE,
        CLOSING
    }

    private STATE currentState;

    public void InitPrefecture(Prefecture prefecture, bool owned)
    {
        currentState = STATE.OPENING;
        // Starting from zero scale lets the OPENING step in Update grow the popup from nothing.
        ZoomContents.localScale = Vector2.zero;

        TitleText.text = prefecture.NameKanji;
        TitleTextKana.text = prefecture.NameKana;

        PrefectureImage.sprite = prefecture.GetSprite();
        Color c = PrefectureImage.color;
        // Prefectures that are not owned are drawn at 30% opacity.
        c.a = owned ? 1.0f : 0.3f;
        PrefectureImage.color = c;

        // The n0 format adds digit group separators and no decimals, so 1234567 shows as 1,234,567
        // before the unit is appended.
        PopulationText.text = string.Format("{0:n0}", prefecture.Population) + "人";
        AreaText.text = string.Format("{0:n0}", prefecture.Area) + "km²";



        gameObject.SetActive(true);
    }

    // Update is called once per frame
    void Update () {
		switch(currentState)
        {
            case STATE.OPENING:
                updateStateOpening();
                break;
            case STATE.CLOSING:
                updateStateClosing();
                break;
        }
	}

    void updateStateOpening()
    {
        // Scale rises by deltaTime/showTime each frame, so it goes from 0 to 1 in about 0.2 s at
        // any frame rate; at 60 fps that is about 0.083 per frame.
        float currentScale = ZoomContents.localScale.x + Time.deltaTime / showTime;
        if(currentScale >= 1.0f) { currentScale = 1.0f; currentState = STATE.IDLE; }
        ZoomContents.localScale = new Vector3(currentScale, currentScale, 1.0f);
    }

    void updateStateClosing()
    {
        float currentScale = System.Math.Max(ZoomContents.localScale.x - Time.deltaTime / showTime, 0);
        ZoomContents.localScale = new Vector3(currentScale, currentScale, 1.0f);
        if(currentScale <= 0.0f)
        {
            currentState = STATE.IDLE;
            gameObject.SetActive(false);
        }
    }

    public void CloseClicked()
    {
        Debug.Log("close clicked");
        currentState = STATE.CLOSING;
    }
}
