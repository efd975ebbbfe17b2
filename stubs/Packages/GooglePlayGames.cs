// Stand-in for the types of the Google Play Games plug-in that src/ names (GooglePlayGames and the
// Com.Google.Android.Gms bindings). They only carry the shapes; no Play service is reached.
namespace GooglePlayGames
{
    public class PlayGamesUserProfile
    {
        public PlayGamesUserProfile(string displayName, string playerId, string avatarUrl) { }
    }
}

namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Positive values are successes, the rest failures.
    /// </summary>
    public enum ResponseStatus { InternalError = -1, Success = 1 }
}

namespace Com.Google.Android.Gms.Common.Api
{
    public class Status { }

    public class PendingResult<R> { }

    public class GoogleApiClient { }
}

namespace Com.Google.Android.Gms.Games.Stats
{
    public class PlayerStats { }

    public class Stats_LoadPlayerStatsResultObject { }
}
