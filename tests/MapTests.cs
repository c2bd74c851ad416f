/*
 * Checks the two map scenes: My Map colours owned prefectures and opens a card for any tapped one,
 * and the study map switches its colouring between regions and prefectures.
 */
using UnityEngine;
using Xunit;

public class MapTests : GameTest
{
    [Fact]
    public void MyMapColoursOwnedPrefecturesAndShowsTheirCards()
    {
        Variables.MyPlayerData.MyPrefectures.Add("Tokyo");
        HelperScript.SaveMyData();
        Variables.MyPlayerData = new PlayerData();
        Start();
        var shown = Do("click MyMap");
        Assert.Contains("Tokyo: coloured", shown);
        Assert.DoesNotContain("Osaka: coloured", shown);

        shown = Do("tap Tokyo");
        Assert.Contains("CardTitle: \"東京都\"", shown);
        Assert.Contains("CardTitleKana: \"とうきょうと\"", shown);
        Assert.Contains("CardImage: picture Tokyo\n", shown.Replace("\r", ""));
        // Population and area are shown with thousands separators.
        Assert.Contains("CardPopulation: \"14,047,594人\"", shown);
        Assert.Contains("CardArea: \"2,194km²\"", shown);
        Assert.DoesNotContain("CardTitle", Do("click Close"));
        // An unowned prefecture still gets a card, its picture faded to 0.3.
        Assert.Contains("CardImage: picture Osaka, faded to 0.3", Do("tap Osaka"));
        Do("click Close");
        Assert.DoesNotContain("CardTitle", Do("tap Sea"));

        // With Tokyo over the world's origin and nothing tapped, nothing is clicked.
        GameObject.Find("KantoRegion").transform.position -= GameObject.Find("Tokyo").transform.position;
        // A frame with no tap is not taken as a tap at the origin: no sound and no card.
        shown = Do("wait 1");
        Assert.DoesNotContain("sounds started", shown);
        Assert.DoesNotContain("CardTitle", shown);
        Assert.StartsWith("== MainMenuScene", Do("click Back"));
    }

    [Fact]
    public void StudyMapSwitchesBetweenRegionAndPrefectureViews()
    {
        Start();
        // Regions are coloured as soon as the study scene opens.
        Assert.Contains("KantoRegion: coloured", Do("load StudyScene"));
        Assert.DoesNotContain("KantoRegion: coloured", Do("click Prefectures"));
        Assert.Contains("KantoRegion: coloured", Do("click Regions"));
        Assert.StartsWith("== MainMenuScene", Do("click Back"));
    }
}
