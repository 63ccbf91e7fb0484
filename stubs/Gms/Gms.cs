// Play services stand-in (not Google's library): the bare types the game's Gms interfaces name.
namespace Com.Google.Android.Gms.Common.Api {
	public class Status { }
	public class GoogleApiClient { }
	public class PendingResult<R> { }
}
namespace Com.Google.Android.Gms.Games.Stats {
	public class Stats_LoadPlayerStatsResultObject { }
}
