/*
 * Pairs a question text with its answer text.
 */
using UnityEngine;

public class Question {
	public string TheQuestion;
	public string TheAnswer;

	public Question(string question, string answer) {
		TheQuestion = question;
		TheAnswer = answer;
	}
}
