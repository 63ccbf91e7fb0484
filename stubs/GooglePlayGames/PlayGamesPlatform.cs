// Play Games stand-in (not the Google plug-in): signs in the local player and keeps this run's scores and achievements.
using System;
using System.Collections.Generic;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames {
	public class PlayGamesPlatform : ISocialPlatform {
		static PlayGamesPlatform instance;
		public static bool DebugLogEnabled;
		public static PlayGamesPlatform Instance { get { return instance ?? (instance = new PlayGamesPlatform()); } }

		PlayGamesLocalUser user = new PlayGamesLocalUser();
		Dictionary<string, PlayGamesScore> best = new Dictionary<string, PlayGamesScore>();
		HashSet<string> unlocked = new HashSet<string>();
		string defaultBoard;

		public static void InitializeInstance(PlayGamesClientConfiguration configuration) { instance = new PlayGamesPlatform(); }
		public static PlayGamesPlatform Activate() { Social.Active = Instance; return Instance; }

		public ILocalUser localUser { get { return user; } }
		public bool IsAuthenticated() { return user.authenticated; }
		public void SetDefaultLeaderboardForUI(string board) { defaultBoard = board; }

		public void ReportScore(long score, string board, Action<bool> callback) {
			if (!user.authenticated) { callback(false); return; }
			// Scores stay in memory for this run only and each kept score has rank 1, whereas the
			// plug-in submits them to Play Games.
			if (!best.TryGetValue(board, out PlayGamesScore s) || s.value < score)
				best[board] = new PlayGamesScore { userID = user.id, value = score, rank = 1, date = DateTime.Now };
			callback(true);
		}
		public void ReportProgress(string achievementID, double progress, Action<bool> callback) {
			if (!user.authenticated) { callback(false); return; }
			if (progress >= 100 && unlocked.Add(achievementID)) Debug.Log("achievement unlocked: " + achievementID);
			callback(true);
		}
		public void LoadUsers(string[] userIDs, Action<IUserProfile[]> callback) {
			var found = new List<IUserProfile>();
			foreach (string id in userIDs)
				if (id == user.id) found.Add(user);
			callback(found.ToArray());
		}
		/// <summary>
		/// Logs a line instead of opening the leaderboard screen.
		/// </summary>
		public void ShowLeaderboardUI() {
			Debug.Log("leaderboard " + defaultBoard + ":" + (best.TryGetValue(defaultBoard ?? "", out PlayGamesScore s) ? " 1. " + user.userName + " " + s.value : " no scores"));
		}
		public ILeaderboard CreateLeaderboard() { return new PlayGamesLeaderboard(this); }
		public void LoadScores(string board, LeaderboardStart start, int rowCount, LeaderboardCollection collection, LeaderboardTimeSpan timeSpan, Action<LeaderboardScoreData> callback) {
			callback(new LeaderboardScoreData { Scores = Scores(board) });
		}
		internal IScore[] Scores(string board) {
			return best.TryGetValue(board ?? "", out PlayGamesScore s) ? new IScore[] { s } : new IScore[0];
		}
	}

	public class PlayGamesLocalUser : ILocalUser {
		public string userName { get { return Environment.UserName; } }
		public string id { get { return "player_" + Environment.UserName; } }
		public bool authenticated { get; private set; }
		/// <summary>
		/// Sign-in always succeeds at once, with no account or dialog, unlike the plug-in.
		/// </summary>
		public void Authenticate(Action<bool> callback) { authenticated = true; callback(true); }
	}

	public class PlayGamesScore : IScore {
		public string userID { get; set; }
		public long value { get; set; }
		public int rank { get; set; }
		public DateTime date { get; set; }
	}

	/// <summary>A board of the local player's kept scores: loading fails while the player has none there.</summary>
	public class PlayGamesLeaderboard : ILeaderboard {
		PlayGamesPlatform platform;
		internal PlayGamesLeaderboard(PlayGamesPlatform platform) { this.platform = platform; }
		public string id { get; set; }
		public UserScope userScope { get; set; }
		public TimeScope timeScope { get; set; }
		public IScore[] scores { get; private set; } = new IScore[0];
		public IScore localUserScore { get; private set; }
		public void LoadScores(Action<bool> callback) {
			scores = platform.Scores(id);
			localUserScore = scores.Length > 0 ? scores[0] : null;
			callback(scores.Length > 0);
		}
	}
}
