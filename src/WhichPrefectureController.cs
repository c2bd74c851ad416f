/*
 * Runs the quiz where a prefecture image is shown and the player picks its name from four buttons,
 * each with a kanji Text as child 0 and a kana Text as child 1. setNextQuestion either sets up the
 * next question or, after the last one, fills scoreController with the results and adds the
 * round's score as experience. AnswerButtonClicked updates score and streak and opens
 * answerController, whose callback runs setNextQuestion.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class WhichPrefectureController : GameScene {

    public Button[] AnswerButtons;
    public Image PrefectureImage;

    public AnswerCanvasController answerController;
    public ScoreCanvasController scoreController;
    public SettingsController settingsController;

    public Text CurrentScoreText;

    private List<Prefecture> prefectureList;
    private Button correctButton;
    private Prefecture correctPrefeture;

    private int streakCounter = 0;
    private int questionsRemaining = 0;

    private int currentScore = 0;
    private int correctCounter = 0;
    private int incorrectCounter = 0;


    // Use this for initialization

    private void Awake()
    {
        HelperScript.LoadPlayerData();
    }

    void Start () {
        AudioController.GetInstance().PlayBgm();

        prefectureList = Constants.GetPrefectureListDeepCopy();
        questionsRemaining = Variables.MAP_GAME_QUESTION_COUNT;
        CurrentScoreText.text = "0";

        setNextQuestion();
	}

    public override void OnBackButtonClicked()
    {
        if (settingsController.gameObject.activeInHierarchy) { settingsController.Hide(); }
        else 
        {
            settingsController.Show();
        }
    }

    void setNextQuestion()
    {
        if (prefectureList.Count <= 0)
        {
            prefectureList = Constants.GetPrefectureListDeepCopy();
        }

        // Pre-decrement: with a count of 3, questions run at 2, 1 and 0, and the fourth call
        // reaches -1 and ends the round.
        if (--questionsRemaining < 0)
        {
            PlayerData pd = Variables.MyPlayerData;
            // The entry for the player's current level is the denominator for both bar values
            // passed below.
            int max_exp = Constants.LEVEL_EXP[pd.MyLevel];
            Debug.Log("GameFinished. CurrentExp: " + pd.CurrentExp + ", max_exp: " + max_exp+", currentScore: "+currentScore);
            // For example, CurrentExp 50, max_exp 200 and score 120 give bar fills of 0.25 before
            // and 0.85 after.
            scoreController.SetPrefecture(HelperScript.GetPrefectureByName(pd.CurrentPrefecture), (1.0f * pd.CurrentExp) / max_exp, Mathf.Min((pd.CurrentExp + currentScore) / (1.0f*max_exp)));
            scoreController.CorrectCount = correctCounter;
            scoreController.IncorrectCount = incorrectCounter;
            scoreController.TotalPoints = currentScore;
            scoreController.Init();

            HelperScript.AddExp(currentScore);

            return;
        }

        // Random.Range with int arguments excludes the maximum, so the index always lies within
        // the list.
        correctPrefeture = prefectureList[UnityEngine.Random.Range(0, prefectureList.Count)]; //this will be the correct answer for a question
        prefectureList.Remove(correctPrefeture);

        Debug.Log("setting prefecture with name: " + correctPrefeture.Name);
        PrefectureImage.sprite = correctPrefeture.GetSprite();

        List<int> indexes = new List<int> { 0, 1, 2, 3};

        int correctAnswerButtonIndex = indexes[UnityEngine.Random.Range(0, indexes.Count)]; //pick a button to put place the correct answer on
        // The list is still 0..3 in order, so removing at the chosen index removes that same
        // value.
        indexes.RemoveAt(correctAnswerButtonIndex);

        correctButton = AnswerButtons[correctAnswerButtonIndex];
        AnswerButtons[correctAnswerButtonIndex].transform.GetChild(0).GetComponent<Text>().text = correctPrefeture.NameKanji;
        AnswerButtons[correctAnswerButtonIndex].transform.GetChild(1).GetComponent<Text>().text = correctPrefeture.NameKana;


        List<Prefecture> wrongPrefectureList = Constants.GetPrefectureListDeepCopy();
        // A fresh Guid for each element works as a random sort key, shuffling the whole list,
        // correct prefecture included.
        wrongPrefectureList = wrongPrefectureList.OrderBy(i => System.Guid.NewGuid()).ToList();


        while (indexes.Count > 0)
        {
            int currentIndex = indexes[0];
            indexes.RemoveAt(0);

            // Checked on each pass, so the correct prefecture is dropped whenever it reaches the
            // front and never fills a wrong button.
            if (wrongPrefectureList[0].Name == correctPrefeture.Name)
            {
                wrongPrefectureList.RemoveAt(0);
            }

            AnswerButtons[currentIndex].transform.GetChild(0).GetComponent<Text>().text = wrongPrefectureList[0].NameKanji;
            AnswerButtons[currentIndex].transform.GetChild(1).GetComponent<Text>().text = wrongPrefectureList[0].NameKana;

            wrongPrefectureList.RemoveAt(0);
        }

    }

    public void AnswerButtonClicked(Button b)
    {
        if (b == correctButton)
        {
            // Capped at 3: consecutive correct answers earn 50, 60, 70, then 70 each.
            streakCounter = Math.Min(++streakCounter, 3);
            Debug.Log("CORRECT ANSWER!!");
            currentScore += 40 + streakCounter * 10;
            answerController.SetCorrect(correctPrefeture, 40 + streakCounter * 10, NextButtonClicked);
            correctCounter++;
        }
        else
        {
            // The streak is never negative, so this always sets it back to 0.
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
    }

    public void OnEndGameClicked()
    {
        AudioController.GetInstance().StopBgm();
        SceneManager.LoadScene(Constants.MAIN_MENU_SCENE);
    }
}
