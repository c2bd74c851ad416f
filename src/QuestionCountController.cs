/*
 * Popup that shows itself on Init, hides on back, and hands the chosen question count to the
 * callback given to Init.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public class QuestionCountController : MonoBehaviour {
	private Action<int> callback;

	void Start () {
	
	}

	public void OnBackClicked() {
		gameObject.SetActive(false);
	}

	public void Init(Action<int> callback) {
		this.callback = callback;
		gameObject.SetActive(true);
	}

	public void OnQuestionCountButtonClicked(int count) {
		// Init must have run first, since callback is only set there.
		callback(count);
	}
}
