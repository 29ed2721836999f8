/*
 * Holds constant identifier strings for one achievement and one leaderboard.
 */
using UnityEngine;

public static class GPGSIds 
{
    public const string achievement_welcome_driver = "ACHIEVEMENT_ID_PLACEHOLDER";
    public const string leaderboard_top_drivers = "LEADERBOARD_ID_PLACEHOLDER";
}
