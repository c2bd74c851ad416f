/*
 * Holds shared game data in static fields: map regions with their camera settings, a cycling
 * highlight colour palette, scene names, the experience needed per level, and the prefecture list
 * loaded from the game_data resource. MapCameraController zooms to a region's ZoomLocation and
 * ZoomSize, HelperScript walks RegionList to find a region by name, and HelperScript indexes
 * LEVEL_EXP by the player's level. The prefecture list is built on first request and then reused.
 */
using System.Collections.Generic;
using UnityEngine;

/**
* class to store constants for a scene
* other scripts can reference these constants by using
* Constants.MAIN_MENU_SCENE for example.
*/
public class Constants
{
    //private members
    private static List<Prefecture> prefectureList;
    public static Region Hokkaido = new Region("HokkaidoRegion", 2.65f, new Vector2(3.1f, 3.25f));
    public static Region Tohoku = new Region("TohokuRegion", 2.0f, new Vector2(2.1f, 0.85f));
    public static Region Kanto = new Region("KantoRegion", 1.4f, new Vector2(1.65f, -1.1f));
    public static Region Chubu = new Region("ChubuRegion", 2.1f, new Vector2(0.7f, -0.9f));
    public static Region Kinki = new Region("KinkiRegion", 1.5f, new Vector2(-0.25f, -1.9f));
    public static Region Chugoku = new Region("ChugokuRegion", 2.0f, new Vector2(-1.7f, -1.8f));
    public static Region Shikoku = new Region("ShikokuRegion", 1.35f, new Vector2(-1.35f, -2.5f));
    public static Region Kyushu = new Region("KyushuRegion", 2.0f, new Vector2(-2.75f, -3.2f));
    public static Region Okinawa = new Region("OkinawaRegion", 1.8f, new Vector2(2.47f, -5.19f));
    /// <summary>
    /// Read by HelperScript.GetNextColor, which takes ColorIndex++ modulo the 8 entries; the tenth
    /// call (index 9) gives 9 % 8 = 1, the green entry.
    /// </summary>
    public static Color[] ColorList = new Color[] {
	    new Color(1, 0.1f, 0.1f), new Color(0.3f, 0.9f, 0.1f),
	    new Color(0.1f, 0.5f, 0.9f), new Color(0.9f, 0.1f, 0.7f),
	    new Color(0.8f, 0.8f, 0.1f), new Color(0.5f, 0.1f, 0.9f),
	    new Color(0.9f, 0.6f, 0.1f), new Color(0.1f, 0.8f, 0.8f)
    };
    public static int ColorIndex = 0;
    /// <summary>
    /// Listed in the same order as the fields above; GetRegionByName returns the first entry whose
    /// RegionName matches.
    /// </summary>
    public static List<Region> RegionList = new List<Region>() {
	    Hokkaido,
	    Tohoku,
	    Kanto,
	    Chubu,
	    Kinki,
	    Chugoku,
	    Shikoku,
	    Kyushu,
	    Okinawa
    };

    //scenes
    public const string MAIN_MENU_SCENE = "MainMenuScene";
    public const string MAP_GAME_SCENE = "MapGameScene";
    public const string WHICH_PREFECTURE_SCENE = "WhichPrefectureScene";
    public const string WHICH_IMAGE_SCENE = "WhichImageScene";
    public const string MY_MAP_SCENE = "MyMapScene";
    /// <summary>
    /// Indexed by MyLevel in HelperScript.AddExp, which needs CurrentExp &gt;= LEVEL_EXP[MyLevel]
    /// to level up; with 28 entries, the level is capped at index 27. InitScene starts the level at
    /// 1, so the first threshold is 100, then 300 at level 2.
    /// </summary>
    public static readonly int[] LEVEL_EXP = new int[] { 100, 100, 300, 400, 500, 700, 900, 1000, 1000, 1000, 1000, 2000, 2000, 2000, 2000, 2000, 3000, 5000, 5000, 5000, 5000, 5000, 5000, 5000, 5000, 10000, 20000, 400000 };
    public static List<Prefecture> GetPrefectureList()
    {
	// Lazy load: the resource is parsed on the first call, and later calls return the same shared
	// list.
	if (prefectureList == null)
	{
	    prefectureList = initList();
	}
	return prefectureList;
    }

    /// <summary>
    /// Parses the resource again on every call, returning new Prefecture objects that do not share
    /// state with the cached list.
    /// </summary>
    public static List<Prefecture> GetPrefectureListDeepCopy()
    {
	return initList();
    }

    private static List<Prefecture> initList()
    {
	return HelperScript.InitPrefectures();
    }
}
