using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections.Generic;

//each scene should extend from this class
//it provides some common controls for the scene such as the escape key being pressed
public abstract class GameScene : MonoBehaviour {

    /// <summary>
    /// Subclasses decide what "back" means for their scene.
    /// </summary>
    public abstract void OnBackButtonClicked();

    //update must be here to check escape key is pressed.
    public void Update() {

	//escape key (also the Android back button) or 'a' triggers the back action
	if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.A)) {
	    Debug.Log("OnKeyCodeEscaped clicked");
	    OnBackButtonClicked();
	}
    }

    //checks if the first touch is currently over a UI element
    protected bool isUiTouch() {
	if (Input.touchCount == 0) {
	    return false;
	}

	// Raycasts the first touch against UI through the current EventSystem; any hit counts as a UI
	// touch.
	PointerEventData pointerEventData = new PointerEventData(EventSystem.current);
	pointerEventData.position = Input.GetTouch(0).position;

	List<RaycastResult> results = new List<RaycastResult>();
	EventSystem.current.RaycastAll(pointerEventData, results);
	return results.Count > 0;
    }

}
