/*
 * Drives the main menu and the small scenes through typed commands: its panels, the Escape order,
 * the question count that picks a mode's scene, the init scene's reset, the spawn scene and the
 * messages for unknown names. Scene changes are checked through EngineStandIn.SceneName and the
 * shared Variables.
 */
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void MainMenuOpensAndClosesItsPanelsAndQuits()
    {
        // With BGM saved as 0 the menu starts silent, while SE, never saved, counts as on.
        PlayerPrefs.SetInt("BGM", 0);
        Assert.DoesNotContain("music playing", Start());
        Assert.False(Variables.BgmOn);
        Assert.True(Variables.SoundEffectsOn);

        var shown = Do("click Info");
        Assert.Contains("InfoPanelBlocker: [covers the screen]", shown);
        Assert.Contains("sounds started: ButtonClickedClip", shown);
        // Resume closes the info panel, so its own label leaves the screen.
        Assert.DoesNotContain("Resume", Do("click Resume"));
        Assert.Contains("3: [button]", Do("click MapGame"));
        Assert.DoesNotContain("3: [button]", Do("click Back"));

        // Escape closes the info panel first, then the count panel, and else opens the quit dialog.
        Do("click Info");
        Do("click WhichImage");
        shown = Do("key Escape");
        Assert.DoesNotContain("InfoPanelBlocker", shown);
        Assert.Contains("QuestionCount: [covers the screen]", shown);
        Assert.DoesNotContain("QuestionCount", Do("key Escape"));
        // With no panel open, Escape toggles the quit dialog.
        Assert.Contains("QuitDialogBlocker", Do("key Escape"));
        Assert.DoesNotContain("QuitDialogBlocker", Do("key Escape"));
        Assert.Contains("QuitDialogBlocker", Do("key Escape"));
        Assert.DoesNotContain("QuitDialogBlocker", Do("click Resume"));

        Do("click MyMap");
        Assert.Equal(Constants.MY_MAP_SCENE, EngineStandIn.SceneName);
        Start();
        Do("key Escape");
        // Quit in the quit dialog ends the game, unlike Quit in the info panel, which reloads the
        // menu.
        Assert.Contains("the game has quit", Do("click Quit"));
    }

    [Fact]
    public void InfoPanelQuitReloadsTheMenuAndCountLoadsTheGame()
    {
        Start();
        Do("click Info");
        Assert.DoesNotContain("InfoPanelBlocker", Do("click Quit"));
        Assert.Equal(Constants.MAIN_MENU_SCENE, EngineStandIn.SceneName);

        Do("click WhichPrefecture");
        Do("click 10");
        Assert.Equal(Constants.WHICH_PREFECTURE_SCENE, EngineStandIn.SceneName);
        // The chosen count goes to MAP_GAME_QUESTION_COUNT, whichever mode was picked.
        Assert.Equal(10, Variables.MAP_GAME_QUESTION_COUNT);
    }

    [Fact]
    public void QuestionCountSceneLoadsTheChosenModeAndReturns()
    {
        Start();
        Do("click WhichImage");
        // Loading the count scene on its own keeps the mode picked before, so 5 opens the image
        // quiz.
        Do("load QuestionCountScene");
        Do("click 5");
        Assert.Equal(Constants.WHICH_IMAGE_SCENE, EngineStandIn.SceneName);
        Assert.Equal(5, Variables.MAP_GAME_QUESTION_COUNT);

        Do("load QuestionCountScene");
        Assert.StartsWith("== MainMenuScene", Do("click Return"));
    }

    [Fact]
    public void InitSceneResetsProgressAndKeysToggleTheParticles()
    {
        Variables.MyPlayerData.MyPrefectures.Add("Tokyo");
        Variables.MyPlayerData.MyLevel = 5;
        HelperScript.SaveMyData();

        // The saved progress is wiped: level back to 1 and no prefectures.
        Assert.DoesNotContain("particles playing", Start("InitScene"));
        Assert.Equal(1, Variables.MyPlayerData.MyLevel);
        Assert.Empty(Variables.MyPlayerData.MyPrefectures);
        Assert.Contains("Particles: particles playing", Do("key Space"));
        Assert.DoesNotContain("particles playing", Do("key Q"));
    }

    [Fact]
    public void SpawnSceneSpawnsAndMovesThePlatform()
    {
        Start("SpawnScene");
        // Each spawn key makes a clone at (0, 80); B moves the platform instead.
        Assert.Contains("Little(Clone): at (0, 80)", Do("key A"));
        Assert.Contains("Monster(Clone): at (0, 80)", Do("key Z"));
        Assert.Contains("Platform: at (0, 7)", Do("key B"));
    }

    [Fact]
    public void UnknownNamesAreSaidAndChangeNothing()
    {
        Start();
        // The message is the whole output: nothing else is drawn for an unknown button.
        Assert.Equal("no button named Nothing\n", Do("click Nothing").Replace("\r", ""));
        Assert.StartsWith("no scene named Nowhere", Do("load Nowhere"));
        Assert.StartsWith("nothing named Tokyo to tap", Do("tap Tokyo"));
        Assert.StartsWith("no key named Foo", Do("key Foo"));
        Assert.Equal(Constants.MAIN_MENU_SCENE, EngineStandIn.SceneName);
    }
}
