// Play Games stand-in (not the Google plug-in): the configuration, leaderboard request types and namespaces the game's plug-in files name.
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames.BasicApi {
	public class PlayGamesClientConfiguration {
		public class Builder {
			public PlayGamesClientConfiguration Build() { return new PlayGamesClientConfiguration(); }
		}
	}
	public enum CommonStatusCodes { Success }
	public enum LeaderboardStart { PlayerCentered }
	public enum LeaderboardCollection { Public }
	public enum LeaderboardTimeSpan { AllTime }
	public class LeaderboardScoreData {
		public IScore[] Scores;
	}
}
namespace GooglePlayGames.BasicApi.SavedGame { }
namespace GooglePlayGames.BasicApi.Multiplayer { }
namespace GooglePlayGames.OurUtils { }
namespace GooglePlayGames.Native { }
namespace GooglePlayGames.Native.Cwrapper { }
namespace GooglePlayGames.Native.PInvoke {
	internal class PlatformConfiguration { }
}
