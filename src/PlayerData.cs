using System.Collections.Generic;
using UnityEngine;

//class can be used to store player's personalized data; 
[System.Serializable]
public class PlayerData {

	/// <summary>
	/// MyLevel is used as an index into Constants.LEVEL_EXP.
	/// </summary>
	public int MyLevel;
	public int CurrentExp;
	public List<string> MyPrefectures = new List<string>();
	/// <summary>
	/// Name of the prefecture the player is currently earning experience toward.
	/// </summary>
	public string 	CurrentPrefecture = "Hokkaido";
}
