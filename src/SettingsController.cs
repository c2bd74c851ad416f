/*
 * Runs the pause/settings popup. Show activates it and zooms its contents from zero to full size
 * over SHOW_TIME, and Resume or Hide zoom it back down and deactivate it. It also toggles
 * background music and sound effects, keeping the shared flags in Variables, the button labels,
 * PlayerPrefs and AudioController in step. Quit stops the music and loads the main menu scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SettingsController : MonoBehaviour
{

    public enum STATE
    {
        INIT,
        OPENING,
        CLOSING,
        WAIT
    }

    private const float SHOW_TIME = 0.2f;
    public Text SoundEFfectsText;
    public Text BgmText;
    public Transform ZoomContents;
    public GameObject RaycastBlocker;

    /// <summary>
    /// Starts as INIT, the enum default. Update animates only in OPENING and CLOSING, so INIT and
    /// WAIT leave the scale alone.
    /// </summary>
    private STATE currentState;

    // Use this for initialization
    void Start()
    {
        // Labels are set from the static flags when the popup starts, so they match choices made
        // before this scene loaded.
        if (Variables.BgmOn)
        {
            BgmText.text = "BGM: ON";
        }
        else
        {
            BgmText.text = "BGM: OFF";
        }

        if (Variables.SoundEffectsOn)
        {
            SoundEFfectsText.text = "SE: ON";
        }
        else
        {
            SoundEFfectsText.text = "SE: OFF";
        }
    }


    // Update is called once per frame
    void Update()
    {
        switch (currentState)
        {
            case STATE.OPENING:
                updateOpening();
                break;
            case STATE.CLOSING:
                updateClosing();
                break;
        }
    }

    void updateOpening()
    {
        float currentScale = ZoomContents.localScale.x + Time.deltaTime / SHOW_TIME;
        if(currentScale >= 1.0f) { currentScale = 1.0f; currentState = STATE.WAIT;}
        ZoomContents.localScale = new Vector3(currentScale, currentScale, 1.0f);
    }

    void updateClosing()
    {
        float currentScale = ZoomContents.localScale.x - Time.deltaTime / SHOW_TIME;

        // On reaching zero the object deactivates, which stops Update. The state stays CLOSING, so
        // a later Show is not blocked.
        if (currentScale <= 0.0f) { currentScale = 0.0f; gameObject.SetActive(false); }
        ZoomContents.localScale = new Vector3(currentScale, currentScale, 1.0f);

    }

    public void ResumeClicked()
    {
        RaycastBlocker.SetActive(false);
        currentState = STATE.CLOSING;
    }

    public void QuitClicked()
    {
        AudioController.GetInstance().StopBgm();
        SceneManager.LoadScene(Constants.MAIN_MENU_SCENE);
    }

    public void Show()
    {
        // Calling Show while the popup is already opening or open does nothing, so the zoom does
        // not restart from zero.
        if (currentState == STATE.OPENING || currentState == STATE.WAIT)
        {
            return;
        }
        RaycastBlocker.SetActive(true);
        ZoomContents.localScale = Vector2.zero;
        currentState = STATE.OPENING;
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        RaycastBlocker.SetActive(false);
        currentState = STATE.CLOSING;
    }

    public void ToggleBgmClicked()
    {
        Variables.BgmOn = !Variables.BgmOn;
        // Stored as 1 for on and 0 for off.
        PlayerPrefs.SetInt("BGM", !Variables.BgmOn ? 0 : 1);
        if(Variables.BgmOn) { BgmText.text = "BGM: ON"; }
        else { BgmText.text = "BGM: OFF"; }

        if(Variables.BgmOn) { AudioController.GetInstance().PlayBgm(); }
        else { AudioController.GetInstance().StopBgm(); }
    }

    public void ToggleSoundEffectsClicked()
    {
        Variables.SoundEffectsOn = !Variables.SoundEffectsOn;
        PlayerPrefs.SetInt("SOUND_EFFECTS", !Variables.SoundEffectsOn ? 0 : 1);
        PlayerPrefs.Save();
        if(Variables.SoundEffectsOn) { SoundEFfectsText.text = "SE: ON"; }
        else { SoundEFfectsText.text = "SE: OFF"; }
    }

}
