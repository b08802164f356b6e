/*
 * Drifts a cloud to the right at a random speed between minSpeed and maxSpeed, with its vertical
 * velocity set to a tenth of the "Level" object's vertical velocity; setCloudPosition moves the
 * cloud back to just past the left edge of the view.
 */
using UnityEngine;

public class CloudScript : MonoBehaviour {

	private Rigidbody2D levelRidgidbody;
	public float minSpeed = 0.1f;
	public float maxSpeed = 0.3f;
	private BoxCollider2D boxCollider;
	void Start () {
		SetCloudSpeed ();
		boxCollider =GetComponent<BoxCollider2D>();
		GameObject level = GameObject.Find ("Level");
		if (level)
			levelRidgidbody = level.GetComponent<Rigidbody2D> ();
	}

	void FixedUpdate () {
		if (levelRidgidbody)
			rigidbody2D.velocity = new Vector2 (rigidbody2D.velocity.x, levelRidgidbody.velocity.y * 0.1f);
	}

	public void setCloudPosition(){
		//set to another position
		//clouds a little bit to left
		float newX =-(Camera.main.orthographicSize*Camera.main.aspect+boxCollider.bounds.size.x /2 - Camera.main.transform.position.x);
		float newY = Random.Range(Camera.main.orthographicSize*2*0.3f,Camera.main.orthographicSize*2);
		transform.position = new Vector2 (newX , newY);
		//to the left side
	}
	public void SetCloudSpeed()
	{
		float speed= Random.Range (minSpeed, maxSpeed);
		rigidbody2D.velocity = new Vector2 (speed, 0);
	}
}
