/*
 * Loads player stats through an API client as a pending result whose type exposes PlayerStats.
 */
using Com.Google.Android.Gms.Common.Api;

namespace Com.Google.Android.Gms.Games.Stats
{
  public interface Stats
  {
    PendingResult<Stats_LoadPlayerStatsResultObject> loadPlayerStats(GoogleApiClient apiClient, bool forceReload);
  }

  public interface Stats_LoadPlayerStatsResult : Result
  {
    PlayerStats getPlayerStats();
  }
}
