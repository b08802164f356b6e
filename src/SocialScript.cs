/*
 * Activates Google Play Games behind Unity's Social API. Its static helpers show the leaderboard,
 * sign in while recolouring the given button orange on success or grey on failure, and report
 * scores.
 */
using UnityEngine;
using UnityEngine.UI;
using GooglePlayGames;

public class SocialScript : MonoBehaviour {

	void Awake () {
		PlayGamesPlatform.Activate ();
	}

	public static void ShowLeaderboard(Image image) {
		if (Social.localUser.authenticated) {
			// show leaderboard UI
			((PlayGamesPlatform)Social.Active).ShowLeaderboardUI(
				"YOUR_LEADERBOARD_ID");
		}
		else {	// Login if not authenticated
			LoginToGameCenter(image);
		}
	}
	
	public static void LoginToGameCenter(Image image) {
		Social.localUser.Authenticate((bool success) => {
			if (success) {
				image.sprite = Resources.Load<Sprite>("Sprites/button-orange");
				}
			else {
				image.sprite = Resources.Load<Sprite> ("Sprites/button-grey");
			}
		});
	}
	
	/// <summary>
	/// Scores are dropped without retry when the user is not signed in.
	/// </summary>
	public static void ReportScore(int score){
		if (Social.localUser.authenticated) {
			Social.ReportScore (score, "YOUR_LEADERBOARD_ID", (bool success) => {
			});
		}
	}
}
