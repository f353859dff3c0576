// Stand-in for the Google Play Games plug-in (sign-in service): signs in and out, keeps scores and achievements.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames {
    // The platform is also its local user.
    public class PlayGamesPlatform : ISocialPlatform, ILocalUser {
        static PlayGamesPlatform instance;
        bool signedIn;
        Dictionary<string, long> scores = new Dictionary<string, long>();
        Dictionary<string, double> achievements = new Dictionary<string, double>();

        public static PlayGamesPlatform Instance {
            get { return instance ?? (instance = new PlayGamesPlatform()); }
        }

        public static void Activate() {
            Social.Active = Instance;
        }

        public ILocalUser localUser {
            get { return this; }
        }

        public bool authenticated {
            get { return signedIn; }
        }

        public void Authenticate(Action<bool> callback) {
            signedIn = true;
            Console.WriteLine("[play games] signed in");
            callback(true);
        }

        public void SignOut() {
            signedIn = false;
            Console.WriteLine("[play games] signed out");
        }

        public void ReportScore(long score, string board, Action<bool> callback) {
            if (signedIn) {
                long best;
                scores[board] = scores.TryGetValue(board, out best) ? Math.Max(best, score) : score;
                Console.WriteLine("[play games] score " + score + " on " + board);
            }
            callback(signedIn);
        }

        public void ReportProgress(string achievement, double progress, Action<bool> callback) {
            if (signedIn) {
                achievements[achievement] = progress;
                Console.WriteLine("[play games] achievement " + achievement + " " + progress);
            }
            callback(signedIn);
        }

        public void ShowLeaderboardUI() {
            Console.WriteLine(signedIn ? "[play games] leaderboards: " + string.Join(", ", scores.Select(s => s.Key + " " + s.Value))
                : "[play games] sign-in needed to show the leaderboards");
        }
    }
}

namespace GooglePlayGames.BasicApi.Multiplayer {
    public class Invitation { }

    public class TurnBasedMatch { }
}
