/// <summary>
/// Holds the string identifier constant for the high-score leaderboard.
/// </summary>
public static class GPGSIds {
    public const string leaderboard_high_score = "LEADERBOARD_ID_PLACEHOLDER";
}
