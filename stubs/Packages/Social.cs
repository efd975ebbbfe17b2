// Stand-in for Unity's social API (UnityEngine.Social, UnityEngine.SocialPlatforms) as the Google
// Play Games sign-in and leaderboard would answer it: Authenticate signs the user in, and
// ReportScore keeps the best score of each board for a signed-in user and says whether it did.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        void Authenticate(Action<bool> callback);
    }
}

namespace UnityEngine
{
    public static class Social
    {
        sealed class LocalUser : ILocalUser
        {
            public bool authenticated { get; set; }

            public void Authenticate(Action<bool> callback)
            {
                authenticated = true;
                Driver.Record("signed in");
                callback?.Invoke(true);
            }
        }

        static readonly LocalUser user = new LocalUser();
        internal static readonly Dictionary<string, long> scores = new Dictionary<string, long>();

        public static ILocalUser localUser => user;

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            if (user.authenticated && (!scores.TryGetValue(board, out long best) || score > best)) scores[board] = score;
            Driver.Record("leaderboard " + board + ": " + (user.authenticated ? "best " + scores[board] : "not signed in"));
            callback?.Invoke(user.authenticated);
        }
    }
}
