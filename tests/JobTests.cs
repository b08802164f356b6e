/*
 * Drives the game's scenes through text commands and checks both what they print and the state of
 * the objects they leave. The constructor sends console output into a buffer, wipes saved
 * preferences and the signed-in account, then starts the program, so every test begins at the
 * menu. Do clears that buffer before feeding its lines to Program.Do, so each call returns only
 * its own output. Level, Die and Touch build runs from Do, while Get and All find objects by name.
 * Assertions pair printed lines such as "sound ..." or "analytics ..." with statics like
 * ScoreManagement.score.
 */
using System;
using System.IO;
using System.Linq;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The scripts keep statics, so the tests run one at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Each test starts the example afresh on a 1080x1920 screen, with no saved preferences and no
/// account on the phone, and plays the jobs through its scenes as a user would.
/// </summary>
public class JobTests {

	/// <summary>
	/// Do clears this before each batch, so output from an earlier step never satisfies a later
	/// assertion.
	/// </summary>
	private readonly StringWriter output = new ();

	public JobTests () {
		// Redirection comes before Program.Start so that start-up output is captured in the same
		// buffer rather than going to the real console.
		Console.SetOut (output);
		PlayerPrefs.DeleteAll ();
		// With no account, leaderboard buttons stay grey until a test issues "account name".
		PlayGamesPlatform.account = null;
		// An empty argument list gives the default screen; tests that need another size pass one,
		// e.g. "1080x1080", in a second Start.
		Program.Start (new string[0]);
	}

	/// <summary>
	/// Types the lines and returns what they printed.
	/// </summary>
	private string Do (params string[] lines) {
		output.GetStringBuilder ().Clear ();
		foreach (string line in lines)
			Program.Do (line);
		return output.ToString ();
	}

	/// <summary>
	/// Starts the game and runs the level's first frame.
	/// </summary>
	private string Level () {
		// The level loads 0.5 s after the press (still scene 0 at 0.48 s, scene 1 at 0.50 s), so
		// 0.52 s is one 0.02 s step past the load.
		return Do ("StartGame", "wait 0.52");
	}

	private string Die () {
		// The splash test finds the splash at (3, 0), so this position is in the water; one 0.02 s
		// step lets the collision end the run.
		return Do ("player 3 0", "wait 0.02");
	}

	private static T Get<T> (string name) where T : Component {
		// If no object has that name, Find returns null and the lookup throws, so a missing object
		// fails the test right here.
		return GameObject.Find (name).GetComponent<T> ();
	}

	private static GameObject[] All (string name) {
		// Sorting by height makes index 0 the lowest copy, e.g. coins come back at 10.5, 20.5,
		// 30.5, 40.5.
		return Engine.objects.Where (obj => obj.name == name).OrderBy (obj => obj.transform.position.y).ToArray ();
	}

	private string Touch (GameObject coin) {
		// Moving the player onto the coin and stepping once lets the physics contact fire.
		GameObject.Find ("Player").transform.position = coin.transform.position;
		return Do ("wait 0.02");
	}

	[Fact]
	public void StartGameLoadsTheLevelHalfASecondAfterTheButtonSound () {
		Assert.StartsWith ("sound pressbutton\n", Do ("StartGame", "wait 0.48"));
		Assert.Equal (0, Application.loadedLevel);
		Do ("wait 0.02");
		Assert.Equal (1, Application.loadedLevel);
	}

	[Fact]
	public void CreditsShowsThenHidesThePopup () {
		Assert.Equal ("sound pressbutton\n", Do ("CreditsPressed"));
		Assert.NotNull (GameObject.Find ("Credits"));
		Do ("CreditsPressed");
		Assert.Null (GameObject.Find ("Credits"));
	}

	[Fact]
	public void WebPagesAreOpened () {
		Assert.Equal ("open fb://profile/000000000000000\nopen http://twitter.com/\nopen http://studio.example/\n", Do ("FacebookPage", "TwitterPage", "LanneroPage"));
	}

	[Fact]
	public void MusicButtonSwitchesMusicOffAndOn () {
		// Music starts on, so the first press turns it off (on = 0) and the second turns it back
		// on (on = 1); volume and the saved int follow the same 0/1.
		foreach (int on in new[] { 0, 1 }) {
			Do ("MuteMusicPressed");
			Assert.Equal (on == 1, AudioManager.musicOn);
			Assert.Equal (on == 1 ? "music-on" : "music-off", Get<Image> ("MuteMusicPressed").sprite.name);
			Assert.Equal (on, AudioManager.audioSource.volume);
			Assert.Equal (on, PlayerPrefs.GetInt ("musicOn", -1));
		}
	}

	[Fact]
	public void EffectsButtonSilencesEffectsUntilSwitchedOn () {
		// Neither the mute press nor the Credits press prints a sound, which shows that button
		// sounds are silenced while effects are off.
		Assert.Equal ("", Do ("MuteSoundFxPressed", "CreditsPressed"));
		Assert.Equal ("effects-off", Get<Image> ("MuteSoundFxPressed").sprite.name);
		Assert.Equal (0, PlayerPrefs.GetInt ("soundFXOn", -1));
		// Switching effects back on plays the sound of that same press.
		Assert.Equal ("sound pressbutton\n", Do ("MuteSoundFxPressed"));
		Assert.Equal ("effects-on", Get<Image> ("MuteSoundFxPressed").sprite.name);
		Assert.Equal (1, PlayerPrefs.GetInt ("soundFXOn", -1));
	}

	[Fact]
	public void StartRestoresSavedOffSwitches () {
		PlayerPrefs.SetInt ("musicOn", 0);
		PlayerPrefs.SetInt ("soundFXOn", 0);
		// A second Start is needed because the constructor's Start ran before these preferences
		// were saved.
		Program.Start (new string[0]);
		Assert.Equal ((false, false, 0f), (AudioManager.musicOn, AudioManager.effectOn, AudioManager.audioSource.volume));
		Assert.Equal ("music-off", Get<Image> ("MuteMusicPressed").sprite.name);
		Assert.Equal ("effects-off", Get<Image> ("MuteSoundFxPressed").sprite.name);
	}

	[Fact]
	public void LeaderboardSignsInThenShowsTheBoard () {
		// Without an account the press leaves the button grey; after "account ann" a press turns
		// it orange, and only the next press opens the board.
		Do ("LeaderboardPressed");
		Assert.Equal ("button-grey", Get<Image> ("LeaderboardPressed").sprite.name);
		Do ("account ann", "LeaderboardPressed");
		Assert.Equal ("button-orange", Get<Image> ("LeaderboardPressed").sprite.name);
		Assert.Contains ("leaderboard YOUR_LEADERBOARD_ID:", Do ("LeaderboardPressed"));
	}

	[Fact]
	public void CameraFitsTheScreen () {
		Level ();
		// The view is 14 units wide, so at 1080 / 1920 = 0.5625 it is 14 / 0.5625 ≈ 24.889 high,
		// while cameraWidth holds half the width, 7; the cloud area spans that full height,
		// centred at 12.444.
		Assert.Equal (14 / 0.5625f, CameraSetup.cameraHeight, 3);
		Assert.Equal (7, CameraSetup.cameraWidth, 3);
		BoxCollider2D bottom = Get<BoxCollider2D> ("BottomCollider"), clouds = Get<BoxCollider2D> ("CloudArea");
		Assert.Equal ((14f, 1f, 7f, -0.5f), (bottom.size.x, bottom.size.y, bottom.center.x, bottom.center.y));
		Assert.Equal ((14f, 24.889f, 7f, 12.444f), (clouds.size.x, MathF.Round (clouds.size.y, 3), clouds.center.x, MathF.Round (clouds.center.y, 3)));
	}

	[Fact]
	public void CameraIsAtLeast15UnitsHigh () {
		// On a square screen, 14 units wide would give only 14 high, under the 15 floor, so the
		// height becomes 15 and the half width 7.5, equal to orthographicSize.
		Program.Start (new[] { "1080x1080" });
		Level ();
		Assert.Equal ((15f, 7.5f, 7.5f), (CameraSetup.cameraHeight, CameraSetup.cameraWidth, Camera.main.orthographicSize));
	}

	[Fact]
	public void LevelIsBuilt () {
		Assert.Contains ("sound startgong\n", Level ());
		Assert.Equal ((7f, 0f), (All ("Water")[0].transform.position.x, All ("Water")[0].transform.position.y));
		Vector2[] edge = All ("StartPlatform")[0].GetComponent<EdgeCollider2D> ().points;
		Assert.Equal ((0f, 2f, 14f, 2f), (edge[0].x, edge[0].y, edge[1].x, edge[1].y));
		GameObject[] platforms = All ("Platform");
		// Rows 1 to 10 give y = 4 × row − 10: −6, −2, 2, ..., 30.
		Assert.Equal (Enumerable.Range (1, 10).Select (row => row * 4 - 10f), platforms.Select (p => p.transform.position.y));
		// Centres within 2.5..11.5 with width 3 keep every platform between x 1 and 13 of the
		// 14-wide level.
		Assert.All (platforms, p => Assert.InRange (p.transform.position.x, 2.5f, 11.5f));
		Assert.All (platforms, p => Assert.Equal (3, p.GetComponent<BoxCollider2D> ().size.x));
		Assert.Equal (new[] { 10.5f, 20.5f, 30.5f, 40.5f }, All ("Coin").Select (c => c.transform.position.y));
		Assert.Equal (80, All ("Wall").Length);
		// The sprite cycles with the integer height mod 3, e.g. a wall at y 4 uses side-wall-1.
		Assert.All (All ("SideWall"), w => Assert.Equal ("side-wall-" + (int)w.transform.position.y % 3, w.GetComponent<SpriteRenderer> ().sprite.name));
	}

	[Fact]
	public void LevelScrollsAndReusesWhatLeavesTheBottom () {
		Level ();
		GameObject coin = All ("Coin")[0], platform = All ("Platform")[2];
		// Relative to Level, the coin goes from 10.5 to 50.5, one 40-unit span of four coins, and
		// platform 2 from 2 to 42, ten platforms 4 apart, so leaving objects are moved up rather
		// than recreated.
		Do ("wait 7");
		Vector3 level = GameObject.Find ("Level").transform.position;
		Assert.Equal (-2, Get<Rigidbody2D> ("Level").velocity.y);
		Assert.Equal (50.5f, coin.transform.position.y - level.y, 3);
		Assert.Equal (42f, platform.transform.position.y - level.y, 3);
		Assert.InRange (platform.transform.position.x, 2.5f, 11.5f);
	}

	[Fact]
	public void CloudsDriftAndComeBackAtTheLeft () {
		Level ();
		Do ("wait 0.04");
		GameObject[] clouds = All ("Cloud");
		Assert.Equal (3, clouds.Length);
		Assert.All (clouds, c => Assert.InRange (c.GetComponent<Rigidbody2D> ().velocity.x, 0.1f, 0.3f));
		Assert.All (clouds, c => Assert.Equal (-0.2f, c.GetComponent<Rigidbody2D> ().velocity.y, 3));
		// Placing the cloud inside the area first, then past its right edge, lets the exit be
		// detected; the cloud restarts at x −0.5, just left of the view.
		clouds[0].transform.position = new Vector2 (7, 12);
		Do ("wait 0.02");
		clouds[0].transform.position = new Vector2 (20, 12);
		Do ("wait 0.02");
		Assert.Equal (-0.5f, clouds[0].transform.position.x, 3);
	}

	[Fact]
	public void CoinsScoreWithTheStreaksSound () {
		Level ();
		GameObject[] coins = All ("Coin");
		Touch (coins[0]);
		Assert.Equal ((1, "1"), (ScoreManagement.score, Get<Text> ("PointText").text));
		Assert.Equal (coins[0].transform.position.y, GameObject.Find ("FlyingPoints").transform.position.y);
		Assert.False (coins[0].GetComponent<SpriteRenderer> ().enabled);
		// Each further coin in the streak plays the next numbered coin sound.
		for (int i = 1; i < 4; i++)
			Assert.Contains ("sound coin-" + (i + 1) + "\n", Touch (coins[i]));
		// The total of 8 after four coins, with 5 shown for the last, shows points grow along the
		// streak.
		Assert.Equal ((8, "5"), (ScoreManagement.score, Get<Text> ("PointText").text));
	}

	[Fact]
	public void ThirdCoinInARowStartsBonusModeUntilACoinIsMissed () {
		Level ();
		GameObject[] coins = All ("Coin");
		Touch (coins[1]);
		Touch (coins[2]);
		// Two coins in a row leave the speed at −2; the third raises it to −2.5.
		Do ("wait 0.02");
		Assert.Equal (-2, Get<Rigidbody2D> ("Level").velocity.y);
		Touch (coins[3]);
		Do ("wait 0.02");
		Assert.Equal (-2.5f, Get<Rigidbody2D> ("Level").velocity.y);
		// Six seconds lets an untouched coin pass, which clears the streak and restores the speed.
		Do ("wait 6");
		Assert.Equal ((0, -2f), (ScoreManagement.coinInARow, Get<Rigidbody2D> ("Level").velocity.y));
	}

	[Fact]
	public void ScoreAndHighscoreFollowTheRunAndAreSaved () {
		PlayerPrefs.SetInt ("Highscore", 9);
		// Signing in before the run lets the death post the score, read back later with Toplist.
		Do ("account bob", "LeaderboardPressed");
		Level ();
		Assert.Equal ("9", Get<Text> ("Highscore").text);
		ScoreManagement.score = 12;
		Do ("wait 0.02");
		Assert.Equal (("12", "12", 62f), (Get<Text> ("Score").text, Get<Text> ("Highscore").text, Get<Text> ("Highscore").rectTransform.sizeDelta.x));
		Die ();
		Assert.Equal (12, PlayerPrefs.GetInt ("Highscore", 0));
		// The death screen needs 1.5 s before Toplist, which then lists bob's 12.
		Assert.Contains ("bob 12", Do ("wait 1.5", "Toplist"));
	}

	[Fact]
	public void HighscoreIsKeptWhenTheRunIsLower () {
		PlayerPrefs.SetInt ("Highscore", 5);
		Level ();
		ScoreManagement.score = 3;
		Die ();
		Assert.Equal (5, PlayerPrefs.GetInt ("Highscore", 0));
	}

	[Fact]
	public void LevelMusicPlaysSilentWhenMusicIsOff () {
		foreach (int on in new[] { 1, 0 }) {
			PlayerPrefs.SetInt ("musicOn", on);
			Program.Start (new string[0]);
			Assert.Contains ("play ingame-music\n", Level ());
			Assert.Equal (on, Get<AudioSource> ("AudioManager").volume);
		}
	}

	[Fact]
	public void FallingIntoTheWaterEndsTheRun () {
		Level ();
		string said = Die ();
		Assert.Contains ("animate Splash 0 at 0\n", said);
		Assert.Equal ((3f, 0f), (GameObject.Find ("Splash").transform.position.x, GameObject.Find ("Splash").transform.position.y));
		Assert.Equal (1, PlayerPrefs.GetInt ("DeathCount", 0));
		// With one death the count reaches 1, so the run sends both the score and the DeathNum1
		// event.
		Assert.Contains ("analytics Game:GameOver:Score 0\nanalytics Game:GameOver:DeathNum1 0\n", said);
		Assert.Contains ("ad: interstitial shown\nad: banner shown\n", said);
		Assert.True (Get<Animator> ("Score").enabled);
		// The death screen is still absent at 1.48 s and appears at 1.5 s.
		Do ("wait 1.48");
		Assert.Null (GameObject.Find ("DeathScreen"));
		Do ("wait 0.02");
		Assert.Equal ("Your score: 0", Get<Text> ("YourScore").text);
		// No account is signed in, so the button is grey and Sun is not shown.
		Assert.Equal ("button-grey", Get<Image> ("Image").sprite.name);
		Assert.Null (GameObject.Find ("Sun"));
	}

	[Fact]
	public void DeathNumbersOneToTenThenRoundOnesSendTheirOwnEvent () {
		Level ();
		// Counts 1 to 10 each send an event; past that, 20, 100 and 200 send while 11, 101 and 110
		// do not.
		foreach ((int death, bool sent) in new[] { (1, true), (10, true), (11, false), (20, true), (100, true), (101, false), (110, false), (200, true) }) {
			// Died adds one, so storing death − 1 makes this call the given death number.
			PlayerPrefs.SetInt ("DeathCount", death - 1);
			output.GetStringBuilder ().Clear ();
			Get<GameController> ("GameController").Died ();
			Assert.Equal (sent, output.ToString ().Contains ("DeathNum" + death + " "));
		}
	}

	[Fact]
	public void RestartAndMenuLeaveTheDeathScreen () {
		Level ();
		Die ();
		// After Restart the banner is destroyed and the death screen remains at 0.48 s; the new
		// level replaces it at 0.5 s.
		Assert.Contains ("ad: banner destroyed\n", Do ("wait 1.5", "Restart", "wait 0.48"));
		Assert.NotNull (GameObject.Find ("DeathScreen"));
		Do ("wait 0.02");
		Assert.Equal ((1, null), (Application.loadedLevel, GameObject.Find ("DeathScreen")));
		Die ();
		Assert.Contains ("ad: banner destroyed\n", Do ("wait 1.5", "Menu", "wait 0.5"));
		Assert.Equal (0, Application.loadedLevel);
	}

	[Fact]
	public void SharesHandOnTheTextAndTheScreenshot () {
		Level ();
		Die ();
		// The first three share commands attach a screenshot at the screen size; the message share
		// gives text only and logs its analytics as Other.
		string said = Do ("wait 1.5", "FacebookShare", "TwitterShare", "InstagramShare", "MessageShare");
		foreach (string channel in new[] { "Facebook", "Twitter", "Instagram" })
			Assert.Matches ("share " + channel + ": I reached 0 points .* \\| screenshot 1080x1920\n", said);
		Assert.Contains ("share message: I reached 0 points ", said);
		foreach (string channel in new[] { "Facebook", "Twitter", "Instagram", "Other" })
			Assert.Contains ("analytics Share:" + channel + "\n", said);
	}

	[Fact]
	public void ShareTextSaysPointForOne () {
		Level ();
		ScoreManagement.score = 1;
		// A score of 1 takes the singular "point".
		Assert.StartsWith ("I reached 1 point in ", Get<GameController> ("GameController").GetShareText ());
	}

	[Fact]
	public void ResumeRetriesSignInOnTheDeathScreen () {
		Level ();
		Die ();
		// Signing in after the run, then pausing and resuming, retries sign-in, which turns the
		// button orange, brings back Sun and lets Toplist open the board.
		Do ("wait 1.5", "account cid", "pause", "resume");
		Assert.Equal ("button-orange", Get<Image> ("Image").sprite.name);
		Assert.NotNull (GameObject.Find ("Sun"));
		Assert.Contains ("leaderboard YOUR_LEADERBOARD_ID:", Do ("Toplist"));
	}
}
