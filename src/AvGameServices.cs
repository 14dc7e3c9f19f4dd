/// <summary>
/// Keeps the leaderboard and achievement identifier strings and two callback delegate types, and
/// wraps Unity's Social API: SubmitScore reports a score under the leaderboard identifier with a
/// callback that ignores the result, and ShowLeaderBoard opens the platform's leaderboard UI.
/// </summary>
public static class GPGSIds
{
    public const string leaderboard_diwalirocketdash_leaderboard = "YOUR_LEADERBOARD_ID";
    public const string achievement_collect_100_coins = "YOUR_ACHIEVEMENT_ID";
}

public delegate void InitCompleteCallback();

public delegate void RewardedAdResult(bool shown);

/// <summary>
/// The game's leaderboard, through Unity's Social API.
/// </summary>
public static class AvGameServices
{
    public static void SubmitScore(int score)
    {
        UnityEngine.Social.ReportScore(score, GPGSIds.leaderboard_diwalirocketdash_leaderboard, (bool success) => { });
    }

    public static void ShowLeaderBoard()
    {
        UnityEngine.Social.ShowLeaderboardUI();
    }
}
