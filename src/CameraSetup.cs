using UnityEngine;

public class CameraSetup : MonoBehaviour {

	[HideInInspector]
	public static float cameraHeight;
	
	[HideInInspector]
	public static float cameraWidth;

	/// <summary>
	/// Runs in Awake so cameraHeight and cameraWidth are set before other Start methods read them.
	/// </summary>
	void Awake () {
		float aspectRatio = (float)Screen.width / Screen.height;

		// Calculate the height of the orthographic camera needed to cover gameWidth units horizontally
		// This way the entire gameWidth will be shown on camera

		// height = width(blocks) / aspect => Cover entire width horizontally
		cameraHeight = LevelGenerator.gameWidth / aspectRatio;

		// Height is at least 15 units; with a width of 14 that means aspect ratios wider than
		// 14/15 show extra space at the sides.
		if (cameraHeight < 15) {	// If the camera is too narrow, we want to cover more space vertically
			cameraHeight = 15;
			camera.orthographicSize = cameraHeight / 2;
		} else {
			// OrthoSize = measured as radius, i.e. half of height
			camera.orthographicSize = cameraHeight / 2;
		}

		// Width in number of units that is shown on the camera
		cameraWidth = camera.orthographicSize * aspectRatio;
		// Camera sits centred on the play area with its bottom edge at y 0.
		transform.position = new Vector3(LevelGenerator.gameWidth / 2, cameraHeight / 2, -10);
	}
}
