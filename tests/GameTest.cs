using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The game keeps static state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A player started afresh for each test, with its own fresh data folder.</summary>
public abstract class GameTest
{
    readonly StringWriter screen = new StringWriter();
    protected readonly Player player;

    protected GameTest()
    {
        EngineStandIn.DataPath = Directory.CreateTempSubdirectory().FullName;
        Variables.MyPlayerData = new PlayerData();
        player = new Player(screen);
    }

    protected string Start(string scene = Constants.MAIN_MENU_SCENE) => shown(() => player.Start(scene));

    /// <summary>Types one command and gives what the screen then shows.</summary>
    protected string Do(string command) => shown(() => player.Command(command));

    string shown(System.Action action)
    {
        screen.GetStringBuilder().Clear();
        action();
        return screen.ToString();
    }

    protected static string TextOf(string name) => GameObject.Find(name).GetComponent<Text>().text;

    protected static Prefecture ByKanji(string kanji) => Constants.GetPrefectureList().First(p => p.NameKanji == kanji);

    /// <summary>From the menu, a game mode's button and then a question count.</summary>
    protected string StartGame(string mode, int count)
    {
        Start();
        Do("click " + mode);
        return Do("click " + count);
    }

    /// <summary>In the map game: a tap on the region of the asked prefecture (or of one far from it), then on the prefecture.</summary>
    protected string AnswerMap(bool right)
    {
        var asked = ByKanji(TextOf("QuestionText"));
        var chosen = right ? asked : Constants.GetPrefectureList().First(p => p.Region != asked.Region);
        Do("tap " + chosen.Region + "Region");
        return Do("tap " + chosen.Name);
    }
}
