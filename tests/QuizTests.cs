/*
 * Plays the two multiple-choice quizzes, picking the right or a wrong button each round from what
 * the screen shows, and checks each answer's score and the total. A wrong answer breaks the
 * streak, so the next right one starts again at +50.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class QuizTests : GameTest
{
    [Fact]
    public void WhichPrefectureAsksEachOnceAndScoresTheStreak()
    {
        var shown = StartGame("WhichPrefecture", 5);
        Assert.Contains("music playing", shown);
        var asked = new List<string>();
        var results = new List<string>();
        foreach (var right in new[] { true, true, false, true, true })
        {
            var picture = GameObject.Find("PrefectureImage").GetComponent<UnityEngine.UI.Image>().sprite.name;
            asked.Add(picture);
            var kanji = Constants.GetPrefectureList().First(p => p.Name == picture).NameKanji;
            var labels = Enumerable.Range(1, 4).Select(i => TextOf("Answer" + i + "Kanji")).ToList();
            // Exactly one of the four distinct labels is the asked prefecture's kanji.
            Assert.Single(labels, kanji);
            Assert.Equal(4, labels.Distinct().Count());
            // Buttons are numbered from 1, hence the + 1 on the list index.
            var button = "Answer" + (labels.FindIndex(l => right ? l == kanji : l != kanji) + 1);
            shown = Do("click " + button);
            results.Add(TextOf("AnswerResult") + TextOf("AnswerScore"));
            if (!right) Assert.Contains("AnswerName: \"" + kanji + "\"", shown);
            shown = Do("click Next");
        }
        // Five rounds give 50 + 60 + 50 + 60 = 220, from five different pictures.
        Assert.Equal(new[] { "正解!+50", "正解!+60", "残念!", "正解!+50", "正解!+60" }, results);
        Assert.Equal(5, asked.Distinct().Count());
        Assert.Contains("TotalPoints: \"220\"", shown);
        Assert.Equal(1, Variables.MyPlayerData.MyLevel);

        StartGame("WhichPrefecture", 3);
        shown = Do("click EndGame");
        Assert.StartsWith("== MainMenuScene", shown);
        // Ending a game early returns to the menu with the game's BgmClip no longer shown.
        Assert.DoesNotContain("BgmClip", shown);
    }

    [Fact]
    public void WhichImageScoresThePictureButtons()
    {
        StartGame("WhichImage", 3);
        var results = new List<string>();
        string shown = null;
        foreach (var right in new[] { true, true, false })
        {
            var asked = ByKanji(TextOf("QuestionText"));
            Assert.Equal(asked.NameKana, TextOf("QuestionTextKana"));
            // The first round has no output yet, so a zero wait draws the screen; later rounds
            // reuse what Next showed.
            var pictures = shown ?? Do("wait 0");
            Assert.Contains("\n" + asked.Name + ": [button] picture " + asked.Name, pictures);
            // The wrong pick is any other prefecture that has a button on screen.
            var wrong = Constants.GetPrefectureList().First(p => p != asked && pictures.Contains("\n" + p.Name + ": [button]"));
            Do("click " + (right ? asked.Name : wrong.Name));
            results.Add(TextOf("AnswerResult") + TextOf("AnswerScore"));
            shown = Do("click Next");
        }
        Assert.Equal(new[] { "正解!+50", "正解!+60", "残念!" }, results);
        Assert.Contains("TotalPoints: \"110\"", shown);
        Assert.Equal(1, Variables.MyPlayerData.MyLevel);
    }
}
