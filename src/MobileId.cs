/*
 * Holds the string IDs used with the in-app store and the game services: three star packs, ad
 * removal, one distance leaderboard, and achievement tiers for plays, distance, coins per run and
 * birds. MoneyManager matches purchase IDs against the star-pack constants. ScoreManager and
 * MoneyManager pass the achievement IDs to SocialManager.
 */
using UnityEngine;

public class MobileId : MonoBehaviour
{
    /// <summary>
    /// The constant names give the star amount MoneyManager credits (500, 1500, 4000). The ID
    /// strings are matched only as exact text, so the numbers inside them do not set any amount.
    /// </summary>
    public const string InAppStars500 = "inapp.stars50";
    public const string InAppStars1500 = "inapp.stars200";
    public const string InAppStars4000 = "inapp.stars1000";

    public const string InAppNoAds = "inapp.noads";

    public const string LeaderboardDistance = "leaderboard.distance";

    public const string AchievementPlays50 = "achievement.plays.50";
    public const string AchievementPlays100 = "achievement.plays.100";
    public const string AchievementPlays200 = "achievement.plays.200";
    public const string AchievementPlays500 = "achievement.plays.500";
    public const string AchievementPlays1000 = "achievement.plays.1000";

    public const string AchievementDistance20 = "achievement.distance.20";
    public const string AchievementDistance50 = "achievement.distance.50";
    public const string AchievementDistance100 = "achievement.distance.100";
    public const string AchievementDistance150 = "achievement.distance.150";
    public const string AchievementDistance200 = "achievement.distance.200";

    public const string AchievementCoins5 = "achievement.coins.5";
    public const string AchievementCoins10 = "achievement.coins.10";
    public const string AchievementCoins20 = "achievement.coins.20";
    public const string AchievementCoins40 = "achievement.coins.40";

    public const string AchievementBirds8 = "achievement.birds.8";
    public const string AchievementBirds16 = "achievement.birds.16";
    public const string AchievementBirds24 = "achievement.birds.24";
    public const string AchievementBirds32 = "achievement.birds.32";
}
