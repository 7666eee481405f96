/*
 * Tracks whether a round is running and raises events when one starts or ends. The number of
 * rounds started is saved to PlayerPrefs and checked against achievement thresholds on each
 * change. It also keeps a screenshot of the last result, and the previous texture is freed before
 * each new capture or round.
 */
using System;
using UnityEngine;

public class GameplayManager : MonoBehaviour
{
	/// <summary>
	/// Only the starting value: Start copies it into IsPlaying, and later changes go through the
	/// property alone.
	/// </summary>
	[SerializeField]
	private bool _isPlaying;
    public bool IsPlaying { get; private set; }


    private int _playCount;
    /// <summary>
    /// Сколько раз игра стартовала
    /// </summary>
    public int PlayCount
    {
        get
        {
            return _playCount;
        }
        set
        {
            _playCount = value;
            // Every assignment saves the count and checks achievements again.
            PlayerPrefs.SetInt("Gameplay.PlayCount", _playCount);
            TestAchievements();
        }
    }

    void Start()
    {
        _playCount = PlayerPrefs.GetInt("Gameplay.PlayCount", 0);
        IsPlaying = _isPlaying;
    }

    /// <summary>
    /// ПРоверить достижения
    /// </summary>
    private void TestAchievements()
    {
        // Thresholds are cumulative, so at 200 the 50, 100 and 200 achievements are all submitted,
        // and this repeats on each later increment.
        if (_playCount >= 50)
        {
            Game.Social.SubmitAchievement(MobileId.AchievementPlays50);
        }
        if (_playCount >= 100)
        {
            Game.Social.SubmitAchievement(MobileId.AchievementPlays100);
        }
        if (_playCount >= 200)
        {
            Game.Social.SubmitAchievement(MobileId.AchievementPlays200);
        }
        if (_playCount >= 500)
        {
            Game.Social.SubmitAchievement(MobileId.AchievementPlays500);
        }
        if (_playCount >= 1000)
        {
            Game.Social.SubmitAchievement(MobileId.AchievementPlays1000);
        }
    }
    /// <summary>
    /// Описывает событие начала игры
    /// </summary>
    public event Action StartPlayEvent;

    /// <summary>
    /// Описывает событие конца игры
    /// </summary>
    public event Action GameOverEvent;

    private void NotifyGameOver()
    {
        if (GameOverEvent != null)
        {
            GameOverEvent();
        }
    }

    private void NotifyStartPlay()
    {
        if (StartPlayEvent != null)
        {
            StartPlayEvent();
        }
    }

    /// <summary>
    /// Содержит текстуру с результатом последней игры
    /// </summary>
	public Texture2D GameOverTexture;

    public void StartPlay()
    {
        DestroySnapshot();
        // Goes through the setter, so the count is saved and achievements are checked.
        PlayCount++;
        IsPlaying = true;
        NotifyStartPlay();
    }

    public void GameOver()
    {
        IsPlaying = false;
        NotifyGameOver();
    }

    /// <summary>
    /// Удаляет скриншот
    /// </summary>
    public void DestroySnapshot()
    {
        // Textures hold native memory that needs an explicit Destroy to be freed.
        Destroy(GameOverTexture);
        GameOverTexture = null;
    }
    /// <summary>
    /// Делает скриншот
    /// </summary>
    public void TakeSnapshot()
    {
        DestroySnapshot();
        GameOverTexture = new Texture2D(Screen.width, Screen.height);
        GameOverTexture.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
        // Apply uploads the read pixels so the texture can be displayed.
        GameOverTexture.Apply();
    }

    
}
