/*
 * String constants for one leaderboard and five achievements. GooglePlayGameServices reads the
 * leaderboard constant both to report scores and to open the leaderboard.
 */
using UnityEngine;


public static class GPGSIds {
    public const string leaderboard_pjt_tortelio = "LEADERBOARD_ID_PLACEHOLDER";
    public const string achievement_1 = "ACHIEVEMENT_1_ID_PLACEHOLDER";
    public const string achievement_2 = "ACHIEVEMENT_2_ID_PLACEHOLDER";
    public const string achievement_3 = "ACHIEVEMENT_3_ID_PLACEHOLDER";
    public const string achievement_4 = "ACHIEVEMENT_4_ID_PLACEHOLDER";
    public const string achievement_5 = "ACHIEVEMENT_5_ID_PLACEHOLDER";
}
