// Sign-in and leaderboard stand-in for Google Play Games: no service here. Sign-in succeeds, each
// board keeps its best score, and showing a board logs it.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GooglePlayGames
{
    public enum SignInStatus
    {
        Success
    }

    public class PlayGamesPlatform
    {
        static Dictionary<string, long> best = new Dictionary<string, long>();

        public static PlayGamesPlatform Instance { get; } = new PlayGamesPlatform();

        public void Authenticate(Action<SignInStatus> callback)
        {
            callback(SignInStatus.Success);
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            best[board] = Math.Max(score, best.GetValueOrDefault(board));
            callback(true);
        }

        public void ShowLeaderboardUI(string board)
        {
            Debug.Log("Leaderboard " + board + ": best " + best.GetValueOrDefault(board));
        }
    }
}
