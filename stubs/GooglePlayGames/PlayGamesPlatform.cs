// Stand-in for the game-services plug-in: its platform signs in only when the phone has an account,
// which the host sets, keeps each leaderboard's best score for each account and prints a
// leaderboard where the phone would show it.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames {

	public class PlayGamesPlatform : ISocialPlatform, ILocalUser {

		/// <summary>
		/// The phone's account; null while it has none.
		/// </summary>
		public static string account;

		private static PlayGamesPlatform instance;
		private string user;
		private readonly Dictionary<(string board, string user), long> best = new ();

		public static PlayGamesPlatform Activate () {
			instance ??= new PlayGamesPlatform ();
			Social.Active = instance;
			return instance;
		}

		public ILocalUser localUser => this;

		public bool authenticated => user != null && user == account;

		public void Authenticate (Action<bool> callback) {
			user = account;
			callback (authenticated);
		}

		public void ReportScore (long score, string board, Action<bool> callback) {
			if (authenticated)
				best[(board, user)] = Math.Max (score, best.GetValueOrDefault ((board, user)));
			callback (authenticated);
		}

		public void ShowLeaderboardUI (string board) {
			IEnumerable<string> rows = best.Where (row => row.Key.board == board).OrderByDescending (row => row.Value).Select (row => row.Key.user + " " + row.Value);
			Console.WriteLine ("leaderboard " + board + ": " + string.Join (", ", rows));
		}
	}
}
