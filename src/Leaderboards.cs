using UnityEngine;

/// <summary>
/// Signs the player in and reports the best distance to the high score leaderboard.
/// </summary>
public class Leaderboards : Singleton<Leaderboards>
{
    void Start() {
        Social.localUser.Authenticate(success => print("Signed in: " + success));
    }

    public void AddScoreToLeaderBorad(int score) {
        Social.ReportScore(score, GPGSIds.leaderboard_high_score, success => print("Score reported: " + success));
    }
}
