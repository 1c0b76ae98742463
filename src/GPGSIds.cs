/*
 * GPGSIds holds the game-services IDs of five achievements and four leaderboards as string
 * constants, so callers pass a named constant rather than a literal.
 */
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine;

using Com.Google.Android.Gms.Common.Api;
using Com.Google.Android.Gms.Games.Stats;

public static class GPGSIds
{
    public const string achievement__1 = "ACHIEVEMENT_1_ID";
    public const string achievement__2 = "ACHIEVEMENT_2_ID";
    public const string achievement__3 = "ACHIEVEMENT_3_ID";
    public const string achievement__4 = "ACHIEVEMENT_4_ID";
    public const string achievement__5 = "ACHIEVEMENT_5_ID";
    public const string leaderboard_1 = "LEADERBOARD_1_ID";
    public const string leaderboard_2 = "LEADERBOARD_2_ID";
    public const string leaderboard_3 = "LEADERBOARD_3_ID";
    public const string leaderboard_4 = "LEADERBOARD_4_ID";
}
