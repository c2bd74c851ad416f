/*
 * Checks the game's rules without the screens: the prefecture table, experience and the prefecture
 * it unlocks, the choice of the next goal and loading a broken save.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class RulesTests : GameTest
{
    [Fact]
    public void PrefectureListHoldsTheFortySevenPrefectures()
    {
        var list = Constants.GetPrefectureList();
        Assert.Equal(47, list.Count);
        var tokyo = HelperScript.GetPrefectureByName("Tokyo");
        Assert.Equal(("東京都", "とうきょうと", "Kanto"), (tokyo.NameKanji, tokyo.NameKana, tokyo.Region));
        // Every prefecture's Region plus "Region" must name a known region, and every one has a
        // picture.
        Assert.All(list, p => Assert.NotNull(HelperScript.GetRegionByName(p.Region + "Region")));
        Assert.All(list, p => Assert.NotNull(p.GetSprite()));
    }

    [Fact]
    public void AddExpPastTheNeedOwnsTheGoalAndSaves()
    {
        // 99 then 1 makes 100: the first call falls short and owns nothing, the second reaches the
        // need, unlocks Hokkaido and saves.
        Assert.False(HelperScript.AddExp(99));
        Assert.Equal(99, Variables.MyPlayerData.CurrentExp);
        Assert.Empty(Variables.MyPlayerData.MyPrefectures);

        Assert.True(HelperScript.AddExp(1));
        var saved = Variables.MyPlayerData;
        Variables.MyPlayerData = new PlayerData();
        HelperScript.LoadPlayerData();
        Assert.Equal(new[] { "Hokkaido" }, Variables.MyPlayerData.MyPrefectures);
        // After the unlock, exp is back to 0, the level stays 1 and the saved goal is the new one.
        Assert.Equal((1, 0, saved.CurrentPrefecture), (Variables.MyPlayerData.MyLevel, Variables.MyPlayerData.CurrentExp, Variables.MyPlayerData.CurrentPrefecture));
        Assert.NotEqual("Hokkaido", saved.CurrentPrefecture);

        // The level stays on the exp table's last entry.
        Variables.MyPlayerData.MyLevel = Constants.LEVEL_EXP.Length - 1;
        Assert.True(HelperScript.AddExp(Constants.LEVEL_EXP[^1]));
        Assert.False(HelperScript.AddExp(1));
        Assert.Equal(Constants.LEVEL_EXP.Length - 1, Variables.MyPlayerData.MyLevel);
    }

    [Fact]
    public void NextGoalIsUnownedUntilAllAreOwned()
    {
        var names = Constants.GetPrefectureList().Select(p => p.Name).ToList();
        Variables.MyPlayerData.MyPrefectures.AddRange(names.Where(n => n != "Okinawa"));
        // With one left unowned it is the goal; with all owned the choice falls back to Hokkaido.
        Assert.Equal("Okinawa", HelperScript.GetNextRandomPrefecture().Name);
        Variables.MyPlayerData.MyPrefectures.Add("Okinawa");
        Assert.Equal("Hokkaido", HelperScript.GetNextRandomPrefecture().Name);
    }

    [Fact]
    public void BadSaveFileKeepsTheDataInMemory()
    {
        // A file that can't be read as a save leaves the data in memory as it was, without
        // throwing.
        File.WriteAllText(Path.Combine(Application.persistentDataPath, "gamedata.dat"), "not a save");
        Variables.MyPlayerData.MyLevel = 3;
        HelperScript.LoadPlayerData();
        Assert.Equal(3, Variables.MyPlayerData.MyLevel);
    }
}
