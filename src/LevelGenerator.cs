/*
 * Builds the level once at start: water, a start platform, and 40 rows (gameHeight ×
 * distanceBetweenPlatforms) with a wall pair on every row, a three-wide platform on every fourth
 * row and a coin on every tenth. Everything except the water is parented to this object.
 * FixedUpdate then moves the object's rigidbody down at levelSpeed, which CoinScript switches
 * between 2 and 2.5, so the whole column scrolls together.
 */
using UnityEngine;

public class LevelGenerator : MonoBehaviour {

	public static int gameWidth = 14;	// Width in number of blocks
	public static int gameHeight = 10;	// Height in number of blocks
	public static int distanceBetweenPlatforms = 4;
	public float levelSpeed;	// Number of blocks per second
	public float currentSpeed;
	public GameObject platform;
	public GameObject wall;
	public GameObject sideWall;
	public GameObject coin;
	public GameObject water;
	public GameObject startPlatform;
	public AudioClip startgong;

	public float maxSpeed = 5f;
	public float acceleration = 2f;

	[HideInInspector]
	public Vector2 lastPlatformPosition;

	void Start () {
		AudioManager.PlayEffectAtPoint(startgong);
		// Platforms start 10 units below the bottom edge of the camera view and climb one unit per
		// row.
		float platformLocation = Camera.main.transform.position.y - CameraSetup.cameraHeight / 2 - 10;
		GameObject water = Instantiate (this.water) as GameObject;
		water.transform.position = new Vector2 (Camera.main.transform.position.x, 0);

		EdgeCollider2D startEdges = startPlatform.GetComponent<EdgeCollider2D>();
		// The edge is set on the prefab before cloning, so the copy gets a line across the full
		// width at height 2.
		startEdges.points = new Vector2[]{new Vector2(0,2), new Vector2(gameWidth, 2)};

		GameObject startPlatformTemp = Instantiate (startPlatform) as GameObject;
		startPlatformTemp.transform.position = new Vector2 (0, 0);
		startPlatformTemp.transform.parent = transform;

		for (int i = 1; i <= gameHeight * distanceBetweenPlatforms; i++) {	// We want to generate a certain amount of blocks

			// With distance 4 this places platforms on rows 4, 8, …, 40, giving ten in all.
			if (i % distanceBetweenPlatforms == 0) { // We dont want a platform at every distance y
				GameObject platform = Instantiate (this.platform, new Vector2 (0, platformLocation + i), Quaternion.identity) as GameObject;
				PlatformScript platformScript = platform.GetComponent<PlatformScript>();
				
				platform.transform.parent = transform;
				platform.name = "Platform";
				
				int width = 3;	// Width of platform
				platformScript.SetPlatformWidth(width);
				platformScript.SetPlatformPosition(i);
			}

			if (i % 10 == 0) {	// We want a coin at every tenth block
				GameObject coin = Instantiate (this.coin, new Vector2 (0,  platformLocation + i), Quaternion.identity) as GameObject;
				int xRandom = Random.Range(1, gameWidth -1);
				// The spawn position is overwritten, so coins sit at row i + 0.5 and ignore
				// platformLocation, unlike the platforms.
				coin.transform.position = new Vector2(xRandom + 0.5f, i + 0.5f);
				coin.transform.parent = transform;
				coin.name = "Coin";
			}

			// Create the left side wall
			GameObject wall = Instantiate (this.wall, new Vector2 (0.5f, i), Quaternion.identity) as GameObject;
			wall.transform.parent = transform;
			wall.name = "Wall";
			GameObject sideWall = Instantiate (this.sideWall, new Vector2 (0.5f, i), Quaternion.identity) as GameObject;
			sideWall.transform.parent = wall.transform;
			sideWall.name = "SideWall";
			// The remainder i % 3 cycles through three sprite indexes up the wall.
			sideWall.GetComponent<SideWallScript>().setSprite(i%3);



			// Create the right side wall
			GameObject wall_2 = Instantiate (this.wall, new Vector2 (gameWidth - 0.5f, i), new Quaternion(0,180,0,0)) as GameObject;
			wall_2.transform.parent = transform;
			wall_2.name = "Wall";
			GameObject sideWall_2 = Instantiate (this.sideWall, new Vector2 (gameWidth - 0.5f, i), new Quaternion(0,180,0,0)) as GameObject;
			sideWall_2.transform.parent = wall_2.transform;
			sideWall_2.name = "SideWall";
			sideWall_2.GetComponent<SideWallScript>().setSprite(i%3);
		}

	}

	void FixedUpdate () {
		// Velocity is set again every physics step, so speed changes made by the coins apply
		// within one step.
		SetLevelSpeed (levelSpeed);
	}

	public void SetLevelSpeed(float currentSpeed) {
		rigidbody2D.velocity = -Vector2.up * currentSpeed;
	}
}
