/*
 * Plays the map game through typed commands and checks the screen: zooming between the whole map
 * and its regions, streak scoring of right and wrong taps, results that unlock and save a
 * prefecture, and sound settings that carry over to the next run. Each test starts from the main
 * menu with three questions.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MapGameTests : GameTest
{
    [Fact]
    public void MapGameZoomsAndScoresRightAndWrongTaps()
    {
        var shown = StartGame("MapGame", 3);
        Assert.Contains("StaticQuestionText: \"はどこ？\"", shown);
        Assert.Contains("music playing: BgmClip, looped, from 2 s, volume 0.5", shown);
        // Tapping the sea gives the whole-map camera view, which ZoomOut later returns to.
        Assert.Contains("camera at (0.2, -1), size 5.5", Do("tap Sea"));

        var asked = ByKanji(TextOf("QuestionText"));
        // Any region but the asked one; tapping it still zooms there, at that region's own size.
        var other = Constants.RegionList.First(r => r.RegionName != asked.Region + "Region");
        shown = Do("tap " + other.RegionName);
        Assert.Contains("size " + other.ZoomSize, shown);
        Assert.Contains("ZoomOut: [button]", shown);
        shown = Do("tap " + asked.Region + "Region");
        Assert.Contains("camera at " + HelperScript.GetRegionByName(asked.Region + "Region").ZoomLocation, shown);
        Assert.Contains(asked.Name + ": coloured", shown);
        Assert.Contains("camera at (0.2, -1), size 5.5", Do("click ZoomOut"));

        // Scores rise with a streak: +80 for the first right answer, +110 for the second.
        shown = AnswerMap(true);
        Assert.Contains("AnswerResult: \"正解!\"", shown);
        Assert.Contains("AnswerScore: \"+80\"", shown);
        Do("click Next");
        Assert.Contains("AnswerScore: \"+110\"", AnswerMap(true));
        Do("click Next");

        asked = ByKanji(TextOf("QuestionText"));
        // A wrong tap names no answer until Show, which colours the asked prefecture red; the
        // score stays 80 + 110 = 190.
        shown = AnswerMap(false);
        Assert.Contains("AnswerResult: \"残念!\"", shown);
        Assert.DoesNotContain("AnswerName: \"" + asked.NameKanji, shown);
        shown = Do("click Show");
        Assert.Contains("StaticQuestionText: \"はここ\"", shown);
        Assert.Contains(asked.Name + ": coloured (1, 0, 0,", shown);
        Assert.Contains("CurrentScore: \"190\"", shown);
        shown = Do("click Continue");
        Assert.Contains("IncorrectCount: \"1\"", shown);
        Assert.Contains("TotalPoints: \"190\"", shown);
    }

    [Fact]
    public void ResultsFillTheBarUnlockThePrefectureAndAreSaved()
    {
        StartGame("MapGame", 3);
        AnswerMap(true);
        Do("click Next");
        AnswerMap(true);
        Do("click Next");
        AnswerMap(true);
        // Three right answers give 80 + 110 + 140 = 330; waiting two seconds after the last Next
        // brings the results with the Hokkaido unlock.
        var shown = Do("click Next") + Do("wait 2");
        Assert.Contains("CorrectCount: \"3\"", shown);
        Assert.Contains("TotalPoints: \"330\"", shown);
        Assert.Contains("PrefectureFill: picture Hokkaido\n", shown.Replace("\r", ""));
        Assert.Contains("Unlocked: \"北海道をゲット！\"", shown);
        Assert.Contains("MapUnlockedClip", shown);
        Assert.StartsWith("== MainMenuScene", Do("click Finish"));

        // The next run reads it back.
        Variables.MyPlayerData = new PlayerData();
        // Loading into a fresh PlayerData shows the unlock was saved, with a goal other than
        // Hokkaido already chosen.
        HelperScript.LoadPlayerData();
        Assert.Equal(new[] { "Hokkaido" }, Variables.MyPlayerData.MyPrefectures);
        Assert.Equal(1, Variables.MyPlayerData.MyLevel);
        Assert.NotEqual("Hokkaido", Variables.MyPlayerData.CurrentPrefecture);
    }

    [Fact]
    public void SettingsToggleTheSoundAndAreKeptForTheNextRun()
    {
        StartGame("MapGame", 3);
        // Escape opens the settings panel, a second press closes it, and a third leaves it open
        // for the clicks below.
        var shown = Do("key Escape");
        Assert.Contains("SettingsBlocker: [covers the screen]", shown);
        Assert.Contains("BGMLabel: \"BGM: ON\"", shown);
        Assert.DoesNotContain("SettingsBlocker", Do("key Escape"));
        Do("key Escape");

        shown = Do("click BGM");
        Assert.Contains("BGMLabel: \"BGM: OFF\"", shown);
        Assert.DoesNotContain("music playing", shown);
        Assert.Contains("music playing", Do("click BGM"));
        shown = Do("click SE");
        Assert.Contains("SELabel: \"SE: OFF\"", shown);
        // A third BGM click turns the music off again, and with SE off Resume plays no click
        // sound.
        Do("click BGM");
        Assert.DoesNotContain("sounds started", Do("click Resume"));

        Assert.DoesNotContain("music playing", Start());
        Assert.False(Variables.BgmOn);
        Assert.False(Variables.SoundEffectsOn);
        Do("click MapGame");
        shown = Do("click 3");
        Assert.DoesNotContain("music playing", shown);
        Assert.Contains("SELabel: \"SE: OFF\"", Do("key Escape"));
        Assert.StartsWith("== MainMenuScene", Do("click Quit"));
        StartGame("MapGame", 3);
        Assert.StartsWith("== MainMenuScene", Do("click EndGame"));
    }
}
