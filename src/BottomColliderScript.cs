/*
 * Resizes this collider to one unit tall, spanning local x from zero to twice the camera width.
 */
using UnityEngine;

public class BottomColliderScript : MonoBehaviour {

	void Start () {
		BoxCollider2D bottomColl = GetComponent<BoxCollider2D> ();
		bottomColl.center = new Vector2 (CameraSetup.cameraWidth, -bottomColl.bounds.size.y / 2);
		bottomColl.size = new Vector2 (CameraSetup.cameraWidth * 2, 1);
	}
}
