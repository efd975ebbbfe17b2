using Com.Google.Android.Gms.Common.Api;
using Com.Google.Android.Gms.Games.Achievement;
using Com.Google.Android.Gms.Games.Leaderboard;
using Com.Google.Android.Gms.Common;
using Com.Google.Android.Gms.Games;
using Com.Google.Android.Gms.Games.Event;
using Com.Google.Android.Gms.Games.Request;
using Com.Google.Android.Gms.Games.Video;
using Com.Google.Android.Gms.Games.Snapshot;
using Com.Google.Android.Gms.Games.Quest;
using Com.Google.Android.Gms.Games.Stats;
using Com.Google.Android.Gms.Games.Multiplayer;
using Com.Google.Android.Gms.Games.Multiplayer.Realtime;
using Com.Google.Android.Gms.Games.Multiplayer.Turnbased;

namespace Com.Google.Android.Gms.Games.Stats
{
    /// <summary>
    /// Result of a player-stats load: the inherited getStatus tells whether it worked before
    /// getPlayerStats is read.
    /// </summary>
    public interface Stats_LoadPlayerStatsResult : Result
    {
        PlayerStats getPlayerStats();
    }
}
