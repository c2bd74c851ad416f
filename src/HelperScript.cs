using System.Collections.Generic;
using UnityEngine;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using System.Linq;

/**
 * This is helper class which other classes can use to help them
 * out with generic problems and calculations.
 * Other classes can reference these methods by using HelperScript.METHOD_NAME
 */


public class HelperScript {


    //called on initial load, load all of the prefectures from text asset
    public static List<Prefecture> InitPrefectures() {

	// Loaded from Resources; each line is eight comma-separated fields: name, kana, kanji, region,
	// region kana, region kanji, population, area.
	string path = "game_data";

	//can't read text assets from 'android assets folder' without this hack
	using (var reader = new StreamReader(new MemoryStream((Resources.Load(path) as TextAsset).bytes))) {
	    var prefectureList = new List<Prefecture>();
	    while (!reader.EndOfStream) {
		var line = reader.ReadLine();
		var values = line.Split(',');

		var prefecture = new Prefecture();
		prefecture.Name = values[0];
		prefecture.NameKana = values[1];
		prefecture.NameKanji = values[2];
		prefecture.Region = values[3];
		prefecture.RegionKana = values[4];
		prefecture.RegionKanji = values[5];
		prefecture.Population = int.Parse(values[6]);
		// Invariant culture so a decimal point parses the same on devices whose locale uses a
		// comma.
		prefecture.Area = float.Parse(values[7], System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
		prefectureList.Add(prefecture);
	    }

	    return prefectureList;
	}
    }
    public static Prefecture GetPrefectureByName(string name) {
	List<Prefecture> prefectures = Constants.GetPrefectureList();
	foreach (Prefecture prefecture in prefectures) {
	    // Matches on the romanised Name field, not the kana or kanji.
	    if (prefecture.Name.Equals(name)) {
		return prefecture;	
	    }
	}

	Debug.Log("couldn't find prefecture with name: " + name + ", prefecture list count: " + prefectures.Count);
	return null;
    }


    //save our player data, saved to 'persistentDataPath'
    //android: /data/data/<Project>/files
    public static void SaveMyData() {

	Debug.Log("SaveMyData() called");
	BinaryFormatter bf = new BinaryFormatter();
	FileStream file = File.Create(Application.persistentDataPath + "/gamedata.dat");
	// The whole player data object is written over the previous file each save.
	bf.Serialize(file, Variables.MyPlayerData);
	file.Close();
    }
    //if the player has played the game before the datafile should be available
    //so load it into memory, otherwise print a message
    public static void LoadPlayerData() {

	if (File.Exists(Application.persistentDataPath + "/gamedata.dat")) {
	    BinaryFormatter bnf = new BinaryFormatter();
	    FileStream file = File.Open(Application.persistentDataPath + "/gamedata.dat", FileMode.Open);

	    // On a bad file the current in-memory data is kept and the error is only logged.
	    try {
		Variables.MyPlayerData = (PlayerData)bnf.Deserialize(file);
		Debug.Log("currentExp: " + Variables.MyPlayerData.CurrentExp + ", level: " + Variables.MyPlayerData.MyLevel + ", current Prefecture: " + Variables.MyPlayerData.CurrentPrefecture);

	    } catch (System.Exception e) {
		Debug.Log("error when trying to deserialize: " + e.Message);
	    } finally {
		file.Close();
	    }
	    Debug.Log("my level: " + Variables.MyPlayerData.MyLevel + ", my prefecture: " + Variables.MyPlayerData.CurrentPrefecture);
	} else {
	    Debug.Log("COULD NOT FIND PLAYER DATA");
	}
    }

    public static Region GetRegionByName(string regionName) {
	foreach (Region region in Constants.RegionList) {
	    if (regionName == region.RegionName) {
		return region;
	    }
	}

	Debug.Log("COULD NOT FIND REGION NAME: " + regionName);
	return null;
    }

    //get the next prefecture the player should face from prefectureList
    //make sure the user doesn't currently own it
    public static Prefecture GetNextRandomPrefecture() {
	var prefectureList = Constants.GetPrefectureList();
	var myList = Variables.MyPlayerData.MyPrefectures;

	// Prefectures whose names are not yet in MyPrefectures.
	var newPrefList = prefectureList.Where(p => !myList.Any(p2 => p2 == p.Name)).ToList();
	if (newPrefList.Count > 0) {
	    return newPrefList[Random.Range(0, newPrefList.Count)];
	}
	    // Once everything is owned, the first prefecture in the list is returned.
	    return prefectureList[0];
    }
    public static Color GetNextColor() {
	// The post-increment moves the shared index on each call, e.g. index 9 gives ColorList[1].
	return Constants.ColorList[Constants.ColorIndex++ % Constants.ColorList.Length];
    }

    public static void AddToMyPrefectures(string name) {
	// Also raises the level by one, up to the last level of Constants.LEVEL_EXP, and saves straight away.
	Variables.MyPlayerData.MyPrefectures.Add(name);
	Variables.MyPlayerData.MyLevel = Mathf.Min(Variables.MyPlayerData.MyLevel + 1, Constants.LEVEL_EXP.Length - 1);
	SaveMyData();
    }
    public static bool PrefectureOwned(Prefecture pref) {
	var myList = Variables.MyPlayerData.MyPrefectures;
	foreach (string prefName in myList) {
	    if (prefName == pref.Name) {
		return true;
	    }
	}
	return false;
    }

    public static bool AddExp(int exp) {

	var playerData = Variables.MyPlayerData;

	Debug.Log("AddExp called level: " + playerData.MyLevel + ", with exp: " + exp + ", currentExp: " + playerData.CurrentExp + ", levelUp exp needed: " + Constants.LEVEL_EXP[playerData.MyLevel]);
	playerData.CurrentExp += exp;
	//check if level up
	if (playerData.CurrentExp >= Constants.LEVEL_EXP[playerData.MyLevel]) {
	    // The level stays on the last entry of LEVEL_EXP, which it indexes.
	    playerData.MyLevel = Mathf.Min(playerData.MyLevel + 1, Constants.LEVEL_EXP.Length - 1);
	    // The prefecture being worked toward becomes owned, and a new unowned one is picked as the
	    // next goal.
	    playerData.MyPrefectures.Add(playerData.CurrentPrefecture);
	    playerData.CurrentPrefecture = HelperScript.GetNextRandomPrefecture().Name;
	    playerData.CurrentExp = 0;
	    HelperScript.SaveMyData();
	    Debug.Log("level up, new prefecture: " + playerData.CurrentPrefecture);
	    return true;
	}

	HelperScript.SaveMyData();
	return false;

    }


}
