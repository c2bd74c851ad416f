/*
 * Builds a Prefecture through chained AddQuestion calls, each of which stores the prefecture's
 * Name as the answer.
 */
using UnityEngine;

public class PrefectureBuilder {

	private Prefecture prefecture;

	public PrefectureBuilder(string name, string region, string japanese, string kana) {
		prefecture = new Prefecture(name, region, japanese, kana);
	}

	public PrefectureBuilder AddQuestion(string question) {
		prefecture.AddQuestion (question, prefecture.Name);
		return this;
	}

	/// <summary>
	/// Returns the same instance the builder holds, so later AddQuestion calls still change it.
	/// </summary>
	public Prefecture Build() {
		return prefecture;
	}

}
