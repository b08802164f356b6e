using UnityEngine;

public class CloudCollisionScript : MonoBehaviour {


	// Use this for initialization
	void Start () {
		//set collider to be camera view size
		BoxCollider2D collider = GetComponent<BoxCollider2D> (); 
		collider.size = new Vector2 (Camera.main.orthographicSize*2*Camera.main.aspect , Camera.main.orthographicSize*2);
		collider.center = new Vector2 (Camera.main.transform.position.x, Camera.main.transform.position.y);
	}

	/// <summary>
	/// A cloud leaving the view-sized trigger is moved back to the left edge with a fresh speed.
	/// </summary>
	void OnTriggerExit2D(Collider2D other){
		if (other.tag == "Cloud") {
			//set to another position
			other.gameObject.GetComponent<CloudScript>().setCloudPosition();
			other.gameObject.GetComponent<CloudScript>().SetCloudSpeed();
		}
	}
}
