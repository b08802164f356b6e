/*
 * Runs a collectible coin that adds points, shows the shared flying-point label at its position,
 * and moves itself back up the level when it leaves through the bottom collider.
 * ScoreManagement.coinInARow counts pickups in a row and picks the pickup sound. Once that count
 * reaches bonusModeLimit, every coin's Update turns on the animator's BonusMode flag and raises
 * the level speed.
 */
using UnityEngine;
using UnityEngine.UI;

public class CoinScript : MonoBehaviour {

	private GameObject flyingPoints;
	private Text pointText;

	public AudioClip[] coinSounds;
	private bool isUsed;
	private Animator anim;
	private LevelGenerator levelGenerator;

	void Awake () {
		anim = GetComponent<Animator> ();
		isUsed = false;
		flyingPoints = GameObject.FindGameObjectWithTag ("FlyingPoint");
		pointText = flyingPoints.GetComponentInChildren<Text>();
		levelGenerator = GameObject.Find ("Level").GetComponent<LevelGenerator> ();
	}

	void Update () {
		BonusMode ();
	}

	void OnTriggerEnter2D(Collider2D other) {
		if (other.tag == "Player" && !isUsed) {
			ScoreManagement.coinInARow++;
			PlayCoinSound();

			// Bonus mode pays 5 points per coin, otherwise 1.
			int pointAmount;
			if (anim.GetBool("BonusMode"))
				pointAmount = 5;
			else
				pointAmount = 1;

			ScoreManagement.score += pointAmount;

			pointText.text = "" + pointAmount;
			// Turning the shared label off and on again restarts it, even while it is still
			// showing from the last coin.
			flyingPoints.SetActive(false);
			flyingPoints.SetActive(true);
			flyingPoints.transform.position = transform.position;

			isUsed = true;
			// Only the renderer is hidden, so the trigger still fires, and isUsed blocks a second
			// pickup.
			transform.gameObject.renderer.enabled = false;
		}
	}

	void OnTriggerExit2D(Collider2D other) {
		if (other.tag == "BottomCollider") {	// Reset coin if destroyed
			if (!isUsed) {	// "If not used, the player missed it"
				ScoreManagement.coinInARow = 0;
			}
			// The integer Random.Range excludes its upper bound, so with gameWidth 14 xRandom is 1
			// to 12 and the coin lands at 1.5 to 12.5, clear of the wall columns.
			int xRandom = Random.Range(1, LevelGenerator.gameWidth - 1);
			// Moves the coin up 10 × 4 = 40 units, the full height of the generated column.
			transform.Translate(new Vector2(0, LevelGenerator.gameHeight * LevelGenerator.distanceBetweenPlatforms));
			transform.position = new Vector2(xRandom + 0.5f, transform.position.y);

			isUsed = false;
			transform.gameObject.renderer.enabled = true;
		}

	}

	void BonusMode () {
		if (ScoreManagement.coinInARow >= ScoreManagement.bonusModeLimit) {
			anim.SetBool ("BonusMode", true);
			levelGenerator.levelSpeed = 2.5f;
		} else {
			anim.SetBool ("BonusMode", false);
			levelGenerator.levelSpeed = 2f;
		}
	}

	void PlayCoinSound () {
		// Counts 1 to 3 pick clips 0 to 2 and any higher count picks clip 3, so coinSounds needs
		// four entries.
		switch (ScoreManagement.coinInARow) {
		case 1:
			AudioManager.PlayEffectAtPoint(coinSounds[0]);
			break;
		case 2:
			AudioManager.PlayEffectAtPoint(coinSounds[1]);
			break;
		case 3:
			AudioManager.PlayEffectAtPoint(coinSounds[2]);
			break;
		default:
			AudioManager.PlayEffectAtPoint(coinSounds[3]);
			break;
		}
	}
}
