/*
 * Moves the 'My Map' camera between its starting view and a region's view. Start caps the aspect
 * ratio and records the original size and position. ZoomTo stores start, end and difference values
 * and switches to ZOOMING. Update then interpolates size and position linearly over ZOOM_TIME.
 * ResetCamera jumps straight back to the recorded original view.
 */
using UnityEngine;

//controlls the camera in the 'My Map' scene.
public class MapCameraController : MonoBehaviour {

    private const float ZOOM_TIME = 0.5f;
    private const float ZOOM_SIZE = 200;

    private enum STATE {
	WAIT,
	ZOOMING,
    }

    private float orthographicSize;
    private new Camera camera;
    private Vector3 originalPosition;
    private float originalSize;
    private STATE state;
    private Vector3 zoomStartPos, zoomEndPos, zoomDiffVector;
    private float zoomStartSize, zoomEndSize, zoomDiffSize;
    private float zoomCurrentTime;

    private void Start() {
	camera = GetComponent<Camera>();
	Debug.Log("camera current aspect ratio: " + camera.aspect);
	//limit the aspect ratio on wide devices.
	if (camera.aspect > 0.625f) {
	    // 0.625 is a 10:16 width-to-height ratio, so wider screens are drawn with that narrower
	    // ratio.
	    camera.aspect = 0.625f;
	}
	originalSize = camera.orthographicSize;
	originalPosition = gameObject.transform.localPosition;
    }

    private void Update() {
	if (state == STATE.ZOOMING) {
	    updateZoom();
	}
    }

    private void updateZoom() {
	zoomCurrentTime += Time.deltaTime;

	//zoom is done, set new position
	if (zoomCurrentTime >= ZOOM_TIME) {
	    state = STATE.WAIT;
	    camera.orthographicSize = zoomEndSize;
	    gameObject.transform.localPosition = zoomEndPos;
	//otherwise update position and size
	} else {
	    // Linear interpolation: 0.25 s into the 0.5 s zoom, t = 0.5, so the size is halfway, for
	    // example 5 + 0.5 * (2 - 5) = 3.5.
	    camera.orthographicSize = zoomStartSize + (zoomCurrentTime / ZOOM_TIME) * zoomDiffSize;
	    transform.localPosition = zoomStartPos + (zoomCurrentTime / ZOOM_TIME) * zoomDiffVector;
	}
    }

    public void ZoomTo(Region region) {
	// Starts from the camera's current size and position, so a zoom called mid-zoom continues
	// smoothly from where the camera is.
	zoomStartPos = camera.transform.localPosition;
	zoomEndPos = region.ZoomLocation;
	zoomDiffVector = zoomEndPos - zoomStartPos;
	zoomStartSize = camera.orthographicSize;
	zoomEndSize = region.ZoomSize;
	zoomDiffSize = zoomEndSize - zoomStartSize;
	zoomCurrentTime = 0;


	state = STATE.ZOOMING;
    }

    public void ResetCamera() {
	camera.orthographicSize = originalSize;
	gameObject.transform.localPosition = originalPosition;
	// Setting WAIT also cancels any zoom in progress, so Update no longer overrides the restored
	// view.
	state = STATE.WAIT;
    }
}
