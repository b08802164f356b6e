/*
 * Controls the game-over flow for a run. Died captures a screenshot, counts deaths in PlayerPrefs
 * and sends analytics events. After the ads and a 1.5 s wait it shows the death screen, where the
 * buttons share the screenshot and score, open the leaderboard, restart or return to the menu.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class GameController : MonoBehaviour {

	private PopupManagement popupManagement;

	public GameObject deathScreen;
	public AudioClip buttonClickClip;
	public AudioClip inGameMusic;

	private Animator scoreAnim;

	/* Screenshot */
	private Texture2D screenshot;

	private GameObject leaderboardObj;

	void Awake () {
		scoreAnim = (Animator)GameObject.Find ("Score").GetComponent (typeof(Animator));
		// The score animator stays off until Died turns it on.
		scoreAnim.enabled = false;
	}

	void Start () {
		MopubScript.RequestInterstitialAd();
		MopubScript.CreateBanner ();
		deathScreen.SetActive(false);
		AudioManager.PlayBackgroundMusic(AudioManager.audioSource, inGameMusic);
	}

	/// <summary>
	/// On resume, the button is found only while the death screen is active, because
	/// GameObject.Find skips inactive objects. The screen is then refreshed after the sign-in
	/// attempt, whatever the result.
	/// </summary>
	void OnApplicationPause (bool pause) {
		if (!pause) {
			if (GameObject.Find("Leaderboard")) {
				Social.localUser.Authenticate( (bool success) => { ShowDeathScreen(); });
			}
		}
	}

	public void Died()
	{
		// The screenshot stays null until this coroutine runs at the end of the frame, so sharing
		// before then passes null.
		StartCoroutine (TakeScreenshot ());

		// Send analytics data
		int deathCount = PlayerPrefs.GetInt ("DeathCount", 0);
		deathCount = deathCount + 1;
		PlayerPrefs.SetInt ("DeathCount", deathCount);

		GA.API.Design.NewEvent("Game:GameOver:Score", ScoreManagement.score);
		
		if (ShouldSendData(deathCount)) {
			GA.API.Design.NewEvent("Game:GameOver:DeathNum" + deathCount, ScoreManagement.score);		
		}

		scoreAnim.enabled = true;
	}

	/// <summary>
	/// Grows x to the largest power of ten that keeps x × 10 below deathNum. The result is that
	/// deaths 1 to 10 all report, then every multiple of 10 up to 100, then of 100 up to 1000. For
	/// 110, x becomes 100 and 110 % 100 = 10, so it returns false.
	/// </summary>
	bool ShouldSendData(int deathNum) {
		int x = 1;

		while (x * 10 < deathNum) {
			x *= 10;
		}
		
		if (deathNum % x == 0)
			return true;
		else return false;
	}

	public void Restart () {
		AudioManager.PlayButtonSound ();

		// Both logs print the same time because StartCoroutine returns at the first yield, and the
		// reload comes 0.5 s later.
		Debug.Log (Time.time);
		StartCoroutine (gameOverCoroutine ());
		Debug.Log (Time.time);

		MopubScript.DestroyBanner ();
	}

	private IEnumerator gameOverCoroutine () {
		yield return new WaitForSeconds (0.5f);
		Application.LoadLevel (Application.loadedLevel);
	}

	public void FacebookShare () {
		string shareText = GetShareText ();
		Debug.Log (shareText);
		AudioManager.PlayButtonSound ();
		SPShareUtility.FacebookShare (shareText, screenshot);
		GA.API.Design.NewEvent("Share:Facebook");
	}
	
	public void TwitterShare () {
		string shareText = GetShareText ();
		AudioManager.PlayButtonSound ();
		SPShareUtility.TwitterShare (shareText, screenshot);
		GA.API.Design.NewEvent("Share:Twitter");
	}
	
	public void InstagramShare () {
		string shareText = GetShareText ();
		AudioManager.PlayButtonSound ();
		SPInstagram.Share (screenshot, shareText);
		GA.API.Design.NewEvent("Share:Instagram");
	}
	
	public void MessageShare () {
		string shareText = GetShareText ();
		AudioManager.PlayButtonSound ();
		SPShareUtility.ShareMedia (shareText, shareText);
		GA.API.Design.NewEvent("Share:Other");
	}

	public string GetShareText() {
		int score = ScoreManagement.score;
		string endingChar = (score == 1) ? "" : "s";
		string shareUrl = "http://goaty.example/download/";
		return "I reached " + score + " point" + endingChar + " in Goaty! Try to beat me. Download it here for FREE \n" + shareUrl;
	}

	public void Toplist (Image image) {
		AudioManager.PlayButtonSound ();
		SocialScript.ShowLeaderboard(image);
	}

	public void Menu () {
		AudioManager.PlayButtonSound ();
		StartCoroutine (MenuCoroutine ());
	}
	
	private IEnumerator MenuCoroutine () {
		yield return new WaitForSeconds (0.5f);
		MopubScript.DestroyBanner ();
		Application.LoadLevel ("StartScreen");
	}
	
	// Set leaderboard button color according to logged in status
	public void ShowDeathScreen() {
		// The death screen is activated first so the following Find can reach the button.
		deathScreen.SetActive(true);
		leaderboardObj = GameObject.Find ("Leaderboard");
		Image image = leaderboardObj.transform.FindChild("Image").GetComponent<Image>();

		if (Social.localUser.authenticated) {
			image.sprite = Resources.Load<Sprite>("Sprites/button-orange");
			leaderboardObj.transform.FindChild ("Sun").gameObject.SetActive (true);
		} else {
			image.sprite = Resources.Load<Sprite>("Sprites/button-grey");
			leaderboardObj.transform.FindChild("Sun").gameObject.SetActive(false);
		}
	}

	private IEnumerator TakeScreenshot ()
	{
		// Waiting for the end of the frame lets ReadPixels copy the fully rendered frame.
		yield return new WaitForEndOfFrame ();

		int width = Screen.width;
		int height = Screen.height;
		screenshot = new Texture2D (width, height, TextureFormat.RGB24, false);
		screenshot.ReadPixels (new Rect (0, 0, width, height), 0, 0);

		// The ads show right after the capture, so they do not appear in the screenshot.
		MopubScript.showInterstitialAd();
		MopubScript.ShowBanner ();
		yield return new WaitForSeconds (1.5f);
		ShowDeathScreen ();
	}
}
