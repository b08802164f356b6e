using UnityEngine;

public class AddSplashScript : MonoBehaviour {

	private GameObject splashObject;
	private Animator splashAC;
	private BoxCollider2D boxCollider;
	private AnimationState state;
	
	/// <summary>
	/// Assumes one object named Splash exists in the scene.
	/// </summary>
	void Start () {
		splashObject = GameObject.Find ("Splash");
		splashAC = splashObject.GetComponent<Animator>();
		boxCollider = GetComponent<BoxCollider2D>();
	}
	
	/// <summary>
	/// Moves the shared splash to the player's x at this collider's vertical centre and restarts
	/// its current animation state; the run ends there.
	/// </summary>
	void OnTriggerEnter2D(Collider2D other) {
		if (other.tag == "Player") {
			splashObject.transform.position = new Vector2(other.transform.position.x, boxCollider.bounds.center.y);
			splashAC.Play(0, -1, 0f);
			ScoreManagement.saveHighscore();
			GameObject.Find("GameController").GetComponent<GameController>().Died();
		}
	}
}
