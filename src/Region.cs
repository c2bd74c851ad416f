/*
 * Names a map region and gives the camera size and position used when zooming into it.
 */
using UnityEngine;

public class Region {

	public string RegionName;
	public float ZoomSize;
	public Vector2 ZoomLocation;

	public Region(string regionName, float zoomSize, Vector2 zoomLocation) {
		RegionName = regionName;
		ZoomSize = zoomSize;
		ZoomLocation = zoomLocation;
	}
}
