using UnityEngine;

public class PlatformScript : MonoBehaviour {

	private int platformWidth;
	private int row;

	public void SetPlatformWidth (int width) {
		platformWidth = width;
		GetComponent<BoxCollider2D> ().size = new Vector2 (width, 1);
	}

	/// <summary>
	/// Keeps the platform in its row i and puts it at a random x that keeps its whole width between
	/// the side walls.
	/// </summary>
	public void SetPlatformPosition (int i) {
		row = i;
		int xRandom = Random.Range (1, LevelGenerator.gameWidth - platformWidth);
		transform.position = new Vector2 (xRandom + platformWidth / 2f, transform.position.y);
		transform.parent.GetComponent<LevelGenerator> ().lastPlatformPosition = transform.position;
	}

	/// <summary>
	/// Like the coins, a platform leaving the bottom collider is lifted the full generated height
	/// and placed again.
	/// </summary>
	void OnTriggerExit2D (Collider2D other) {
		if (other.tag == "BottomCollider") {
			int height = LevelGenerator.gameHeight * LevelGenerator.distanceBetweenPlatforms;
			transform.Translate (new Vector2 (0, height));
			SetPlatformPosition (row + height);
		}
	}
}
