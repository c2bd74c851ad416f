/*
 * Runs the quiz where a prefecture name is shown and the player picks its image from four buttons.
 * Start loads a prefecture list and calls setNextQuestion. That method either fills the buttons
 * for a new question or, once the questions run out, hands the results to scoreController and adds
 * the score as experience. AnswerButtonClicked scores the choice and shows answerController, whose
 * next callback calls setNextQuestion again.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Linq;

public class WhichImageController : GameScene {

    public Button[] AnswerButtons;
    public Text QuestionText;
    public Text CurrentScoreText;

    public AnswerCanvasController answerController;
    public ScoreCanvasController scoreController;
    public SettingsController settingsController;

    private List<Prefecture> prefectureList;
    private Button correctButton;
    private Prefecture correctPrefeture;
    private Text QuestionTextKana;


    private int streakCounter = 0;
    /// <summary>
    /// Counts down in setNextQuestion. With MAP_GAME_QUESTION_COUNT 3, the pre-decrement gives 2, 1
    /// and 0 for three questions, and -1 on the fourth call ends the game.
    /// </summary>
    private int questionsRemaining = 0;

    private int currentScore = 0;
    private int correctCounter = 0;
    private int incorrectCounter = 0;



    // Use this for initialization

    private void  Awake()
    {
        HelperScript.LoadPlayerData();
    }

    void Update()
    {
        base.Update();
    }

    void Start () {

        AudioController.GetInstance().PlayBgm();

        prefectureList = Constants.GetPrefectureListDeepCopy();
        questionsRemaining = Variables.MAP_GAME_QUESTION_COUNT;
        CurrentScoreText.text = "0";

        QuestionTextKana = GameObject.Find("QuestionTextKana").GetComponent<Text>();
        setNextQuestion();
       
    }

    void setNextQuestion()
    {
        // Refills once every prefecture has been asked, so a long round starts reusing
        // prefectures.
        if(prefectureList.Count <= 0)
        {
            prefectureList = Constants.GetPrefectureListDeepCopy();
        }

        if(--questionsRemaining < 0)
        {
            //finish game
            PlayerData pd = Variables.MyPlayerData;
            int max_exp = Constants.LEVEL_EXP[pd.MyLevel];
            Debug.Log("GameFinished. CurrentExp: " + pd.CurrentExp + ", max_exp: " + max_exp + ", currentScore: " + currentScore);
            // Passes the bar fill before and after this round; for example, CurrentExp 100,
            // max_exp 400 and score 170 give 0.25 and 0.675.
            scoreController.SetPrefecture(HelperScript.GetPrefectureByName(pd.CurrentPrefecture), (1.0f * pd.CurrentExp) / max_exp, Mathf.Min((pd.CurrentExp + currentScore) / (1.0f * max_exp)));

            scoreController.CorrectCount = correctCounter;
            scoreController.IncorrectCount = incorrectCounter;
            scoreController.TotalPoints = currentScore;
            scoreController.Init();

            HelperScript.AddExp(currentScore);

            return;
        }


        correctPrefeture = prefectureList[UnityEngine.Random.Range(0, prefectureList.Count)]; //this will be the correct answer for a question
        prefectureList.Remove(correctPrefeture);

        QuestionText.text = correctPrefeture.NameKanji;
        QuestionTextKana.text = correctPrefeture.NameKana;

        List<int> indexes = new List<int> { 0, 1, 2, 3 };

        int correctAnswerButtonIndex = indexes[UnityEngine.Random.Range(0, indexes.Count)]; //pick a button to put place the correct answer on
        // Here indexes still holds 0..3 in order, so removing at the chosen value removes that
        // value and leaves the other three buttons for wrong answers.
        indexes.RemoveAt(correctAnswerButtonIndex);

        correctButton = AnswerButtons[correctAnswerButtonIndex];
        // The object name is set to the prefecture name, but the click is judged by comparing the
        // button with correctButton.
        AnswerButtons[correctAnswerButtonIndex].gameObject.name = correctPrefeture.Name;
        AnswerButtons[correctAnswerButtonIndex].GetComponent<Image>().sprite = correctPrefeture.GetSprite();

        List<Prefecture> wrongPrefectureList = Constants.GetPrefectureListDeepCopy();
        // Sorting by a fresh Guid for each element shuffles the full list, which still includes
        // the correct prefecture.
        wrongPrefectureList = wrongPrefectureList.OrderBy(i => System.Guid.NewGuid()).ToList();

        while (indexes.Count > 0) {
            int currentIndex = indexes[0];
            indexes.RemoveAt(0);

            // Checked on every pass, so the correct prefecture is skipped whenever it reaches the
            // front and never appears as a wrong option.
            if(wrongPrefectureList[0].Name == correctPrefeture.Name)
            {
                wrongPrefectureList.RemoveAt(0);
            }

            AnswerButtons[currentIndex].gameObject.name = wrongPrefectureList[0].Name;
            AnswerButtons[currentIndex].GetComponent<Image>().sprite = wrongPrefectureList[0].GetSprite();

            wrongPrefectureList.RemoveAt(0);
        }

    }

    public override void OnBackButtonClicked()
    {
        if (settingsController.gameObject.activeInHierarchy) { settingsController.Hide(); }
        else { settingsController.Show(); }
    }

    public void AnswerButtonClicked(Button b)
    {
        if (b == correctButton)
        {
            // The streak is capped at 3, so points for each correct answer run 50, 60, 70 and then
            // stay at 70.
            streakCounter = Math.Min(++streakCounter, 3);

            Debug.Log("CORRECT ANSWER!!");
            currentScore += 40 + streakCounter * 10;
            answerController.SetCorrect(correctPrefeture, 40 + streakCounter*10, NextButtonClicked);
            correctCounter++;

        }
        else
        {
            // The streak never goes below zero, so this resets it to 0.
            streakCounter = Math.Min(streakCounter, 0);

            answerController.SetIncorrectWhichPrefGame(correctPrefeture, NextButtonClicked);
            incorrectCounter++;
            Debug.Log("INCORRECT ANSWER!!");
        }

        CurrentScoreText.text = currentScore.ToString();
    }

    public void NextButtonClicked()
    {
        setNextQuestion();
        answerController.HideCanvas();
    }


    public void OnEndGameClicked() {
        AudioController.GetInstance().StopBgm();
        SceneManager.LoadScene(Constants.MAIN_MENU_SCENE);
    }
}
