// Stand-in for UnityEngine.Social: no sign-in service here. A local player signs in at once, and
// the best score reported to each board is kept in memory and printed.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        void Authenticate(Action<bool> callback);
        bool authenticated { get; }
    }
}

namespace UnityEngine
{
    public static class Social
    {
        private static readonly LocalUser user = new LocalUser();
        private static readonly Dictionary<string, long> bestScores = new Dictionary<string, long>();

        static Social()
        {
            StandIn.Engine.Resetting += () =>
            {
                user.authenticated = false;
                bestScores.Clear();
            };
        }

        public static ILocalUser localUser => user;

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            if (!user.authenticated)
            {
                Debug.Log("[Social] Score " + score + " for " + board + " not reported: not signed in");
                callback(false);
                return;
            }
            bestScores[board] = bestScores.TryGetValue(board, out long best) ? Math.Max(best, score) : score;
            Debug.Log("[Social] Score " + score + " reported to " + board + ", best " + bestScores[board]);
            callback(true);
        }

        /// <summary>
        /// Prints the best scores kept in memory instead of opening a platform leaderboard screen.
        /// </summary>
        public static void ShowLeaderboardUI()
        {
            Debug.Log("[Social] Leaderboards: " + string.Join(", ", bestScores.Select(pair => pair.Key + " " + pair.Value)));
        }

        private sealed class LocalUser : ILocalUser
        {
            public bool authenticated { get; set; }

            public void Authenticate(Action<bool> callback)
            {
                authenticated = true;
                Debug.Log("[Social] Local player signed in");
                callback(true);
            }
        }
    }
}
