/*
 * Keeps one leaderboard component alive across scene loads and signs in to Google Play Games once,
 * in the first instance's Awake. PostScore reports to the board GPGSIds.leaderboard_top_drivers
 * and ShowLeadBoard opens it, both through PlayGamesPlatform.Instance.
 */
using UnityEngine;
using GooglePlayGames;

public class GPGLeadBoard : MonoBehaviour
{
    public static GPGLeadBoard instance;

    void Awake()
    {
        //one instance, kept across scene loads
        if(instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
            PlayGamesPlatform.Instance.Authenticate(status => Debug.Log("Play Games sign-in: " + status));
        }
        else
        {
            Destroy(gameObject);
        }
    }

    public void PostScore(int score)
    {
        PlayGamesPlatform.Instance.ReportScore(score, GPGSIds.leaderboard_top_drivers, success => Debug.Log("Score " + score + " posted: " + success));
    }

    public void ShowLeadBoard()
    {
        PlayGamesPlatform.Instance.ShowLeaderboardUI(GPGSIds.leaderboard_top_drivers);
    }
}
