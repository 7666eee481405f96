/*
 * Keeps the player's money balance, saved in PlayerPrefs under "Money.Current", and raises
 * MoneyChangedEvent whenever it changes. It also tracks how much the balance moved during the
 * current run. Buying a star pack adds to the balance and spawns a reward animation, and at game
 * over the per-run total unlocks coin achievements.
 */
using UnityEngine;
using System;

public class MoneyManager : MonoBehaviour
{
    #region Fields
    [SerializeField]
    private GameObject _moneyIcon;

    [SerializeField]
    private GoldRewardAnimation RewardAnimationPrefab;
    #endregion
    #region Events
    public event Action MoneyChangedEvent;
    #endregion

    #region Properties
    public GameObject MoneyIcon
    {
        get { return _moneyIcon; }
    }

    public int Current
    {
        get
        {
            return _current;
        }
        // Negative values are clamped to 0, and writing the same value does nothing. The real
        // difference is added to the run total, so spending lowers it too: a balance going from 10
        // to 4 takes 6 off. Each real change is saved before the event fires.
        set
        {
            if (value < 0)
                value = 0;

            if (_current != value)
            {
                _singleRunMoney += value - _current;
                _current = value;
                PlayerPrefs.SetInt("Money.Current", _current);
                NotifyMoneyChanged();
            }
        }
    }
    #endregion

    private int _current;
    /// <summary>
    /// Money gained during the current run, reset to 0 when a run starts. Star purchases made
    /// during a run count toward it.
    /// </summary>
    private int _singleRunMoney;

    private void NotifyMoneyChanged()
    {
        if (MoneyChangedEvent != null)
            MoneyChangedEvent();
    }

    private void Awake()
    {
        _current = PlayerPrefs.GetInt("Money.Current", 0);
        Game.InApp.PurchaseSuccsessEvent += OnStarsBought;
        Game.Gameplay.StartPlayEvent += OnStartPlay;
        Game.Gameplay.GameOverEvent += OnGameOver;
    }

    #region Achievements
    private void OnGameOver()
    {
        // The tiers add up, so a run total of 25 submits the 5, 10 and 20 coin achievements.
        if (_singleRunMoney >= 5)
            Game.Social.SubmitAchievement(MobileId.AchievementCoins5);
        if (_singleRunMoney >= 10)
            Game.Social.SubmitAchievement(MobileId.AchievementCoins10);
        if (_singleRunMoney >= 20)
            Game.Social.SubmitAchievement(MobileId.AchievementCoins20);
        if (_singleRunMoney >= 40)
            Game.Social.SubmitAchievement(MobileId.AchievementCoins40);
    }
    #endregion

    private void OnStartPlay()
    {
        _singleRunMoney = 0;
    }

    private void OnStarsBought(string productId)
    {
        // Product IDs other than the three star packs, including the no-ads ID, match no case and
        // change nothing.
        switch (productId)
        {
            case MobileId.InAppStars500:
                Current += 500;
                ShowReward(500);
                break;
            case MobileId.InAppStars1500:
                Current += 1500;
                ShowReward(1500);
                break;
            case MobileId.InAppStars4000:
                Current += 4000;
                ShowReward(4000);
                break;
        }
    }

    private void ShowReward(int count)
    {
        GoldRewardAnimation animation = Instantiate(RewardAnimationPrefab);
        // set animation up
        animation.Show(count);
    }
}
