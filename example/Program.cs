// The host's part, in place of the Unity editor and the phone: builds the two scenes in code from
// blank placeholders and takes typed lines in place of taps.
using System;
using System.Collections.Generic;
using System.Linq;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.UI;

public static class Program {

	/// <summary>
	/// Maps each handler name to the behaviour whose public method of that name runs and to the
	/// object that must be shown for a press to count; a later Button with the same handler
	/// replaces the earlier entry.
	/// </summary>
	private static readonly Dictionary<string, (MonoBehaviour target, GameObject button)> buttons = new ();

	public static void Main (string[] args) {
		Start (args);
		// Reads until input ends, when ReadLine gives null; a failing line is printed and the loop
		// goes on.
		for (string line; (line = Console.ReadLine ()) != null; ) {
			try {
				Do (line);
			} catch (Exception e) {
				// Invoke wraps a handler's exception in a TargetInvocationException, so its
				// InnerException shows the handler's own error; errors thrown directly print
				// whole.
				Console.WriteLine (e.InnerException ?? e);
			}
		}
	}

	/// <summary>
	/// Sets the screen's size (WIDTHxHEIGHT, 1080x1920 when none is given) and loads scene 0.
	/// </summary>
	public static void Start (string[] args) {
		// For example "720x1280" splits into 720 and 1280; a size with no x leaves one number, and
		// reading size[1] throws before the loop starts.
		int[] size = (args.Length > 0 ? args[0] : "1080x1920").Split ('x').Select (int.Parse).ToArray ();
		Screen.SetResolution (size[0], size[1], true);
		// The list's order fixes the indices: LoadLevel (0) or LoadLevel ("StartScreen") builds
		// the menu, and 1 builds the level.
		Engine.scenes = new List<(string name, Action build)> { ("StartScreen", StartScreen), ("Level 01", Level) };
		Engine.Load (0);
		// Run takes at least one frame, as Max (1, Round (0 / 0.02)) is 1, so Start and the first
		// updates run before the first typed line.
		Engine.Run (0);
	}

	public static void Do (string line) {
		// With empty entries removed, a blank or all-space line gives no words, so FirstOrDefault
		// is null and the line does nothing.
		string[] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		switch (words.FirstOrDefault ()) {
		case null:
			break;
		case "wait":
			// The time is rounded to 0.02 s frames; "wait 1" runs 50 frames, and a missing number
			// throws, which Main prints.
			Engine.Run (float.Parse (words[1]));
			break;
		case "account":
			// The platform reads this at its next Authenticate, so a sign-in done before the
			// account is set stays failed.
			PlayGamesPlatform.account = words[1];
			break;
		case "pause":
		case "resume":
			Engine.Pause (words[0] == "pause");
			break;
		case "player":
			// Moves the first active object tagged Player; with none active, the null lookup
			// throws and Main prints it.
			GameObject.FindGameObjectWithTag ("Player").transform.position = new Vector2 (float.Parse (words[1]), float.Parse (words[2]));
			break;
		case "look":
			// With no prefix the test is StartsWith (""), which every name passes, so all active
			// objects are listed.
			foreach (GameObject obj in Engine.objects.Where (obj => obj.activeInHierarchy && obj.name.StartsWith (words.Length > 1 ? words[1] : "")))
				Console.WriteLine (obj.name + " " + (Vector2)obj.transform.position + string.Concat (obj.GetComponents<Component> ().Select (Show)));
			break;
		default:
			Press (words[0]);
			break;
		}
	}

	/// <summary>
	/// Each listed component type adds its own text to the object's line, and any other component
	/// adds nothing; Sprite and AudioClip print as their names.
	/// </summary>
	private static string Show (Component component) => component switch {
		Text text => " \"" + text.text + "\" width " + text.rectTransform.sizeDelta.x,
		Image image => " " + image.sprite,
		SpriteRenderer renderer => renderer.enabled ? " " + renderer.sprite : " hidden",
		AudioSource source => " " + source.clip + " volume " + source.volume,
		Rigidbody2D body => " velocity " + body.velocity,
		Animator animator => animator.enabled ? "" : " animation off",
		_ => ""
	};

	/// <summary>
	/// A shown button calls its handler; one that takes an Image gets the button's own.
	/// </summary>
	private static void Press (string handler) {
		// A press counts only while the button is active in the hierarchy, so the death-screen
		// buttons answer only once their parent is shown; otherwise the shown handlers are listed.
		if (buttons.TryGetValue (handler, out var pressed) && pressed.button.activeInHierarchy) {
			// GetMethod finds only a public method of that exact name on the target's runtime
			// type.
			var method = pressed.target.GetType ().GetMethod (handler);
			// The Image is the first found on the button itself or, depth first, in its children;
			// for the Toplist button that is its child named Image.
			method.Invoke (pressed.target, method.GetParameters ().Length == 0 ? null : new object[] { pressed.button.GetComponentInChildren<Image> () });
		} else
			Console.WriteLine ("buttons: " + string.Join (" ", buttons.Where (b => b.Value.button.activeInHierarchy).Select (b => b.Key)));
	}

	private static GameObject Make (string name, GameObject parent, params Type[] components) {
		GameObject obj = new GameObject (name, components);
		// Setting the parent keeps the world position; a null parent leaves the object at the
		// root.
		obj.transform.parent = parent?.transform;
		return obj;
	}

	private static GameObject Button (string handler, MonoBehaviour target, GameObject parent = null, string name = null, params Type[] components) {
		GameObject button = Make (name ?? handler, parent, components);
		// The entry is keyed by handler, while the object's name defaults to the handler but can
		// differ, as with Leaderboard.
		buttons[handler] = (target, button);
		return button;
	}

	private static GameObject Prefab (string name, params Type[] components) {
		GameObject prefab = new GameObject (name, components);
		// The constructor adds every object to the scene; taking the prefab out keeps it from
		// frames, physics and Find, so it serves only as a template, and its Instantiate copies
		// join the scene.
		Engine.objects.Remove (prefab);
		return prefab;
	}

	private static T[] Assets<T> (params string[] names) where T : UnityEngine.Object, new () {
		// Blank assets carry only a name, which is what the printed lines show.
		return names.Select (name => new T { name = name }).ToArray ();
	}

	private static void StartScreen () {
		// Loading has already dropped the old scene's objects, so old entries would point at
		// objects no longer in it.
		buttons.Clear ();
		Make ("Main Camera", null, typeof (Camera));
		Make ("AudioManager", null, typeof (AudioSource), typeof (AudioManager));
		Make ("SocialScript", null, typeof (SocialScript));
		ButtonManager manager = Make ("ButtonManager", null, typeof (ButtonManager)).GetComponent<ButtonManager> ();
		Sprite[] sprites = Assets<Sprite> ("music-on", "music-off", "effects-on", "effects-off");
		manager.playMusicSprite = sprites[0];
		manager.muteMusicSprite = sprites[1];
		manager.playSoundFXSprite = sprites[2];
		manager.muteSoundFXSprite = sprites[3];
		manager.musicImage = Button ("MuteMusicPressed", manager, null, null, typeof (Image)).GetComponent<Image> ();
		manager.musicImage.sprite = sprites[0];
		manager.soundFXImage = Button ("MuteSoundFxPressed", manager, null, null, typeof (Image)).GetComponent<Image> ();
		manager.soundFXImage.sprite = sprites[2];
		manager.creditsPopup = Make ("Credits", null);
		// Made and then hidden, so the Credits popup stays out of frames and lookups until shown.
		manager.creditsPopup.SetActive (false);
		foreach (string handler in new[] { "StartGame", "CreditsPressed", "FacebookPage", "TwitterPage", "LanneroPage" })
			Button (handler, manager);
		Button ("LeaderboardPressed", manager, null, null, typeof (Image));
	}

	private static void Level () {
		buttons.Clear ();
		Make ("Main Camera", null, typeof (Camera), typeof (CameraSetup));
		LevelGenerator level = Make ("Level", null, typeof (Rigidbody2D), typeof (LevelGenerator)).GetComponent<LevelGenerator> ();
		level.platform = Prefab ("Platform", typeof (PlatformScript), typeof (BoxCollider2D), typeof (SpriteRenderer));
		level.wall = Prefab ("Wall");
		level.sideWall = Prefab ("SideWall", typeof (SideWallScript), typeof (SpriteRenderer));
		level.sideWall.GetComponent<SideWallScript> ().sprites = Assets<Sprite> ("side-wall-0", "side-wall-1", "side-wall-2");
		level.coin = Prefab ("Coin", typeof (CoinScript), typeof (Animator), typeof (BoxCollider2D), typeof (SpriteRenderer));
		level.coin.GetComponent<CoinScript> ().coinSounds = Assets<AudioClip> ("coin-1", "coin-2", "coin-3", "coin-4");
		level.water = Prefab ("Water", typeof (AddSplashScript), typeof (BoxCollider2D));
		// The water's collider is as wide as the game, so whatever falls anywhere between the
		// walls meets it.
		level.water.GetComponent<BoxCollider2D> ().size = new Vector2 (LevelGenerator.gameWidth, 1);
		level.startPlatform = Prefab ("StartPlatform", typeof (EdgeCollider2D));
		level.startgong = Assets<AudioClip> ("startgong")[0];

		BackgroundScript background = Make ("Background", null, typeof (BackgroundScript)).GetComponent<BackgroundScript> ();
		background.cloudSprites = Assets<Sprite> ("cloud-0", "cloud-1", "cloud-2");
		background.cloud = Prefab ("Cloud", typeof (SpriteRenderer), typeof (BoxCollider2D), typeof (Rigidbody2D), typeof (CloudScript));
		background.cloud.tag = "Cloud";
		Make ("CloudArea", null, typeof (CloudCollisionScript), typeof (BoxCollider2D));
		// Platforms compare this tag in OnTriggerExit2D to know when to move up.
		Make ("BottomCollider", null, typeof (BottomColliderScript), typeof (BoxCollider2D)).tag = "BottomCollider";

		Make ("Score", null, typeof (Text), typeof (Animator));
		Make ("Highscore", null, typeof (Text));
		Make ("ScoreManagement", null, typeof (ScoreManagement));
		GameObject flyingPoints = Make ("FlyingPoints", null);
		flyingPoints.tag = "FlyingPoint";
		Make ("PointText", flyingPoints, typeof (Text));
		Make ("Splash", null, typeof (Animator));

		GameController controller = Make ("GameController", null, typeof (GameController)).GetComponent<GameController> ();
		controller.inGameMusic = Assets<AudioClip> ("ingame-music")[0];
		controller.deathScreen = Make ("DeathScreen", null);
		Make ("YourScore", controller.deathScreen, typeof (Text), typeof (PopupManagement));
		// The Toplist button is named Leaderboard and lives under the death screen, with an Image
		// child that Press hands to the handler.
		GameObject leaderboard = Button ("Toplist", controller, controller.deathScreen, "Leaderboard");
		Make ("Image", leaderboard, typeof (Image));
		Make ("Sun", leaderboard);
		foreach (string handler in new[] { "Restart", "Menu", "FacebookShare", "TwitterShare", "InstagramShare", "MessageShare" })
			Button (handler, controller, controller.deathScreen);
		// Hidden only after its children are made; a hidden parent hides the buttons under it,
		// which is how Press rejects them.
		controller.deathScreen.SetActive (false);
		Make ("AudioManager", null, typeof (AudioSource), typeof (AudioManager));

		GameObject player = Make ("Player", null, typeof (BoxCollider2D));
		player.tag = "Player";
		// Starts the player halfway across the game's width, 2.5 units up.
		player.transform.position = new Vector2 (LevelGenerator.gameWidth / 2, 2.5f);
	}
}
