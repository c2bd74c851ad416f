/*
 * Controls one region sprite whose child objects are its prefectures, switching between showing
 * the region and showing coloured prefectures and finding which child a point falls on. Each child
 * needs a SpriteRenderer, a Collider2D and a HighlightedPrefectureScript, and its object name must
 * equal a prefecture Name.
 */
using UnityEngine;

public class RegionController : MonoBehaviour {

	private SpriteRenderer 	myRenderer;
	private Color			myColor;

	void Awake() {
		myRenderer = GetComponent<SpriteRenderer>();
		// The starting colour is kept so that alpha-only changes and ResetRegion can restore it.
		myColor = myRenderer.color;
	}

	public void RegionClicked() {
		// Alpha 0 hides the region sprite while keeping its colour.
		myRenderer.color = new Color(myColor.r, myColor.g, myColor.b, 0.0f);
	}

	public void ResetRegion() {
		myRenderer.color = myColor;
		gameObject.GetComponent<Collider2D>().enabled = true;
		foreach (Transform child in gameObject.transform) {
			child.GetComponent<SpriteRenderer>().color = new Color(1.0f, 1.0f, 1.0f);
			child.GetComponent<HighlightedPrefectureScript>().Disable();
		}
	}

	/// <summary>
	/// When true, the collider is off, the sprite is hidden and each prefecture gets the next
	/// colour from HelperScript; when false, the collider is on, the prefectures are white and the
	/// sprite is transparent white.
	/// </summary>
	public void SetClicked(bool clicked) {
		if (clicked) {
			gameObject.GetComponent<Collider2D>().enabled = false;
			myRenderer.color = new Color(myColor.r, myColor.g, myColor.b, 0.0f);
			foreach (Transform child in gameObject.transform) {
				child.GetComponent<SpriteRenderer>().color = HelperScript.GetNextColor();
			}
		} else {
			gameObject.GetComponent<Collider2D>().enabled = true;
			foreach (Transform child in gameObject.transform) {
				child.GetComponent<SpriteRenderer>().color = new Color(1.0f, 1.0f, 1.0f);
			}
			myRenderer.color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
		}
	}

	public bool Overlaps(Vector3 position) {
		return gameObject.GetComponent<Collider2D>().
			OverlapPoint(position);
	}

	public void HideOverlay() {
		Debug.Log("myrenderer: " + myRenderer);
		myRenderer.color = new Color(myColor.r, myColor.g, myColor.b, 0.0f);
	}

	//returns prefecture being clicked, null if not any
	public Prefecture PrefectureClicked(Vector3 position) {
		// Returns the first child in transform order whose collider contains the point, looked up
		// by the child object's name.
		foreach (Transform child in gameObject.transform) {
			if (child.GetComponent<Collider2D>().OverlapPoint(position)) {
				return HelperScript.GetPrefectureByName(child.gameObject.name);
			}
		}
		return null;
	}

	//make only a specific prefecture visible
	public void SetOnlyPrefecture(Prefecture prefecture) {
		myRenderer.color = new Color(myColor.r, myColor.g, myColor.b, 0.0f);
		foreach (Transform child in gameObject.transform) {
			if (child.name == prefecture.Name) {
				child.GetComponent<SpriteRenderer>().color = HelperScript.GetNextColor();
			} else {
				child.GetComponent<SpriteRenderer>().color = Color.white;
			}
		}
	}

	//make a specific prefecture visible
	public void SetPrefecture(Prefecture prefecture) {
		// Unlike SetOnlyPrefecture, this leaves the region sprite and the other children's colours
		// as they were.
		foreach (Transform child in gameObject.transform) {
			if (child.name == prefecture.Name) {
				child.GetComponent<SpriteRenderer>().color = HelperScript.GetNextColor();
				break;
			}
		}
	}

	public void HighlightPrefecture(Prefecture prefecture, Color color) {
		foreach (Transform child in gameObject.transform) {
			if (child.name == prefecture.Name) {
				child.GetComponent<SpriteRenderer>().color = color;
				// Stops at the first child named like the prefecture, and leaves a region without
				// one unchanged.
				child.gameObject.GetComponent<HighlightedPrefectureScript>().Enable();
				break;
			}
		}
	}

}
