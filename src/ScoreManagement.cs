/*
 * Holds the score, the high score and the coin streak as statics shared with the coin and game
 * scripts. Start resets the score and streak and loads the stored high score. LateUpdate refreshes
 * both labels.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreManagement : MonoBehaviour {

	public static int score;
	public static int highscore;

	public static int coinInARow;
	public static int bonusModeLimit = 3; //change number value to desired amount of coins needed for bonus mode

	private Text textScore;
	private Text textHighscore;

	void Start () {
		textScore = GameObject.Find("Score").GetComponent<Text>();
		textHighscore = GameObject.Find("Highscore").GetComponent<Text>();
		score = 0;
		coinInARow = 0;
		highscore = PlayerPrefs.GetInt("Highscore",0);
		textHighscore.text = "" + highscore;
	}
	
	void LateUpdate () {
		// The high score follows the score live, so at death they are equal on a new record, and
		// the >= check in saveHighscore stores it. The label width is 31 per character, so "123"
		// gets 93.
		if (score > highscore) {
			highscore = score;
			textHighscore.text = "" + highscore;
		}
		
		// Uppdatera textens storlek utifrån antalet tecken
		textHighscore.rectTransform.sizeDelta = new Vector2(31 * textHighscore.text.Length, textHighscore.rectTransform.sizeDelta.y);
		
		textScore.text = "" + score;
	}

	public static void saveHighscore() {
		if (score >= highscore) {
			PlayerPrefs.SetInt("Highscore",score);
		}
		
		SocialScript.ReportScore(score);
	}
}
