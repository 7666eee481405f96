/*
 * Wraps the game service manager singleton for the leaderboard, achievements and sharing. Every
 * game-service call is skipped silently unless the connection state is CONNECTED, so calls made
 * before connecting are dropped, not queued. The connection is requested half a second after
 * Start.
 */
using System.Collections;
using UnityEngine;

public class SocialManager : MonoBehaviour
{
    #region Properties
    private bool IsReady
    {
        get { return SA_Singleton<UM_GameServiceManager>.Instance.ConnectionSate == UM_ConnectionState.CONNECTED; }
    }
    #endregion

    private IEnumerator Start()
    {
        yield return new WaitForSeconds(0.5f);
        SA_Singleton<UM_GameServiceManager>.Instance.Connect();        
    }

    #region Leaderboards
    public void ShowLeaderboard()
    {
        if (IsReady)
            SA_Singleton<UM_GameServiceManager>.Instance.ShowLeaderBoardsUI();
    }

    /// <summary>
    /// Every score goes to the one distance leaderboard.
    /// </summary>
    public void ReportScore(long score)
    {
        if (IsReady)
            SA_Singleton<UM_GameServiceManager>.Instance.SubmitScore(MobileId.LeaderboardDistance, score);
    }
    #endregion

    #region Achievements
    public void ShowAchievements()
    {
        if (IsReady)
            SA_Singleton<UM_GameServiceManager>.Instance.ShowAchievementsUI();
    }

    public void SubmitAchievement(string achievementId)
    {
        if (IsReady)
            SA_Singleton<UM_GameServiceManager>.Instance.UnlockAchievement(achievementId);
    }

    public void Reset()
    {
        if (IsReady)
            SA_Singleton<UM_GameServiceManager>.Instance.ResetAchievements();
    }
    #endregion
    #region Sharing
    /// <summary>
    /// Sharing does not check IsReady and runs even without a game-service connection.
    /// </summary>
    public void Share(string title, string text, Texture2D image)
    {
        UM_ShareUtility.ShareMedia(title, text, image);
    }
    #endregion
}
