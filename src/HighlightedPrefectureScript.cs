/*
 * Pulses a sprite's alpha so a prefecture looks highlighted. Enable sets a random starting alpha
 * and direction, and Update then moves alpha between MIN_ALPHA and 1 at alphaTimeMultiplier per
 * second. Disable stops the pulsing, leaving the last alpha in place.
 */
using UnityEngine;

public class HighlightedPrefectureScript : MonoBehaviour {

    const float HIGHLIGHT_TIME = 1.0f;
    const float MIN_ALPHA = 0.75f;

    private SpriteRenderer spriteRenderer;
    private bool increasing;
    private float alphaTimeMultiplier;
    private float currentAlpha = 1.0f;
    public Color baseColor;

    private bool enabled;

    private void init() {
	// The start value may be below MIN_ALPHA; if it is moving down, it snaps to 0.75 on the first
	// frame, and if moving up, it climbs from there.
	currentAlpha = Random.Range(0.51f, 1.0f);
	increasing = Random.value > 0.5f ? true : false;
	// At 0.25 per second, one sweep from 0.75 to 1 takes about one second.
	alphaTimeMultiplier = 0.25f;
	spriteRenderer = gameObject.GetComponent<SpriteRenderer>();
	// The current sprite colour is captured here, so only its alpha is changed afterwards.
	baseColor = spriteRenderer.color;
	enabled = true;
	gameObject.SetActive(true);
    }
    private	void Update () {

	if (!enabled) {
	    return;
	}
	if (increasing) {
	    currentAlpha += Time.deltaTime * alphaTimeMultiplier;
	    if (currentAlpha >= 1.0f) {
		currentAlpha = 1.0f;
		increasing = false;
	    }
	} else {
	    currentAlpha -= Time.deltaTime * alphaTimeMultiplier;
	    if (currentAlpha <= MIN_ALPHA) {
		currentAlpha = MIN_ALPHA;
		increasing = true;
	    }
	}

	baseColor.a = currentAlpha;
	spriteRenderer.color = baseColor;
    }

    //called by other scripts to enable and disable the highlight
    public void Disable() {
	enabled = false;
    }
    public void Enable() {
	init();
    }
}
