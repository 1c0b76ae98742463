/*
 * Bindings for loading player stats. loadPlayerStats takes an API client and a flag and returns a
 * pending result. Stats_LoadPlayerStatsResult adds getPlayerStats to the status every Result
 * carries.
 */
using Com.Google.Android.Gms.Common.Api;

namespace Com.Google.Android.Gms.Games.Stats
{
    public interface Stats
    {
        PendingResult<Stats_LoadPlayerStatsResult>
            loadPlayerStats(GoogleApiClient arg_GoogleApiClient_1, bool arg_bool_2);
    }

    public interface Stats_LoadPlayerStatsResult : Result
    {
        PlayerStats getPlayerStats();
    }
}
