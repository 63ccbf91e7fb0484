// Engine stand-in (not Unity): Social forwards to the active platform, which a plug-in sets.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms {
	public enum UserScope { Global }
	public enum TimeScope { AllTime }

	public interface IUserProfile {
		string userName { get; }
		string id { get; }
	}
	public interface ILocalUser : IUserProfile {
		void Authenticate(Action<bool> callback);
		bool authenticated { get; }
	}
	public interface IScore {
		string userID { get; }
		long value { get; }
		int rank { get; }
		DateTime date { get; }
	}
	public interface ILeaderboard {
		string id { get; set; }
		UserScope userScope { get; set; }
		TimeScope timeScope { get; set; }
		void LoadScores(Action<bool> callback);
		IScore[] scores { get; }
		IScore localUserScore { get; }
	}
	public interface ISocialPlatform {
		ILocalUser localUser { get; }
		void ReportProgress(string achievementID, double progress, Action<bool> callback);
		void ReportScore(long score, string board, Action<bool> callback);
		void LoadUsers(string[] userIDs, Action<IUserProfile[]> callback);
		void ShowLeaderboardUI();
	}
}

namespace UnityEngine {
	public static class Social {
		public static ISocialPlatform Active { get; set; }
		public static ILocalUser localUser { get { return Active.localUser; } }
		public static void ReportProgress(string achievementID, double progress, Action<bool> callback) {
			// With no platform set, the callback gets false at once; in Unity, Social.Active has a
			// default platform.
			if (Active != null) Active.ReportProgress(achievementID, progress, callback); else callback(false);
		}
		public static void ReportScore(long score, string board, Action<bool> callback) {
			if (Active != null) Active.ReportScore(score, board, callback); else callback(false);
		}
		public static void LoadUsers(string[] userIDs, Action<IUserProfile[]> callback) {
			if (Active != null) Active.LoadUsers(userIDs, callback); else callback(new IUserProfile[0]);
		}
		public static void ShowLeaderboardUI() {
			if (Active != null) Active.ShowLeaderboardUI();
		}
	}
}
