// Stand-in for Stan's Assets Ultimate Mobile: store (always answers unpaid), game services, local notifications, sharing; each call is printed.
using System;
using System.Collections.Generic;
using UnityEngine;

#region Singleton
public class SA_Singleton<T> where T : class, new()
{
    private static T _instance;

    static SA_Singleton()
    {
        Engine.WorldReset += Reset;
    }

    // Created on first use, dropped when a fresh world starts.
    public static T Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new T();
            }
            return _instance;
        }
    }

    private static void Reset()
    {
        _instance = null;
    }
}
#endregion

#region Billing
public class UM_InAppProduct
{
    public string id;
}

public class UM_PurchaseResult
{
    public bool isSuccess;
    public UM_InAppProduct product;
}

public class UM_InAppPurchaseManager : SA_Singleton<UM_InAppPurchaseManager>
{
    public static event Action<UM_PurchaseResult> OnPurchaseFlowFinishedAction;

    private readonly List<string> _paid = new List<string>();
    private bool _available;

    static UM_InAppPurchaseManager()
    {
        Engine.WorldReset += ClearListeners;
    }

    private static void ClearListeners()
    {
        OnPurchaseFlowFinishedAction = null;
    }

    public bool IsPurchasingAvailable { get { return _available; } }

    public void Init()
    {
        _available = true;
        Debug.Log("Store: initialized");
    }

    /// <summary>
    /// Every call fails at once with no store dialog, whatever the product, while a real store
    /// opens its purchase flow and answers later; only AnswerPaid makes IsProductPurchased and
    /// RestorePurchases report a product.
    /// </summary>
    public void Purchase(string productId)
    {
        Debug.Log("Store: purchase of " + productId + " refused, not paid");
        NotifyPurchaseFlowFinished(productId, false);
    }

    public bool IsProductPurchased(string productId)
    {
        return _paid.Contains(productId);
    }

    public void RestorePurchases()
    {
        Debug.Log("Store: restoring purchases (" + _paid.Count + " paid)");
        foreach (string productId in _paid.ToArray())
        {
            NotifyPurchaseFlowFinished(productId, true);
        }
    }

    // For tests only: the store answers paid for this product. Nothing in the game or the player calls it.
    public void AnswerPaid(string productId)
    {
        if (!_paid.Contains(productId))
        {
            _paid.Add(productId);
        }
        Debug.Log("Store: " + productId + " paid");
        NotifyPurchaseFlowFinished(productId, true);
    }

    private static void NotifyPurchaseFlowFinished(string productId, bool success)
    {
        if (OnPurchaseFlowFinishedAction != null)
        {
            UM_PurchaseResult result = new UM_PurchaseResult();
            result.isSuccess = success;
            result.product = new UM_InAppProduct();
            result.product.id = productId;
            OnPurchaseFlowFinishedAction(result);
        }
    }
}
#endregion

#region Game services
public enum UM_ConnectionState { DISCONNECTED, CONNECTED }

public class UM_GameServiceManager : SA_Singleton<UM_GameServiceManager>
{
    // Best score per leaderboard, and the unlocked achievements in order.
    public readonly Dictionary<string, long> Scores = new Dictionary<string, long>();
    public readonly List<string> Achievements = new List<string>();

    public UM_ConnectionState ConnectionSate { get; private set; }

    public void Connect()
    {
        ConnectionSate = UM_ConnectionState.CONNECTED;
        Debug.Log("GameService: connected");
    }

    public void ShowLeaderBoardsUI()
    {
        List<string> lines = new List<string>();
        foreach (KeyValuePair<string, long> score in Scores)
        {
            lines.Add(score.Key + " " + score.Value);
        }
        Debug.Log("GameService: leaderboards: " + (lines.Count > 0 ? string.Join(", ", lines.ToArray()) : "no scores"));
    }

    public void SubmitScore(string leaderboardId, long score)
    {
        long best;
        if (!Scores.TryGetValue(leaderboardId, out best) || score > best)
        {
            Scores[leaderboardId] = score;
        }
        Debug.Log("GameService: score " + score + " submitted to " + leaderboardId);
    }

    public void ShowAchievementsUI()
    {
        Debug.Log("GameService: achievements: " + (Achievements.Count > 0 ? string.Join(", ", Achievements.ToArray()) : "none unlocked"));
    }

    public void UnlockAchievement(string achievementId)
    {
        if (!Achievements.Contains(achievementId))
        {
            Achievements.Add(achievementId);
        }
        Debug.Log("GameService: achievement " + achievementId + " unlocked");
    }

    public void ResetAchievements()
    {
        Achievements.Clear();
        Debug.Log("GameService: achievements reset");
    }
}
#endregion

#region Notifications and sharing
public class UM_NotificationController : SA_Singleton<UM_NotificationController>
{
    // Pending notifications by id: "title: message in N s".
    public readonly Dictionary<int, string> Scheduled = new Dictionary<int, string>();
    private int _lastId;

    public int ScheduleLocalNotification(string title, string message, int seconds)
    {
        int id = ++_lastId;
        Scheduled[id] = title + ": " + message + " in " + seconds + " s";
        Debug.Log("Notification " + id + " scheduled: " + Scheduled[id]);
        return id;
    }

    public void CancelLocalNotification(int id)
    {
        Debug.Log(Scheduled.Remove(id) ? "Notification " + id + " cancelled" : "Notification " + id + " was not scheduled");
    }
}

public static class UM_ShareUtility
{
    public static void ShareMedia(string caption, string message, Texture2D texture)
    {
        Debug.Log("Share: " + caption + " / " + message +
                  (texture != null ? " with a " + texture.width + "x" + texture.height + " image" : " without an image"));
    }
}
#endregion
