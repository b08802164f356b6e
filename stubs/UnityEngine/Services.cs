// Stand-in for the Unity engine's resources, player preferences and social platform. PlayerPrefs
// keep their values in a file beside the program, so that they last from one run to the next.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine.SocialPlatforms;

namespace UnityEngine {

	public static class Resources {

		public static Object Load (string path) {
			string folder = Path.Combine (AppContext.BaseDirectory, "Resources", Path.GetDirectoryName (path));
			string file = Directory.GetFiles (folder, Path.GetFileName (path) + ".*").FirstOrDefault ();
			if (file == null)
				return null;
			// The extension alone picks the type: a .wav gives an AudioClip and any other file a
			// Sprite.
			Object asset = Path.GetExtension (file) == ".wav" ? new AudioClip () : new Sprite ();
			asset.name = Path.GetFileName (path);
			return asset;
		}

		public static T Load<T> (string path) where T : Object {
			return Load (path) as T;
		}
	}

	public static class PlayerPrefs {

		private static readonly string file = Path.Combine (AppContext.BaseDirectory, "PlayerPrefs.txt");
		private static Dictionary<string, int> prefs;

		private static Dictionary<string, int> Prefs => prefs ??= File.Exists (file)
			? File.ReadAllLines (file).Select (line => line.Split ('=')).ToDictionary (pair => pair[0], pair => int.Parse (pair[1]))
			: new Dictionary<string, int> ();

		public static int GetInt (string key, int defaultValue) {
			return Prefs.GetValueOrDefault (key, defaultValue);
		}

		public static void SetInt (string key, int value) {
			// Each SetInt rewrites the file at once, where Unity writes on Save or on quitting.
			Prefs[key] = value;
			File.WriteAllLines (file, Prefs.Select (pair => pair.Key + "=" + pair.Value));
		}

		public static void DeleteAll () {
			Prefs.Clear ();
			File.Delete (file);
		}
	}

	public static class Social {

		/// <summary>
		/// Until a platform is activated, the local user never signs in.
		/// </summary>
		public static ISocialPlatform Active = new LocalPlatform ();

		public static ILocalUser localUser => Active.localUser;

		public static void ReportScore (long score, string board, Action<bool> callback) {
			Active.ReportScore (score, board, callback);
		}

		private class LocalPlatform : ISocialPlatform, ILocalUser {

			public ILocalUser localUser => this;
			public bool authenticated => false;

			public void Authenticate (Action<bool> callback) {
				callback (false);
			}

			public void ReportScore (long score, string board, Action<bool> callback) {
				callback (false);
			}
		}
	}
}

namespace UnityEngine.SocialPlatforms {

	public interface ISocialPlatform {

		ILocalUser localUser { get; }

		void ReportScore (long score, string board, Action<bool> callback);
	}

	public interface ILocalUser {

		bool authenticated { get; }

		void Authenticate (Action<bool> callback);
	}
}
