// Stand-in for the Google Play Games plug-in (GooglePlayGames.PlayGamesPlatform, BasicApi.Achievement),
// with no network: sign-in answers no, on the next frame, unless a test's own call lets it succeed;
// the signed-in player's reported progress and scores are remembered as the service would keep them.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames.BasicApi
{
    public class Achievement
    {
        public string Id { get; set; }

        public bool IsUnlocked { get; set; }
    }
}

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform
    {
        private static PlayGamesPlatform _instance;
        private static bool _signInSucceeds;

        private readonly LocalUser _user = new LocalUser();
        private readonly Dictionary<string, double> _progress = new Dictionary<string, double>();
        private readonly Dictionary<string, long> _scores = new Dictionary<string, long>();
        private readonly List<string> _shownLeaderboards = new List<string>();

        public static bool DebugLogEnabled { get; set; }

        /// <summary>
        /// Makes the platform Social.Active; the same one each time.
        /// </summary>
        public static PlayGamesPlatform Activate()
        {
            if (_instance == null)
                _instance = new PlayGamesPlatform();
            Social.Active = _instance;
            return _instance;
        }

        /// <summary>
        /// Stand-in only: how later sign-ins answer.
        /// </summary>
        public static void AnswerSignIn(bool succeeds)
        {
            _signInSucceeds = succeeds;
        }

        public ILocalUser localUser { get { return _user; } }

        /// <summary>
        /// Best score per leaderboard.
        /// </summary>
        public IDictionary<string, long> Scores { get { return _scores; } }

        public IList<string> ShownLeaderboards { get { return _shownLeaderboards; } }

        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            if (_user.authenticated)
            {
                double known;
                _progress.TryGetValue(achievementID, out known);
                _progress[achievementID] = Math.Max(known, progress);
            }
            callback(_user.authenticated);
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (_user.authenticated)
            {
                long best;
                _scores[board] = _scores.TryGetValue(board, out best) ? Math.Max(best, score) : score;
            }
            callback(_user.authenticated);
        }

        /// <summary>
        /// Null for an achievement never reported.
        /// </summary>
        public BasicApi.Achievement GetAchievement(string achievementId)
        {
            double progress;
            if (!_progress.TryGetValue(achievementId, out progress))
                return null;
            return new BasicApi.Achievement { Id = achievementId, IsUnlocked = progress >= 100 };
        }

        public void SignOut()
        {
            _user.authenticated = false;
        }

        public void ShowLeaderboardUI(string leaderboardId)
        {
            _shownLeaderboards.Add(leaderboardId);
        }

        internal static void Reset()
        {
            _instance = null;
            _signInSucceeds = false;
            DebugLogEnabled = false;
        }

        private class LocalUser : ILocalUser
        {
            public bool authenticated { get; set; }

            /// <summary>
            /// Answers on the next frame, as the service answers later.
            /// </summary>
            public void Authenticate(Action<bool> callback)
            {
                Engine.Later(() =>
                {
                    authenticated = _signInSucceeds;
                    callback(authenticated);
                });
            }
        }
    }
}
