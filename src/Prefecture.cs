/*
 * Holds one prefecture's names, region, population, area and quiz questions, and loads its sprite
 * from Resources by region and name.
 */
using System.Collections.Generic;
using UnityEngine;

public class Prefecture {
	public string	Name;
	public string	NameKanji;
	public string	NameKana;
	public string   Region;
	public string   RegionKanji;
	public string	RegionKana;
	public int		Population;
	public float	Area		= 0.0f;

	/// <summary>
	/// Filled only through AddQuestion.
	/// </summary>
	private List<Question> questionList = new List<Question>();

	public Prefecture() {
		
	}

	public Prefecture(string name, string region, string kanji, string kana) {
		Name = name;
		Region = region;
		NameKanji = kanji;
		NameKana = kana;
	}

	public void AddQuestion(string question, string answer) {
		questionList.Add(new Question(question, answer));
	}

	/// <summary>
	/// Two prefectures match when their Name strings match; other fields are ignored, and a null
	/// argument throws.
	/// </summary>
	public bool Equals(Prefecture p2) {
		return Name.Equals(p2.Name);
	}

	public Sprite GetSprite() {
		// Loads the sprite at Sprites/<Region>/<Name>, so the asset folder and file names must
		// match these fields exactly.
		return Resources.Load<Sprite>("Sprites/"  + Region + "/" + Name);
	}

	public override string ToString () {
		return string.Format ("Name: {0}, NameKana: {1}, NameKanji: {2} || Region: {3}, RegionKana: {4}, RegionKanji: {5} || Population: {6}, Area: {7}", Name, NameKana, NameKanji, Region, RegionKana, RegionKanji, Population, Area);
	}
}
